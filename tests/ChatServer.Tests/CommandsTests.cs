/*
 * Drives the chat engine end to end over loopback. Each test builds clients with their own Events
 * recorders, calls between them on free ports, then waits until the expected line shows up in the
 * recorder of the side that should get it. Permissions for snooping, commands and transfers are
 * checked both ways: first what is refused, then what arrives once the peer allows it. Every
 * client is kept so Dispose can stop its server and remove the temporary folder used for files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ChatServer;
using Xunit;

public class CommandsTests : IDisposable
{
    // Collects what one side's engine reports and waits for a line to arrive.
    class Events : IChatEvents
    {
        public readonly List<string> Text = new List<string>(), Snoop = new List<string>(), Chat = new List<string>(), Run = new List<string>();

        /// <summary>
        /// Every report wakes the waiters in WaitFor so they look again; the lock lets tests read
        /// the lists while engine threads add to them.
        /// </summary>
        void Add(List<string> list, string msg) { lock (this) { list.Add(msg); Monitor.PulseAll(this); } }
        public void PrintChatText(string msg) { Add(Text, msg); }
        public void PrintSnoop(string msg) { Add(Snoop, msg); }
        public void PrintChatMessage(string msg) { Add(Chat, msg); }
        public void ExecuteCommand(string msg) { Add(Run, msg); }

        public bool Has(List<string> list, string part) { lock (this) return list.Exists(s => s.Contains(part)); }

        /// <summary>
        /// Waits five seconds in all, not per wake-up: each pass waits only for the time still
        /// left, and when none is left the assert fails listing everything received so far.
        /// </summary>
        public void WaitFor(List<string> list, string part)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(5);
            lock (this)
                while (!list.Exists(s => s.Contains(part)))
                {
                    TimeSpan left = end - DateTime.UtcNow;
                    Assert.True(left > TimeSpan.Zero, "no \"" + part + "\" in: " + string.Join(" | ", list));
                    Monitor.Wait(this, left);
                }
        }
    }

    readonly List<Commands> clients = new List<Commands>();
    readonly string dir = Path.Combine(Path.GetTempPath(), "chat-tests-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // Stops every client made by Client, listening or not, before the folder is removed.
        foreach (Commands c in clients) c.StopChatServer();
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    // A client named `name`; with a port it listens there and takes calls.
    Commands Client(string name, Events events, int port = 0)
    {
        Commands c = new Commands(events);
        clients.Add(c);
        c.ChatName(name);
        // Port 0 makes a client that only calls out; a listening client accepts calls without
        // asking and must start its server, which returns 0 on success.
        if (port != 0)
        {
            c.SetPort(port);
            c.AutoAccept(true);
            Assert.Equal(0, c.StartChatServer());
        }
        return c;
    }

    static int FreePort()
    {
        // Binding port 0 lets the system choose an unused loopback port, which is read back and
        // freed for a client to listen on.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    // Alice calls Bob, who accepts.
    void Pair(out Commands alice, out Events a, out Commands bob, out Events b)
    {
        a = new Events();
        b = new Events();
        int port = FreePort();
        bob = Client("Bob", b, port);
        alice = Client("Alice", a);
        Assert.Equal(0, alice.Call("127.0.0.1", port.ToString()));
        // Call returning does not mean Bob has seen it, so the pair is ready only once Bob reports
        // the connection.
        b.WaitFor(b.Text, "Chat connection from Alice");
    }

    [Fact]
    public void CallThenChatToOneToAllAndToAGroup()
    {
        Events a = new Events(), b = new Events(), c = new Events();
        int bobPort = FreePort(), carolPort = FreePort();
        Commands bob = Client("Bob", b, bobPort), carol = Client("Carol", c, carolPort), alice = Client("Alice", a);
        Assert.Equal(0, alice.Call("127.0.0.1", bobPort.ToString()));
        Assert.Equal(0, alice.Call("127.0.0.1", carolPort.ToString()));
        Assert.Contains("Chat connection to Bob", a.Text.Find(s => s.Contains(bobPort.ToString())));

        // The lowercase name still reaches Bob, as the wait below requires.
        alice.Chat("bob", "hello");
        b.WaitFor(b.Chat, "Alice chats to you, 'hello'");
        alice.ChatAll("hi all");
        b.WaitFor(b.Chat, "Alice chats to everybody, 'hi all'");
        c.WaitFor(c.Chat, "Alice chats to everybody, 'hi all'");

        alice.ChatGroupSet("Bob", "friends");
        Assert.Equal(0, alice.ChatGroup("friends", "psst"));
        b.WaitFor(b.Chat, "Alice chats to the group, 'psst'");
        alice.ChatAll("done");
        c.WaitFor(c.Chat, "'done'");
        // 'done' is sent after 'psst' and 'hello', so once it reaches Carol she must have had
        // neither: the group message and the direct chat went to Bob only.
        Assert.False(c.Has(c.Chat, "psst") || c.Has(c.Chat, "hello"));
        Assert.Equal(-1, alice.ChatGroup("strangers", "anyone?"));

        string[] rows = alice.ChatList().Split('\n');
        // The list comes back as three newline-joined lines; Bob's line has his port and the group
        // set above.
        Assert.Equal(3, rows.Length);
        Assert.Contains(rows, r => r.StartsWith("Bob") && r.Contains(bobPort.ToString()) && r.Contains("friends"));
        Assert.Contains(rows, r => r.StartsWith("Carol") && r.Contains(carolPort.ToString()));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CallIsRefusedInDoNotDisturbOrWithoutAutoAccept(bool dnd)
    {
        Events a = new Events(), b = new Events();
        int port = FreePort();
        Commands bob = Client("Bob", b, port), alice = Client("Alice", a);
        // true refuses through do not disturb, false through auto-accept being off; each must give
        // its own reason to Bob.
        if (dnd) bob.DND(true); else bob.AutoAccept(false);

        Assert.Equal(-1, alice.Call("127.0.0.1", port.ToString()));
        Assert.True(a.Has(a.Text, "refused the call"));
        b.WaitFor(b.Text, dnd ? "refused: you are in do not disturb mode" : "refused: auto-accept is off");
        // A refused call leaves no connection on either side.
        Assert.Equal("No chat connections.", alice.ChatList());
        Assert.Equal("No chat connections.", bob.ChatList());
    }

    [Fact]
    public void PingReturns()
    {
        Pair(out Commands alice, out Events a, out Commands bob, out Events b);
        Assert.Equal(0, alice.Ping("Bob"));
        a.WaitFor(a.Text, "Ping returned from Bob");
    }

    [Fact]
    public void SnoopDataReachesOnlyAPeerAllowedToSnoop()
    {
        Pair(out Commands alice, out Events a, out Commands bob, out Events b);
        alice.Snoop("Bob");
        a.WaitFor(a.Text, "You may not snoop Bob");
        // Sent while Alice may not snoop; the exact list checked at the end shows it never reached
        // her.
        bob.SendSnoop("hidden", 7, 0);

        bob.ChatSnoop("Alice");
        alice.Snoop("Bob");
        a.WaitFor(a.Text, "You are now snooping Bob");
        bob.SendSnoop("A dragon arrives.", 1, 0);
        a.WaitFor(a.Snoop, "A dragon arrives.");
        // Arguments 1 and 0 come out as ANSI colour codes 31 and 40 around the text, followed by a
        // reset.
        Assert.Equal(new[] { "\x1b[31;40mA dragon arrives.\x1b[0m" }, a.Snoop);
    }

    [Fact]
    public void ChatRunsCommandsOnlyFromAllowedPeers()
    {
        Pair(out Commands alice, out Events a, out Commands bob, out Events b);
        alice.Chat("Bob", "look");
        b.WaitFor(b.Chat, "'look'");
        bob.ChatCommands("Alice");
        alice.Chat("Bob", "north");
        b.WaitFor(b.Run, "north");
        // Exactly one command ran: 'look', sent before the permission, arrived only as chat.
        Assert.Equal(new[] { "north" }, b.Run);
    }

    [Fact]
    public void FileIsSentOnlyToAPeerTakingTransfers()
    {
        Pair(out Commands alice, out Events a, out Commands bob, out Events b);
        string from = Directory.CreateDirectory(Path.Combine(dir, "up")).FullName, to = Directory.CreateDirectory(Path.Combine(dir, "down")).FullName;
        byte[] data = new byte[1234];
        new Random(1).NextBytes(data);
        // Byte 500 set to 0xFF makes sure the data holds a byte outside the ASCII range, which the
        // byte-for-byte check at the end covers.
        data[500] = 0xFF;
        File.WriteAllBytes(Path.Combine(from, "map.bin"), data);
        alice.UploadPath(from);
        bob.DownloadPath(to);

        // A refused file still returns 0; the refusal reaches Alice only as text, and nothing is
        // written on Bob's side.
        Assert.Equal(0, alice.SendFile("Bob", "map.bin"));
        a.WaitFor(a.Text, "Bob does not accept map.bin from you.");
        Assert.False(File.Exists(Path.Combine(to, "map.bin")));

        bob.ChatTransfers("Alice");
        Assert.Equal(0, alice.SendFile("Bob", "map.bin"));
        a.WaitFor(a.Text, "Sent map.bin to Bob (1234 bytes).");
        b.WaitFor(b.Text, "Received map.bin from Alice (1234 bytes).");
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(to, "map.bin")));
        Assert.Equal("No file transfer with Alice.", bob.FileStatus("Alice"));
    }
}
