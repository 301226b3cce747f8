// Stand-in for a MUD game's server (no game server is part of this project), for trying and
// testing the client: a telnet server on 127.0.0.1 only. It greets in ANSI colour, asks for a name
// and a password (the prompts the client's auto-logon waits for), offers MXP, and then answers
// look, walking, mxp and quit; any other text is echoed back.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MudServer
{
	/// <summary>
	/// Entry point: MudServer.exe PORT [--name-prompt TEXT] [--password-prompt TEXT].
	/// Serves each connection on its own thread; stops when standard input closes or on Ctrl+C.
	/// </summary>
	class Program
	{
		static TcpListener listener;
		static List<Session> sessions = new List<Session>();

		static int Main(string[] args)
		{
			int port;
			string namePrompt = "What is your name? ";
			string passwordPrompt = "Password: ";
			if (args.Length % 2 != 1 || !int.TryParse(args[0], out port))
				return Usage();
			for (int i = 1; i < args.Length; i += 2)
			{
				if (args[i] == "--name-prompt")
					namePrompt = args[i + 1];
				else if (args[i] == "--password-prompt")
					passwordPrompt = args[i + 1];
				else
					return Usage();
			}

			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + port);

			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				listener.Stop();
			};
			Thread input = new Thread(delegate()
			{
				while (Console.In.ReadLine() != null)
				{
				}
				listener.Stop();
			});
			input.IsBackground = true;
			input.Start();

			int count = 0;
			try
			{
				while (true)
				{
					Session s = new Session(++count, listener.AcceptTcpClient(), namePrompt, passwordPrompt);
					lock (sessions)
						sessions.Add(s);
					s.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}

			lock (sessions)
				foreach (Session s in sessions.ToArray())
					s.Close();
			Console.WriteLine("stopped");
			return 0;
		}

		static int Usage()
		{
			Console.Error.WriteLine("usage: MudServer.exe PORT [--name-prompt TEXT] [--password-prompt TEXT]");
			return 2;
		}

		public static void Remove(Session s)
		{
			lock (sessions)
				sessions.Remove(s);
		}
	}
}
