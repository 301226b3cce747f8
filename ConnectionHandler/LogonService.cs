using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.Properties;
using ICSharpCode.Core.Services;


namespace ConnectionHandler {
	/// <summary>
	/// Auto-logon service
	/// </summary>
	/// <remarks>
	/// An object of this class is created for each MUD session.
	/// </remarks>
	
	public class LogonService : AbstractService, ScriptEngine.ICommand
	{
		/// <summary>
		/// Current state.
		/// </summary>
		private enum State
		{
			/// <summary>
			/// We're sending the username to the MUD.
			/// </summary>
			Username,
			/// <summary>
			/// We're sending the password to the MUD.
			/// </summary>
			Password,
			/// <summary>
			/// We've logged in.
			/// </summary>
			LoggedIn,
			/// <summary>
			/// We're disabled.
			/// </summary>
			Disabled
		};
		
		/// <summary>
		/// Our current state
		/// </summary>
		private State state;
		
		/// <summary>
		/// The friendly-text interface for this session.
		/// </summary>
		private ScriptEngine.ReceivedText receivedText;
		
		/// <summary>
		/// Event handler
		/// </summary>
		private ScriptEngine.ReceivedTextEventHandler receivedLineHandler;
		
		/// <summary>
		/// The script-interpreter for this session.
		/// </summary>
		private ScriptEngine.Interpreter interpreter;
		
		/// <summary>
		/// Login prompt for user-name.
		/// </summary>
		string namePrompt;
		
		/// <summary>
		/// User-name for login.
		/// </summary>
		string username;
		
		/// <summary>
		/// Login prompt for password.
		/// </summary>
		string passwordPrompt;
		
		/// <summary>
		/// Password for login.
		/// </summary>
		string password;
		
		/// <summary>
		/// MUD address.
		/// </summary>
		string address;
		
		/// <summary>
		/// Flag to reconnect when we lose connection.
		/// </summary>
		bool reconnect;
		
		/// <summary>
		/// MUD port number.
		/// </summary>
		int port;
		
		/// <summary>
		/// Flag to indicate we have a connection.
		/// </summary>
		public bool connected;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public LogonService()
		{
			// initialize new objects
	
			state = State.Disabled;
			connected = false;
			
			// add initialization and fini functions
			
			Initialize += new EventHandler(LogonService_Initialize);			
		}
		
		/// <summary>
		/// Initialize the service for a new instance.
		/// </summary>
		private void LogonService_Initialize(object sender, EventArgs e)
		{
			// get the object for accessing the receivedText class
			
			receivedText = (ScriptEngine.ReceivedText)GetSessionService(typeof(ScriptEngine.ReceivedText));
			
			// create our event handler
			
			receivedLineHandler = new ScriptEngine.ReceivedTextEventHandler(OnReceivedLine);
			
			// find the interpreter
			
			interpreter = (ScriptEngine.Interpreter)GetSessionService(typeof(ScriptEngine.Interpreter));
			
			// add our event handler
			
			receivedText.Connected += new ScriptEngine.ReceivedText.ConnectEventHandler(receivedText_Connected);
			// These handlers stay attached for the life of the service, so connect and disconnect
			// tracking works even while auto-logon is disabled.
			receivedText.Disconnected += new ScriptEngine.ReceivedText.DisconnectEventHandler(receivedText_Disconnected);
		}
		
		/// <summary>
		/// Enable the service.
		/// </summary>
		/// <param name="_namePrompt">
		/// Login prompt for user-name.
		/// </param>
		/// <param name="_username">
		/// User-name for login.
		/// </param>
		/// <param name="_passwordPrompt">
		/// Login prompt for password.
		/// </param>
		/// <param name="_password">
		/// Password for login.
		/// </param>
		/// <param name="_reconnect">
		/// Reconnect on disconnect?
		/// </param>
		/// <param name="_address">
		/// MUD address.
		/// </param>
		/// <param name="_port">
		/// MUD port number.
		/// </param>
		public void Enable(string _namePrompt, string _username,
			string _passwordPrompt, string _password, bool _reconnect, string _address, int _port)
		{
			// save the login parameters
			namePrompt = _namePrompt;
			// The values are replaced on every call, so a re-enable with a different character
			// takes effect at the next prompt.
			username = _username;
			passwordPrompt = _passwordPrompt;
			password = _password;
			reconnect = _reconnect;
			address = _address;
			port = _port;
			
			// add the event handler when first enabled
			// or when logged in for when we lose connection and are logging back in
			
			if (state == State.Disabled || state == State.LoggedIn)
				receivedText.ReceivedLine += receivedLineHandler;
			
			// ready for the user name
			
			state = State.Username;
		}
		
		/// <summary>
		/// Disable the service.
		/// </summary>
		public void Disable()
		{
			// remove our event handler
			
			receivedText.ReceivedLine -= receivedLineHandler;
			
			// no longer active
			
			state = State.Disabled;
		}
		
		/// <summary>
		/// OnReceivedLine event handler
		/// </summary>
		private void OnReceivedLine(object sender, ScriptEngine.ReceivedTextEventArgs e)
		{
			// Each received line advances the state machine at most one step: Username, then
			// Password, then LoggedIn, where the handler is detached again.
			switch(state)
			{
			case State.Username:	// looking for the user name prompt
				// IndexOf on the cleared text matches the prompt anywhere in the line, so a prompt
				// that arrives with other text on the same line still counts.
				if (e.Text.ClearText.IndexOf(namePrompt) >= 0)
				{
					// The state moves to Password even when no user name is sent, so an empty name
					// skips to waiting for the password prompt.
					state = State.Password;
					
					// send the user name
					
					if (username.Length > 0)
						interpreter.SendTextToMud(username);
				}
				break;
				
			case State.Password:	// looking for the password prompt
				if (e.Text.ClearText.IndexOf(passwordPrompt) >= 0)
				{
					// send the password
					
					if (password.Length > 0)
						interpreter.SendTextToMud(password);
					
					// shut down
					
					Disable();
					// This is set after Disable, which leaves Disabled behind; LoggedIn marks the
					// handler as detached while still allowing a reconnect to re-attach it.
					state = State.LoggedIn;
				}
				break;
				
			// A line received in LoggedIn or Disabled state only detaches the handler and settles
			// into LoggedIn.
			default:	// shut down
				Disable();
				state = State.LoggedIn;
				break;
			}
		}

		/// <summary>
		/// Connect event handler.
		/// </summary>
		private void receivedText_Connected(object sender)
		{
			connected = true;
		}

		/// <summary>
		/// Disconnect event handler.
		/// </summary>
		private void receivedText_Disconnected(object sender)
		{			
			// clear the connected indicator
			
			connected = false;

			// save the session
			
			// The window layout is saved on every disconnect, before any reconnect starts.
			ScriptEngine.WorkBench workbench = (ScriptEngine.WorkBench)GetSessionService(typeof(ScriptEngine.WorkBench));
			workbench.SaveWindowSettingsOnClose();
			
			// if we are enabled, we want to reconnect, and we'll be auto-logging back in...
			
			if (state != State.Disabled && reconnect)
			{
				// recover from the LoggedIn state
				if (state == State.LoggedIn)
					receivedText.ReceivedLine += receivedLineHandler;
				
				// ready for the user name
				state = State.Username;
				
				// re-connect
				ScriptEngine.ISession session = (ScriptEngine.ISession)GetSessionService(typeof(ScriptEngine.ISession));
				// The state is already back at Username with the handler attached, so the new
				// connection's login prompts are answered again.
				session.ReConnect(this.ServiceInstance);
			}
		}
		
		/// <summary>
        /// Command processor.
        /// </summary>
        /// <param name="verb">
        /// The command.
        /// </param>
        /// <param name="args">
        /// The argument list.
        /// </param>
        /// <param name="session">
        /// The session calling the command.
        /// </param>
		public void ProcessCommand (string verb, string args, string session)
		{
			// This only clears the reconnect flag; an auto-logon already in progress still
			// completes.
			if (verb == "autooff")
				reconnect = false;
			else if (verb == "zap")
			{
				ScriptEngine.ISession sessionService = (ScriptEngine.ISession)GetSessionService(typeof(ScriptEngine.ISession));
				sessionService.Disconnect(this.ServiceInstance);
			}
			else if (verb == "session")
				SessionCommand(args);
		}

        /// <summary>
        /// "Session" command.
        /// </summary>
        /// <param name="args">
        /// The arguments: {session} {mud} [{player}].
        /// </param>
		private void SessionCommand(string args)
		{
			ScriptEngine.ISession session = (ScriptEngine.ISession)GetSessionService(typeof(ScriptEngine.ISession));
			
			// Arguments are taken in order: session, then mud, then an optional player, each
			// removed from the front of args.
			string newSession = interpreter.GetArgInBraces(ref args, false);
			string mud = interpreter.GetArgInBraces(ref args, false);
			string player = interpreter.GetArgInBraces(ref args, false);

			// A missing player is allowed and is passed through as whatever GetArgInBraces
			// returned.
			if (newSession == "" || mud == "")
				interpreter.Display("#syntax: #session {session} {mud} [{player}].\r\n");
			else {
				// check if session is valid (we don't want to clobber system windows) and if we're already connected...
				ScriptEngine.IViewManager viewManager = (ScriptEngine.IViewManager)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptEngine.IViewManager));
				
				// An existing window with the name is reused only if it is a main window, so other
				// windows are never turned into sessions.
				if (viewManager.IsWindow(newSession) && !viewManager.IsMainWindow(newSession))
					interpreter.Display("#An incompatible window with that title already exists. Please close the window or choose another name for your session.");
				else {
					if (!viewManager.IsMainWindow(newSession))
						viewManager.NewMainWindow(newSession, newSession);
					// An already connected window is disconnected first, so Connect starts a fresh
					// login.
					if (viewManager.IsMainWindowConnected(newSession))
						session.Disconnect(newSession);

					// end session, reconnect, and auto-login for the new window
					session.Connect(mud, player, newSession);
				}
			}
		}
	}
}
