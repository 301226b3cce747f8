using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.Services;
using IPuttyWinNS;


namespace ScriptEngine 
{
	/// <summary>
	/// Serves the debug and echo script commands and echoes text sent to the game server into a
	/// floating pad named "Debug".
	/// </summary>
	public class DebugWindow : AbstractService, ICommand
	{
		private long lastCommandTime = 0;
		
		#region member variables
		private bool debug;
		private bool trace;
		private IViewManager viewManager;
		private IPuttyStore puttyStore;
		private WorkBench workBench;
		#endregion
		
		/// <summary>
		/// Creates a new instance of DebugWindow.
		/// </summary>
		public DebugWindow()
		{
			debug = false;
			trace = false;
			// Session services are looked up only once Initialize fires, so the fields stay null
			// until then.
			Initialize += new EventHandler(DebugWindow_Initialize);
		}
		
		private void DebugWindow_Initialize(object sender, EventArgs e)
		{
			viewManager = (IViewManager)GetSessionService(typeof(IViewManager));
			puttyStore = (IPuttyStore)GetSessionService(typeof(IPuttyStore));
			workBench = (WorkBench)GetSessionService(typeof(WorkBench));
			Interpreter interpreter = (Interpreter)GetSessionService(typeof(Interpreter));
			// Subscribing here means every command sent to the game server reaches
			// interpreter_TextToMud for as long as the service lives.
			interpreter.TextToMud += new InterpreterEventHandler(interpreter_TextToMud);
		}
		
		#region Commands
		/// <summary>
		/// Called when this command is run in scripts.
		/// </summary>
		/// <param name="verb">Command.</param>
		/// <param name="args">Command args.</param>
		public void ProcessCommand(string verb, string args, string session)
		{
			if( verb == "debug" )	DebugCommand(args);
			else
			if( verb == "echo" )	EchoCommand(args);
				 
		}
		
		/// <summary>
		/// The #debug command.
		/// </summary>
		/// <param name="args">Command args.</param>
		private void DebugCommand(string args)
		{
			Interpreter interpreter = (Interpreter)(GetSessionService(typeof(Interpreter)));
			string arg = interpreter.GetArgInBraces(ref args, false);
			// "command" also turns on tracing; "off" clears both flags; any other argument,
			// including an empty one, toggles debug and leaves trace unchanged.
			switch(arg)
			{
				case "on":
					debug = true;
					break;
				case "off":
					debug = false;
					trace = false;
					break;
				case "command":
					debug = true;
					trace = true;
					break;
				default:
					debug = !debug;
					break;
			}
			// The pad's existence follows the debug flag, so turning debug off removes the pad.
			if(debug)
				CreateDebugWindow();
			else
			{
				if(viewManager.PadExists("Debug"))
					viewManager.DeletePad("Debug");
			}
		}
		
		/// <summary>
		/// The #echo command.
		/// </summary>
		/// <param name="args">Command args.</param>
		private void EchoCommand(string args)
		{
			if(!debug)
				return;

			Interpreter interpreter = (Interpreter)(GetSessionService(typeof(Interpreter)));
			string text = interpreter.GetVArgInBraces(ref args, false);
			text = text + "\r\n";
			DebugTrace(text);
		}
		
		/// <summary>
		/// The debug window - the output goes into a ManagedPuttyPanel
		/// which is created for this purpose.
		/// </summary>
		private void CreateDebugWindow()
		{
			// debug window can't be opened if there is no MUD window
			if(workBench.MasterPuttyControl == null)
				return;
			
			// GetDebugWindow also brings an existing pad to the front, so a repeated "#debug on"
			// refocuses the pad instead of creating another.
			if(GetDebugWindow() != null) // no need to recreate it, it already exists
				return;
			
			// Clears any pad named "Debug" that is not a ManagedPuttyPanel, since GetDebugWindow
			// returns null for one.
			viewManager.DeletePad("Debug"); // shouldn't be needed
			
			ManagedPuttyPanel debugPane = new ManagedPuttyPanel("", false);
			viewManager.NewFloatingPad(debugPane, "Debug");
			viewManager.BringPadToFront("Debug");
		}
	
		/// <summary>
		/// Gets the debug window, if it exists.
		/// </summary>
		/// <remarks>
		/// The idea for this is to abstract window management and stuff from
		/// the rest of the DebugWindow code.
		/// </remarks>
		private ManagedPuttyPanel GetDebugWindow()
		{
			if(workBench.MasterPuttyControl == null)
				return null;

			Control debugWindow = viewManager.GetPadControl("Debug");
			// A pad with this name holding some other control counts as no debug window.
			if(debugWindow == null || !(debugWindow is ManagedPuttyPanel))
				return null;
			
			viewManager.BringPadToFront("Debug");
			return ((ManagedPuttyPanel)debugWindow);
		}
		
		/// <summary>
		/// Writes text to the window.
		/// </summary>
		/// <param name="text">Text.</param>
		public void DebugTrace(string text)
		{
			// Serialises writes so output from several threads does not interleave in the panel.
			lock(this)
			{
				if(!debug)
					return;
				
				ManagedPuttyPanel managedPuttyPanel = GetDebugWindow();
				
				if(managedPuttyPanel == null)
					return;
	
				managedPuttyPanel.Show();
				managedPuttyPanel.puttyControl.OutString(text);
			}
		}
		
		public static long Counter()
		{
			return System.Diagnostics.Stopwatch.GetTimestamp();
		}
		
		public void DebugTraceCommand(string text)
		{
			if(!debug || !trace)
				return;
			
			ManagedPuttyPanel managedPuttyPanel = GetDebugWindow();
			
			if(managedPuttyPanel == null)
				return;
			
			// The value is the raw performance-counter tick difference, not milliseconds; the
			// first call measures from zero.
			long elapsed = DebugWindow.Counter() - lastCommandTime;
			// The counter is read a second time here, so the ticks spent between the two reads are
			// left out of the next interval.
			lastCommandTime = DebugWindow.Counter();
			
			managedPuttyPanel.Show();
			managedPuttyPanel.puttyControl.OutString(elapsed + ": " + text);
		}
		#endregion
		
		#region events
		/// <summary>
		/// Called by Interpreter when it is sending a command to the mud.
		/// </summary>		
		private void interpreter_TextToMud(object sender, InterpreterEventArgs e)
		{
			if(debug)
				DebugTrace("to mud: " + e.Text + "\r\n");
		}
		#endregion
		
		/// <summary>
		/// Writes the debug state as a script command, so replaying the saved context restores it;
		/// trace is not saved.
		/// </summary>
		public void SaveContext(StreamWriter sw)
		{
			if(debug)
				sw.WriteLine("#debug on");
			else
				sw.WriteLine("#debug off");
		}
	}
}
