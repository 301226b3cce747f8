/*
 * Session service implementing the #log, #note and #replay commands and the log file they share.
 * Once opened, the log receives one of two streams, never both: the interpreter's displayed text,
 * or in mxp mode the raw text seen before MXP processing. OnTextToDisplay and
 * receivedText_PreMXPText choose between them by the mxp flag. logging guards every use of
 * logStream and is set only by a successful OpenLogFile. SaveContext writes commands that recreate
 * the current logging state when they are run again.
 */
using System;
using System.IO;
using ICSharpCode.Core.Services;
using System.Windows.Forms;

namespace ScriptEngine
{
	public class Log : AbstractService, ICommand {
				
		Interpreter interpreter;
		ReceivedText receivedText;
		private bool logging;
		private bool raw;
		private bool mxp;
		private StreamWriter logStream;
		private string logFileName;
		
		public Log() {
	    	this.Initialize += new EventHandler(Log_Initialize);
			this.Unload += new EventHandler(Log_Unload);
		}

		void Log_Initialize(object sender, EventArgs e)
		{
			interpreter = (Interpreter)GetSessionService(typeof(Interpreter));
			receivedText = (ReceivedText)GetSessionService(typeof(ReceivedText));

			interpreter.TextToDisplay += new InterpreterEventHandler(OnTextToDisplay);
			receivedText.PreMXPText += new ReceivedText.PreMXPTextEventHandler(receivedText_PreMXPText);

			logging = false;
			raw = false;
			mxp = false;
		}
		
		void Log_Unload(object sender, EventArgs e)
		{
			CloseLogFile();
		}
		
		public void ProcessCommand( string verb, string args, string session ) {
			if( verb == "log" ) LogCommand( args );
			else if( verb == "note" ) NoteCommand( args );
			else if( verb == "replay" ) ReplayCommand( args );
		}
		
		void LogCommand( string args ) {
			// get the filename
			string file = interpreter.GetVArgInBraces( ref args, false );
			string mode = interpreter.GetArgInBraces( ref args, false );
			
			if( file == "" ) {
				// close log
				CloseLogFile();
				interpreter.OptionalDisplay( "#logging turned off.\r\n" );
			} else {
				// open log, appending
				OpenLogFile( file );
				if( logging ) interpreter.OptionalDisplay( "#now logging to file '"+logFileName+"'\r\n" );
				else interpreter.Display( "#error: couldn't open file '"+file+"' for logging.\r\n" );
				
				// The mode is set even when opening failed; nothing is written then, because
				// LogToFile checks logging.
				raw = mode == "raw";
				mxp = mode == "mxp";
			}
		}

		void NoteCommand( string args ) {
			// get the filename
			string file = interpreter.GetVArgInBraces( ref args, false );
			
			// get the string
			string text = interpreter.GetVArgInBraces( ref args, true );
			
			if( file == "" || text == "" ) {
				interpreter.Display( "#Syntax: #note {filename} {note}\r\n" );
			} else {
				// The name log sends the note to the open log file, where it is dropped if none is
				// open, instead of to a file of that name.
				if( file == "log" ) { LogToFile( text ); return; }
				
				// Relative names resolve under the user's Personal folder, here, in ReplayCommand
				// and in OpenLogFile.
				if( !Path.IsPathRooted( file ) ) file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), file);
				try {
				// Each note opens the file, appends one line and closes it, so nothing stays open
				// between notes.
				StreamWriter sw = new StreamWriter( file, true );
				sw.WriteLine( text );
				sw.Close();
				} catch( Exception e ) { interpreter.Display( "#note: couldn't open file '"+file+"':"+e.Message+"\r\n" ); }
			}
		}

		void ReplayCommand( string args ) {
			// get the filename
			string file = interpreter.GetVArgInBraces( ref args, false );
			string mode = interpreter.GetVArgInBraces( ref args, false );
			
			if( file == "" ) {
				interpreter.OptionalDisplay( "#Please specify the log file to replay.\r\n" );
			} else {
				// make sure it's a valid file to open, etc etc
				if( !Path.IsPathRooted( file ) ) file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), file);
				StreamReader reader;
				
				try { reader = new StreamReader( file ); }
				catch( Exception e ) { interpreter.Display( "#Can't open file: "+e.Message+"\r\n" ); return; }
				
				// read and output
				string line;
				while( (line = reader.ReadLine()) != null ) {					
					// In mxp mode each line is fed back through OnReceivedText as if it had just
					// arrived, so it gets full processing. Otherwise it is shown as plain text.
					if( mode != null && mode == "mxp" ) {
						receivedText.OnReceivedText( this, line+"\r\n" );
					} else {
						interpreter.Display( line );
						// note: no colour tracking in this mode
						interpreter.Display( "\r\n" );
					}
				}
				reader.Close();
			}
		}
		
		// a text line has been output - log it to the file if we are logging
		void OnTextToDisplay(object sender, InterpreterEventArgs e)
		{
			if( !mxp ) LogToFile( e.Text );
		}
		
		// track MXP text
		void receivedText_PreMXPText(object sender, string text)
		{
			if( mxp ) LogToFile( text );
		}
		
		public void PromptLog() {
			SaveFileDialog dialog = new SaveFileDialog();
			
			dialog.Filter = "script files (*.txt)|*.txt|All files (*.*)|*.*"  ;
			dialog.FilterIndex = 1 ;
			dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			dialog.RestoreDirectory = true ;
			// The chosen file is appended to, so picking an existing one gives no overwrite
			// warning.
			dialog.OverwritePrompt = false;
			
			if(dialog.ShowDialog() == DialogResult.OK) 
			{
				OpenLogFile( dialog.FileName );
				if( logging ) interpreter.Display( "#now logging to file '"+logFileName+"'\r\n" );
			}
		}

		// Opens the logfile.
		bool OpenLogFile( string fileName ) {
			// Opening always closes a log that is already open first, so only one writer is held.
			if( logging ) CloseLogFile();
			
			if( !Path.IsPathRooted( fileName ) ) fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), fileName);
			
			try {
				// The true argument appends to an existing file.
				logStream = new StreamWriter( fileName, true );
				logFileName = fileName;
				logging = true;
			} catch( Exception e ) {
				interpreter.Display( "Log file error: "+e.Message+"\r\n" );
				logFileName = "";
				logging = false;
			}
			return logging;
		}
		
		// Closes the logfile.
		public void CloseLogFile() {
			if( logging ) {
				logStream.Close();
			}
			logging = false;
		}
		
		// write something to the logfile
		private void LogToFile( string text ) {
			if( logging ) {
				// certain text processing needs to go on here to make 
				// things flow acceptably in a text file (amongst other things!)
				text = text.Replace("\r","");
				text = text.Replace("\n","\r\n");
				if( raw || mxp ) {
					logStream.Write( text );
				} else {
					// Plain mode writes EncodedString's ClearText for the text instead of the text
					// as given.
					logStream.Write( new EncodedString(text).ClearText );
				}
			}
		}
		
		public void SaveContext( StreamWriter sw ) {
			// The bare #log comes first, so running the saved lines closes any open log before
			// reopening it, and leaves logging off when none was open.
			sw.WriteLine( "#log" );
			if( logging ) {
				sw.Write( "#log {"+logFileName+"}" );
				if( raw ) sw.WriteLine( " {raw}" );
				else if( mxp ) sw.WriteLine( " {mxp}" );
				else sw.WriteLine( "" );
			}
		}
	}
}
