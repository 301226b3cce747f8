using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ChatServer;

// Two chat clients in one process: bob listens on a free loopback port, alice calls him, and
// each side's chat text arrives at the other through IChatEvents.
class Program
{
	// Prints what one side's chat engine reports, marked with that side's name.
	class ConsoleEvents : IChatEvents
	{
		private readonly string who;

		public ConsoleEvents(string who)
		{
			this.who = who;
		}

		public void PrintChatText(string msg) { Console.WriteLine("[" + who + " status] " + msg); }
		public void PrintSnoop(string msg) { Console.WriteLine("[" + who + " snoop] " + msg); }
		public void PrintChatMessage(string msg) { Console.WriteLine("[" + who + " chat] " + msg); }
		public void ExecuteCommand(string msg) { Console.WriteLine("[" + who + " command] " + msg); }
	}

	static void Main()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint) probe.LocalEndpoint).Port;
		probe.Stop();

		Commands bob = new Commands(new ConsoleEvents("bob"));
		bob.ChatName("Bob");
		bob.SetPort(port);
		bob.AutoAccept(true);
		bob.StartChatServer();

		Commands alice = new Commands(new ConsoleEvents("alice"));
		alice.ChatName("Alice");
		alice.Call("127.0.0.1", port.ToString());

		alice.Chat("Bob", "Hello Bob, can you hear me?");
		Thread.Sleep(300);
		bob.ChatAll("Loud and clear, Alice.");
		Thread.Sleep(300);
		Console.WriteLine(alice.ChatList());

		bob.StopChatServer();
		Thread.Sleep(300);
	}
}
