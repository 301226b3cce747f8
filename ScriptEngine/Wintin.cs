/*
 * Gives a script a per-session front end over the Interpreter, ReceivedText and WorkBench
 * services, which the constructor looks up by session name. Script calls go out to those services
 * for sending text, screen output, windows, variables and the keyboard override. Events from
 * ReceivedText and Interpreter are relayed back as this object's own events, with this object as
 * sender. Setup stores the connection state, current line and arguments for the script to read.
 * Dispose sets a flag that silences the relays and unhooks the handlers; until then, the services'
 * event lists keep this object reachable.
 */
using System;
using System.IO.Compression;

namespace ScriptEngine
{
	public class Wintin:IDisposable
	{		
		/// <summary>
		/// Session name used as the key for every per-session service lookup.
		/// </summary>
		private string session;
		private bool connected;
		private string line;
		private string scriptName;
		private Args args;
		private Interpreter interpreter;
		private ReceivedText receivedText;
		private WorkBench workbench;
		/// <summary>
		/// Set by Dispose; once true, every On* raiser drops its event.
		/// </summary>
		private bool disposed;

		public string Session{ get {return session;}}
		public bool IsConnected{ get {return connected;}}
		public string Line{ get {return line;}}
		public string ScriptName{ get {return scriptName;}}
		public Args Args { get {return args;}}	
		
		public Wintin (string _session, string _scriptName)
		{
			session = _session;
			scriptName = _scriptName;

			disposed = false;
			// Each lookup is keyed by the session, so an instance only talks to that session's
			// services, and it subscribes to their events right away.
			interpreter = (Interpreter)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter),session);
			receivedText = (ReceivedText)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ReceivedText),session);
			workbench = (WorkBench)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(WorkBench),session);
	
			receivedText.Disconnected+=new ReceivedText.DisconnectEventHandler(receivedText_Disconnected);
			receivedText.Connected+=new ReceivedText.ConnectEventHandler(receivedText_Connected);
			receivedText.ReceivedLine +=new ReceivedTextEventHandler(receivedText_ReceivedLine);
			interpreter.TextToDisplay +=new InterpreterEventHandler(interpreter_TextToDisplay);
			interpreter.TextToMud +=new InterpreterEventHandler(interpreter_TextToMud);
		}

		/// <summary>
		/// These values are only stored for the read-only properties; nothing here touches the
		/// services or raises events, so it can be called again to refresh them.
		/// </summary>
		public void Setup(bool _connected, string _line,Args _args)
		{
			connected = _connected;
			line = _line;
			args = _args;
		}
		
		public void SendToMud(string text)
		{
			interpreter.SendTextToMud(text);
		}

		public void SendToClient(string text)
		{
			// Injects the text into the ReceivedText line path as if it came from the connection;
			// because this object subscribes to that event, its own ReceivedLine fires for the
			// same text while it is not disposed.
			ReceivedTextEventArgs e = new ReceivedTextEventArgs (new EncodedString(text));
			receivedText.OnReceivedLine(this,e);
		}

		public void SendToScreen(string text)
		{
			interpreter.Display(text);
		}

		public void SendToWindow(string title,string text)
		{
			workbench.SendToWindow(title,text);
		}

		public void ClearWindow(string title)
		{
			workbench.ClearWindow(title);			
		}

		public void Interpret(string command)
		{
			interpreter.Interpret(command,false);
		}

		public void HookKeyboard()
		{
			// Unlike the other lookups, this one has no session key, so the override is shared
			// rather than tied to this session.
			KeyboardHook keyboardHook = (KeyboardHook) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(KeyboardHook));
			keyboardHook.SetOverride(true);
		}

		public void UnhookKeyboard()
		{
			KeyboardHook keyboardHook = (KeyboardHook) ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(KeyboardHook));
			keyboardHook.SetOverride(false);
		}

		public string GetVariable(string name)
		{
			VarList vars = (VarList)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(VarList),Session);
			// The search result is cast to VarItem; a name with no match gives null to the caller
			// rather than an empty string.
			VarItem item = (VarItem)vars.Search(name);
			
			if (item != null) return item.Payload;
			else return null;
		}

		public void SetVariable(string name,string val)
		{
			// The name and value go to the variable list as they are, not through a #var command,
			// so braces or separators in the value are stored as text.
			VarList vars = (VarList)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(VarList),Session);
			vars.AddVariable(name,val,null);
		}
		
		#region Event Definitions
		public delegate void ConnectEventHandler (object sender);
		public event ConnectEventHandler Connected;
		protected virtual void OnConnect ()
		{
			// With no subscribers the event field is null, so the check skips the call instead of
			// throwing.
			if (!disposed && Connected != null)
				Connected (this);
		}		

		public delegate void DisconnectEventHandler (object sender);
		public event DisconnectEventHandler Disconnected;
		protected virtual void OnDisconnect ()
		{
			if (!disposed && Disconnected != null)
				Disconnected (this);			
		}		
	
		public delegate void ReceivedLineEventHandler (object sender,EncodedString text);
		public event ReceivedLineEventHandler ReceivedLine;
		protected virtual void OnReceivedLine (EncodedString text)
		{
			if (!disposed && ReceivedLine != null)
				ReceivedLine (this,text);		
		}
		
		public delegate void TextToDisplayEventHandler (object sender,string text);
		public event TextToDisplayEventHandler TextToDisplay;
		protected virtual void OnTextToDisplay (string text)
		{
			if (!disposed && TextToDisplay != null)
				TextToDisplay (this,text);
		}

		public delegate void TextToMudEventHandler (object sender,string text);
		public event TextToMudEventHandler TextToMud;
		protected virtual void OnTextToMud (string text)
		{
			if (!disposed && TextToMud != null)
				TextToMud (this,text);
		}
		
		#endregion 
		
		#region Event Handlers
		private void receivedText_Connected (object sender)
		{
			OnConnect();
		}

		private void receivedText_Disconnected (object sender)
		{
			OnDisconnect();
		}
		
		private void receivedText_ReceivedLine (object sender,ReceivedTextEventArgs e)
		{
			// Only the text is forwarded; the rest of the event arguments stay behind.
			OnReceivedLine (e.Text);
		}
		
		private void interpreter_TextToDisplay (object sender,InterpreterEventArgs e)
		{
			OnTextToDisplay (e.Text);
		}
		
		private void interpreter_TextToMud (object sender,InterpreterEventArgs e)
		{
			OnTextToMud (e.Text);
		}
		#endregion

		public void Dispose()
		{
			// Detaches the handlers added in the constructor, so the services no longer hold or
			// call this object.
			disposed = true;
			// A new delegate for the same target and method compares equal to the one added in the
			// constructor, so it removes that subscription; removing one that is already gone does
			// nothing, so a second Dispose is harmless.
			receivedText.Disconnected-=new ReceivedText.DisconnectEventHandler(receivedText_Disconnected);
			receivedText.Connected-=new ReceivedText.ConnectEventHandler(receivedText_Connected);
			receivedText.ReceivedLine -=new ReceivedTextEventHandler(receivedText_ReceivedLine);
			interpreter.TextToDisplay -=new InterpreterEventHandler(interpreter_TextToDisplay);
			interpreter.TextToMud -=new InterpreterEventHandler(interpreter_TextToMud);
		}
	}
}
