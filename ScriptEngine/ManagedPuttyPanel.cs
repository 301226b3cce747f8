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
		public ManagedPuttyControl pc;
		bool main;
		bool connected;

		/// <summary>
		/// A page recreated from a saved layout; ReadConfig then gives it its session.
		/// </summary>
		public ManagedPuttyPanel()
		{
			pc = new ManagedPuttyControl();
			pc.Dock = DockStyle.Fill;
			Controls.Add(pc);

			pc.Connected += new PuttyControl.PuttyControl.ConnectEventHandler(pc_Connected);
			pc.Disconnected += new PuttyControl.PuttyControl.DisconnectEventHandler(pc_Disconnected);
		}

		public ManagedPuttyPanel(string session, bool main) : this()
		{
			pc.Session = session;
			Open(main);
		}

		void Open(bool main)
		{
			string session = pc.Session;
			this.main = main;

			if (main)
				ServiceManager.Services.CreateSession(session);

			if (main)
			{
				ReceivedText rt = (ReceivedText)ServiceManager.Services.GetService(typeof(ReceivedText), session);
				pc.ReceivedText += new PuttyControl.PuttyControl.ReceivedTextEventHandler(rt.OnReceivedText);
				pc.Connected += new PuttyControl.PuttyControl.ConnectEventHandler(rt.ConnectEvent);
				pc.Disconnected += new PuttyControl.PuttyControl.DisconnectEventHandler(rt.DisconnectEvent);
				pc.MouseLabel += new PuttyControl.PuttyControl.MouseLabelEventHandler(rt.MouseLabelEvent);
				pc.ToolTip += new PuttyControl.PuttyControl.ToolTipEventHandler(rt.ToolTipEvent);
			}
			// Every terminal starts with no connection, so a main page shows the interpreter's
			// output before it connects; Connect then opens the connection in the same terminal.
			pc.NullSession((IPuttyStore)ServiceManager.Services.GetService(typeof(IPuttyStore), session));
		}

		// NullSession put the cursor on the bottom row of the terminal before the page had its
		// size; once the page is shown and laid out, it goes to the bottom row again.
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			BeginInvoke(new MethodInvoker(delegate { pc.OutString("\x1B[H\x1B[99B"); }));
		}

		public bool Main
		{
			get { return main; }
		}

		public bool Connected
		{
			get { return connected; }
		}

		void pc_Connected(object sender)
		{
			connected = true;
		}

		void pc_Disconnected(object sender)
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

			IPuttyStore ps = (IPuttyStore)ServiceManager.Services.GetService(typeof(IPuttyStore), Session);
			pc.Connect(address, port, ps, "xterm", interpreter.enableMXP);
			pc.mud = mud;
			pc.player = player;
			handler.AutoLogon(mud, player, Session);
		}

		// IManagedControl methods, those of the terminal control except its type name

		public string Session
		{
			get { return pc.Session; }
			set { pc.Session = value; }
		}

		public void SetText(string text)
		{
			pc.SetText(text);
		}

		public void WriteConfig(XmlTextWriter x)
		{
			pc.WriteConfig(x);
			if (main) x.WriteAttributeString("main", "True");
		}

		public void ReadConfig(XmlTextReader x)
		{
			pc.ReadConfig(x);
			Open(x.GetAttribute("main") == "True");
		}

		public string Type()
		{
			return "PuttyPanel";
		}

		public void Clear()
		{
			pc.Clear();
		}
	}
}
