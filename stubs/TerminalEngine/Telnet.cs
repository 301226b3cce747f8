// Stand-in for the native terminal DLL: its telnet back end. A TCP connection whose reader
// thread hands the received bytes to the UI thread, where the telnet commands are answered.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace TerminalEngine
{
	/// <summary>
	/// One connection attempt. Every event arrives on the thread of the control it was made with,
	/// and none arrives after Close.
	/// </summary>
	public class Telnet
	{
		const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251, SB = 250, SE = 240;
		const byte ECHO = 1, SGA = 3, TTYPE = 24, MXP = 91;

		public Action Connected;
		public Action<string> Failed;
		public Action Closed;
		public Action<byte[]> Data;
		public Action<bool> RemoteEcho;

		Control ui;
		string host;
		int port;
		string termType;
		bool enableMxp;
		TcpClient client;
		volatile bool closed;
		bool[] remote = new bool[256];		// options the server does
		bool[] local = new bool[256];		// options we do
		int state;
		byte command;
		List<byte> sb = new List<byte>();

		public Telnet(Control ui, string host, int port, string termType, bool enableMxp)
		{
			this.ui = ui;
			this.host = host;
			this.port = port;
			this.termType = termType;
			this.enableMxp = enableMxp;
		}

		public void Start()
		{
			Thread t = new Thread(Run);
			t.IsBackground = true;
			t.Start();
		}

		void Post(Action a)
		{
			try
			{
				ui.BeginInvoke((MethodInvoker)delegate { if (!closed) a(); });
			}
			catch (InvalidOperationException)
			{
			}
		}

		void Run()
		{
			try
			{
				client = new TcpClient();
				client.Connect(host, port);
			}
			catch (Exception ex)
			{
				Post(delegate { Failed(ex.Message); });
				return;
			}
			if (closed)
			{
				client.Close();
				return;
			}
			Post(Connected);
			byte[] buf = new byte[4096];
			try
			{
				NetworkStream s = client.GetStream();
				int n;
				while ((n = s.Read(buf, 0, buf.Length)) > 0)
				{
					byte[] b = new byte[n];
					Array.Copy(buf, b, n);
					Post(delegate { Receive(b); });
				}
			}
			catch (Exception)
			{
			}
			Post(Closed);
		}

		public void Close()
		{
			closed = true;
			if (client != null)
				client.Close();
		}

		void Write(byte[] b)
		{
			try
			{
				client.GetStream().Write(b, 0, b.Length);
			}
			catch (Exception)
			{
			}
		}

		// Sends text as Latin-1, doubling IAC.
		public void Send(string s)
		{
			if (client == null || !client.Connected)
				return;
			List<byte> b = new List<byte>(s.Length + 2);
			foreach (char c in s)
			{
				byte x = c < 256 ? (byte)c : (byte)'?';
				b.Add(x);
				if (x == IAC)
					b.Add(IAC);
			}
			Write(b.ToArray());
		}

		void Reply(byte verb, byte option)
		{
			Write(new byte[] { IAC, verb, option });
		}

		// Takes the telnet commands out of a packet and passes the rest on.
		void Receive(byte[] b)
		{
			List<byte> data = new List<byte>(b.Length);
			foreach (byte x in b)
			{
				switch (state)
				{
					case 0:
						if (x == IAC)
							state = 1;
						else
							data.Add(x);
						break;
					case 1:
						state = 0;
						if (x == IAC)
							data.Add(IAC);
						else if (x >= WILL)
						{
							command = x;
							state = 2;
						}
						else if (x == SB)
						{
							sb.Clear();
							state = 3;
						}
						break;
					case 2:
						Negotiate(command, x);
						state = 0;
						break;
					case 3:
						if (x == IAC)
							state = 4;
						else
							sb.Add(x);
						break;
					default:
						if (x == SE)
						{
							Subnegotiation();
							state = 0;
						}
						else
						{
							sb.Add(x);
							state = 3;
						}
						break;
				}
			}
			if (data.Count > 0)
				Data(data.ToArray());
		}

		/// <summary>
		/// The server may echo, suppress go-ahead and (when enabled) speak MXP; we send our
		/// terminal type, suppress go-ahead and (when enabled) speak MXP. Everything else is refused.
		/// </summary>
		void Negotiate(byte verb, byte option)
		{
			bool mxp = option == MXP && enableMxp;
			switch (verb)
			{
				case WILL:
					if (option == ECHO || option == SGA || mxp)
					{
						if (!remote[option])
						{
							remote[option] = true;
							Reply(DO, option);
							if (option == ECHO)
								RemoteEcho(true);
						}
					}
					else
						Reply(DONT, option);
					break;
				case WONT:
					if (remote[option])
					{
						remote[option] = false;
						Reply(DONT, option);
						if (option == ECHO)
							RemoteEcho(false);
					}
					break;
				case DO:
					if (option == TTYPE || option == SGA || mxp)
					{
						if (!local[option])
						{
							local[option] = true;
							Reply(WILL, option);
						}
					}
					else
						Reply(WONT, option);
					break;
				default:
					if (local[option])
					{
						local[option] = false;
						Reply(WONT, option);
					}
					break;
			}
		}

		// Answers TTYPE SEND with TTYPE IS and the terminal type.
		void Subnegotiation()
		{
			if (sb.Count < 2 || sb[0] != TTYPE || sb[1] != 1)
				return;
			List<byte> b = new List<byte> { IAC, SB, TTYPE, 0 };
			foreach (char c in termType)
				b.Add((byte)c);
			b.Add(IAC);
			b.Add(SE);
			Write(b.ToArray());
		}
	}
}
