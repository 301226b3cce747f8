using System;
using System.Xml;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using IPuttyWinNS;

namespace ScriptEngine
{
	/// <summary>
	/// A terminal page or pad: holds a ManagedPuttyControl filling the panel. A main panel is the
	/// page of its session: it creates the session's services if the session is new, feeds its
	/// terminal's events to the session's ReceivedText, and connects to MUDs. Other panels
	/// (filter windows, pads, the debug window) run a null session that only displays text.
	/// </summary>
	public class ManagedPuttyPanel : System.Windows.Forms.UserControl, IManagedControl
	{
		public ManagedPuttyControl puttyControl;
		bool main;
		bool connected;

		/// <summary>
		/// A page recreated from a saved layout; ReadConfig then gives it its session.
		/// </summary>
		public ManagedPuttyPanel()
		{
			puttyControl = new ManagedPuttyControl();
			puttyControl.Dock = DockStyle.Fill;
			Controls.Add(puttyControl);

			puttyControl.Connected += new PuttyControl.PuttyControl.ConnectEventHandler(puttyControl_Connected);
			puttyControl.Disconnected += new PuttyControl.PuttyControl.DisconnectEventHandler(puttyControl_Disconnected);
		}

		public ManagedPuttyPanel(string session, bool main) : this()
		{
			puttyControl.Session = session;
			Open(main);
		}

		void Open(bool main)
		{
			string session = puttyControl.Session;
			this.main = main;

			if (main)
				ServiceManager.Services.CreateSession(session);

			if (main)
			{
				ReceivedText receivedText = (ReceivedText)ServiceManager.Services.GetService(typeof(ReceivedText), session);
				puttyControl.ReceivedText += new PuttyControl.PuttyControl.ReceivedTextEventHandler(receivedText.OnReceivedText);
				puttyControl.Connected += new PuttyControl.PuttyControl.ConnectEventHandler(receivedText.ConnectEvent);
				puttyControl.Disconnected += new PuttyControl.PuttyControl.DisconnectEventHandler(receivedText.DisconnectEvent);
				puttyControl.MouseLabel += new PuttyControl.PuttyControl.MouseLabelEventHandler(receivedText.MouseLabelEvent);
				puttyControl.ToolTip += new PuttyControl.PuttyControl.ToolTipEventHandler(receivedText.ToolTipEvent);
			}
			// Every terminal starts with no connection, so a main page shows the interpreter's
			// output before it connects; Connect then opens the connection in the same terminal.
			puttyControl.NullSession((IPuttyStore)ServiceManager.Services.GetService(typeof(IPuttyStore), session));
		}

		// NullSession put the cursor on the bottom row of the terminal before the page had its
		// size; once the page is shown and laid out, it goes to the bottom row again.
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			BeginInvoke(new MethodInvoker(delegate { puttyControl.OutString("\x1B[H\x1B[99B"); }));
		}

		public bool Main
		{
			get { return main; }
		}

		public bool Connected
		{
			get { return connected; }
		}

		void puttyControl_Connected(object sender)
		{
			connected = true;
		}

		void puttyControl_Disconnected(object sender)
		{
			connected = false;
		}

		/// <summary>
		/// Looks the MUD and character up with the connection handler, connects the terminal,
		/// records them for reconnecting and starts the auto-logon.
		/// </summary>
		public void Connect(string mud, string player)
		{
			IConnectionHandler handler = (IConnectionHandler)ServiceManager.Services.GetService(typeof(IConnectionHandler));
			Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(typeof(Interpreter), Session);
			string address, scriptfile;
			int port;

			if (!handler.Lookup(mud, player, out address, out port, out scriptfile))
			{
				interpreter.DisplayError("#Unknown mud {" + mud + "}.\r\n");
				return;
			}

			IPuttyStore puttyStore = (IPuttyStore)ServiceManager.Services.GetService(typeof(IPuttyStore), Session);
			puttyControl.Connect(address, port, puttyStore, "xterm", interpreter.enableMXP);
			puttyControl.mud = mud;
			puttyControl.player = player;
			handler.AutoLogon(mud, player, Session);
		}

		// IManagedControl methods, those of the terminal control except its type name

		public string Session
		{
			get { return puttyControl.Session; }
			set { puttyControl.Session = value; }
		}

		public void SetText(string text)
		{
			puttyControl.SetText(text);
		}

		public void WriteConfig(XmlTextWriter writer)
		{
			puttyControl.WriteConfig(writer);
			if (main) writer.WriteAttributeString("main", "True");
		}

		public void ReadConfig(XmlTextReader reader)
		{
			puttyControl.ReadConfig(reader);
			Open(reader.GetAttribute("main") == "True");
		}

		public string Type()
		{
			return "PuttyPanel";
		}

		public void Clear()
		{
			puttyControl.Clear();
		}
	}
}
