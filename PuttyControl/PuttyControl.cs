/*
 * Hosts a terminal inside a WinForms user control. It wraps a CPuttyWin, which NullSession or
 * Connect start against the control's window handle, and passes configuration, text input and
 * output, screen lines and colour queries to it. Window messages go through HandleMessage, which
 * splits them between the terminal, the base control and the KeyPressed event depending on the
 * terminal's edit mode. Callbacks for raw text, connect, disconnect, mouse labels and tooltips
 * become the control's public events. The initialised flag guards the one-time start, and several
 * calls return false or fall back to default handling until it is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace PuttyControl
{
	/// <summary>
	/// Summary description for PuttyControl.
	/// </summary>
	public class PuttyControl : System.Windows.Forms.UserControl, IPuttyWinNS.IPuttyEvents
	{
		private CPuttyWin terminal;
		private IntPtr    myHWnd;
		/// <summary>
		/// Set by NullSession or Connect right after terminal.Main and never cleared, so Main runs
		/// at most once per control.
		/// </summary>
		private bool      initialised = false;
		private bool	  connected = false;
		/// <summary>
		/// When true, RawTextBuffer injects received text into the terminal display after raising
		/// ReceivedText.
		/// </summary>
		private bool      echoReceivedToScreen = false;

		private MessageParser messageParser;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public PuttyControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// This code is needed to ensure that the dll is loaded
			ManagedWrapper.minitialize();
			messageParser = new MessageParser();
			// Created here but not started; Main is called later, once the control has a window
			// handle to pass.
			terminal = new CPuttyWin();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				    components.Dispose();
				ManagedWrapper.minitialize();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "PuttyControl";
		}
		#endregion

		//===============================================================================================
		// Properties

		public bool Initialised
		{
			get
			{
				return initialised;
			}
		}

		public bool EchoReceivedToScreen
		{
			get
			{
				return echoReceivedToScreen;
			}
			set
			{
				echoReceivedToScreen = value;
			}
		}

		public bool KeyEditOn
		{
			get
			{
				return terminal.IsEditOn();
			}
			set
			{
				// Rereads the current echo state so that only the edit flag changes.
				terminal.SetEcho(terminal.IsEchoOn(), value);
			}
		}

		public bool KeyEchoOn
		{
			get
			{
				return terminal.IsEchoOn();
			}
			set
			{
				// Rereads the current edit state so that only the echo flag changes.
				terminal.SetEcho(value, terminal.IsEditOn());
			}
		}

		//===============================================================================================
		// Message Handlers

		private void HandleMessage(ref Message m)
		{
			if (initialised)
			{
				// Before initialisation every message goes to the base control. After it, the
				// terminal gets everything except WM_KEYUP and WM_CHAR, and gets WM_KEYDOWN only
				// while edit mode is off; the base control gets everything except the three key
				// messages. For example, with edit on a WM_KEYDOWN reaches neither and only raises
				// KeyPressed with virtualKey true, while with edit off it reaches only the
				// terminal. WM_CHAR never reaches the terminal here, and in edit mode it raises
				// KeyPressed only for 0x10 and above, so Enter (0x0D) surfaces only through its
				// WM_KEYDOWN.
				if ((m.Msg != KeyMessages.WM_KEYUP) && (m.Msg != KeyMessages.WM_CHAR) && !((m.Msg == KeyMessages.WM_KEYDOWN) && terminal.IsEditOn()))
					terminal.PWndProc(m);
				// We have an exception here, .Net forms don't handle these properly
				if ((m.Msg != KeyMessages.WM_CHAR) && (m.Msg != KeyMessages.WM_KEYDOWN) && (m.Msg != KeyMessages.WM_KEYUP))
					// Standard message handler, this is required.
					base.WndProc(ref m);
				// Edit handler, we need to send characters to the main window to update the editbox
				if ((m.Msg == KeyMessages.WM_CHAR) || (m.Msg == KeyMessages.WM_KEYDOWN))
					if (terminal.IsEditOn())
						if (m.Msg == KeyMessages.WM_CHAR)
						{
							// Grab the char
							char c = (char) m.WParam.ToInt32();
							// Dont send special chars, if its ENTER for example, we need to let the editbox handle it.
							if (c >= 0x10)
								OnKeyPressed(new KeyPressedEventArgs(c, false));
						}
						else if (m.Msg == KeyMessages.WM_KEYDOWN)
							OnKeyPressed(new KeyPressedEventArgs((char) m.WParam.ToInt32(), true));
			}
			else
				base.WndProc(ref m);
		}

		protected override void WndProc(ref Message m)
		{
			// Every message goes through HandleMessage, so key messages reach base.WndProc only
			// while the control is uninitialised.
			HandleMessage(ref m);
		}

		public override bool PreProcessMessage(ref Message m)
		{
			// System key messages are routed through HandleMessage here as well; returning false
			// lets normal dispatch continue.
			if ((m.Msg == KeyMessages.WM_SYSKEYUP) || (m.Msg == KeyMessages.WM_SYSKEYDOWN))
				HandleMessage(ref m);
			return false;
		}

		//===============================================================================================
		// Configuration/Initialisation etc.
		
		public bool Config()
		{
			// Before initialisation there is no started terminal to configure, so false is
			// returned.
			if (initialised)
				return terminal.DoConfig();
			else
				return false;
		}

		public bool SaveConfig(string session)
		{
			return terminal.SaveConfig(session);
		}

		public bool LoadConfig(string session)
		{
			return terminal.LoadConfig(session);
		}

		public bool NullSession(IPuttyWinNS.IPuttyStore store)
		{
			Debug.WriteLine("Nullsession called");
			// Refuses an already started control; unlike Connect, it never reuses a terminal that
			// Main has already run on.
			if (initialised)
				return false;
			// Standard init
			terminal.Main(Handle, "-null localhost", 1, this, store);
			myHWnd = Handle;
			initialised = true;
			// Handle and initialised are set before this check, so even a false return leaves the
			// control initialised and NullSession cannot be retried.
			if (terminal.CheckConfig())
			{
				terminal.StartTelnet();
				// Written into the terminal display through Inject, the same path as OutString,
				// not sent to a host.
				OutString("\x1B[H\x1B[99B");
				return true;
			}
			else
				return false;
		}

		public bool Connect(string host, int port, IPuttyWinNS.IPuttyStore store, string termType, bool enableMxp)
		{
			// Only call main once
			if (!initialised)
			{
				// Main gets empty arguments here, unlike NullSession's "-null localhost"; the host
				// and port go to terminal.Connect below instead.
				terminal.Main(Handle, "", 1, this, store);
				myHWnd = Handle;
				initialised = true;
			}
			// Start the connection attempt
			bool ok = terminal.Connect(host, port, termType, enableMxp);
			// Did the user get prompted for a config?
			if (terminal.CheckConfig())
			{
				terminal.StartTelnet();
				return true;
			}
			else
				// No, so the attempt's own result is returned
				return ok;
		}

		public void Disconnect()
		{
			terminal.Disconnect();
		}

		//===============================================================================================
		// In and Output

		public void PostMessage(ref Message m)
		{
			// Goes straight to the terminal, bypassing HandleMessage's filtering and the
			// initialised check.
			terminal.PWndProc(m);
		}

		public void InString(string s)
		{
			terminal.InString(s);
		}

		public void OutString(string s)
		{
			terminal.Inject(s);
		}

		/// <summary>
		/// Its signature matches ReceivedTextEventHandler, so it can be subscribed to a
		/// ReceivedText event; it injects the text into the display just as OutString does.
		/// </summary>
		public void OnReceivedText(Object sender, string s)
		{
			terminal.Inject(s);
		}

		public string GetScrollbackLine(int linenum)
		{
			return terminal.GetScrollbackLine(linenum);
		}

		public string GetScreenLine(int linenum)
		{
			return terminal.GetScreenLine(linenum);
		}

		//===============================================================================================
		// Colour Stuff
		public long[] GetColourMap()
		{
			// Holds one entry per colour index 0 through 255, each read from the terminal
			// separately.
			long[] colours = new long[256];
			for (int i = 0; i < 256; i++)
				colours[i] = terminal.GetColour(i);
			return colours;
		}


		//===============================================================================================
		// Delegates getting invoked by the .dll
		public event ReceivedTextEventHandler ReceivedText;

		protected virtual void OnReceivedText(string s)
		{
			if (ReceivedText != null)
				ReceivedText(this, s);
		}

		public void RawTextBuffer(string s)
		{
			// Listeners receive the text before it is optionally echoed to the screen.
			OnReceivedText(s);
			if (echoReceivedToScreen)
				terminal.Inject(s);
		}


		public event KeyPressedEventHandler KeyPressed;

		/// <summary>
		/// Public, unlike the other On* raisers; HandleMessage calls it for key input in edit mode.
		/// </summary>
		public void OnKeyPressed(KeyPressedEventArgs k)
		{
			if (KeyPressed != null)
				KeyPressed(this, k);
		}

		public event ConnectEventHandler Connected;

		protected virtual void OnConnect()
		{
			connected = true;
			if (Connected != null)
				Connected(this);
		}

		public void ConnectEvent()
		{
			OnConnect();
		}

		public event DisconnectEventHandler Disconnected;

		protected virtual void OnDisconnect()
		{
			connected = false;
			if (Disconnected != null)
				Disconnected(this);
		}

		public void DisconnectEvent()
		{
			OnDisconnect();
		}

		public event MouseLabelEventHandler MouseLabel;

		protected virtual void OnMouseLabel(LabelEventArgs e)
		{
			if (MouseLabel != null)
				MouseLabel(this, e);
		}

		public void MouseLabelEvent(string text, string hint, bool left)
		{
			OnMouseLabel(new LabelEventArgs(text, hint, left));
		}

		public event ToolTipEventHandler ToolTip;

		// Notify everyone that we have raised a ToolTip event
		protected virtual void OnToolTip(LabelEventArgs e)
		{
			if (ToolTip != null)
				ToolTip(this, e);
		}

		public void ToolTipEvent(string text, string hint)
		{
			OnToolTip(new LabelEventArgs(text, hint));
		}

		//===============================================================================================
		// class and event handler definitions

		// Here's a definition of the arguments for this event
		public class LabelEventArgs : EventArgs
		{
			private string text;
			private string hint;
			private bool   leftbutton;

			public string Text
			{
				get
				{
					return text;
				}
			}

			public string Hint
			{
				get
				{
					return hint;
				}
			}

			public bool Leftbutton
			{
				get
				{
					return leftbutton;
				}
			}

			public LabelEventArgs(string text, string hint, bool leftbutton)
			{
				this.text = text;
				this.hint = hint;
				this.leftbutton = leftbutton;
			}

			public LabelEventArgs(string text, string hint)
			{
				this.text = text;
				this.hint = hint;
				// ToolTipEvent uses this overload because it has no button information, so
				// Leftbutton defaults to true.
				leftbutton = true;
			}
		}

		// keyCode is the typed character, or the virtual-key code when virtualKey is set
		public class KeyPressedEventArgs: EventArgs
		{
			public readonly char keyCode;
			public readonly bool virtualKey;

			public KeyPressedEventArgs(char keyCode, bool virtualKey)
			{
				this.keyCode = keyCode;
				this.virtualKey = virtualKey;
			}
		}

		public delegate void MouseLabelEventHandler(Object sender, LabelEventArgs e);
		public delegate void ToolTipEventHandler(Object sender, LabelEventArgs e);
		public delegate void DisconnectEventHandler(Object sender);
		public delegate void KeyPressedEventHandler(Object sender, KeyPressedEventArgs k);
		public delegate void ConnectEventHandler(Object sender);
		public delegate void ReceivedTextEventHandler(Object sender, string s);
    }
}
