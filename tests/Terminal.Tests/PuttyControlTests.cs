/*
 * Runs PuttyControl inside a real shown WinForms form against a TCP listener on the loopback, so
 * each test drives it through the message loop. Rig builds the form, the control, an in-memory
 * settings store and the listener, and records the Connected, Disconnected and ReceivedText
 * events. Rig.Connect and ServerRead pump the message loop until the control has acted, and Pump
 * gives up silently after five seconds. Tests that need no network start the control with
 * NullSession and feed it text with OutString. The link test sends real mouse events through
 * xdotool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using IPuttyWinNS;
using Xunit;

// PuttyControl as the program hosts it, against a telnet server on the loopback.
public class PuttyControlTests
{
    // The program's settings store (PuttyStore) kept in memory.
    class MemoryStore : IPuttyStore
    {
        /// <summary>
        /// Settings are kept per session name, then per key, all as strings; integers are stored
        /// with ToString.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Sessions = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Creates a session's dictionary only when it is missing, so reopening keeps earlier
        /// writes. The write methods index Sessions[s] directly and throw unless OpenSettingsW ran
        /// first for s.
        /// </summary>
        public void OpenSettingsW(string s) { if (!Sessions.ContainsKey(s)) Sessions[s] = new Dictionary<string, string>(); }
        public void WriteSettingS(string s, string key, string v) { Sessions[s][key] = v; }
        public void WriteSettingI(string s, string key, int v) { Sessions[s][key] = v.ToString(); }
        public void CloseSettingsW(string s) { }
        public bool OpenSettingsR(string s) { return Sessions.ContainsKey(s); }
        /// <summary>
        /// Both readers ignore the default passed in v: a missing key gives null or 0. Reading a
        /// session that OpenSettingsR reports missing throws KeyNotFoundException.
        /// </summary>
        public string ReadSettingS(string s, string key, string v) { string x; return Sessions[s].TryGetValue(key, out x) ? x : null; }
        public int ReadSettingI(string s, string key, int v) { string x; return Sessions[s].TryGetValue(key, out x) ? int.Parse(x) : 0; }
        public void CloseSettingsR(string s) { }
        public void DelSettings(string s) { Sessions.Remove(s); }
        /// <summary>
        /// These return fixed values no matter what Sessions holds.
        /// </summary>
        public int EnumSettingsStart() { return 1; }
        public string EnumSettingsNext() { return ""; }
        public void EnumSettingsFinish() { }
    }

    /// <summary>
    /// A timeout is not reported here; it shows up as the next assertion failing.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        var w = Stopwatch.StartNew();
        while (!done() && w.ElapsedMilliseconds < 5000) { Application.DoEvents(); Thread.Sleep(10); }
    }

    /// <summary>
    /// Casts each char to a byte, so 'é' (U+00E9) becomes 0xE9. Only chars up to U+00FF survive
    /// intact.
    /// </summary>
    static byte[] Latin1(string s) { return s.Select(c => (byte)c).ToArray(); }

    // Screen lines from the bottom up, then the scrollback newest first, as FindCommand reads them.
    static List<string> AllLines(PuttyControl.PuttyControl pc)
    {
        // Screen lines are read from index 1 up, and scrollback from -1 down, each until the
        // control returns null.
        var l = new List<string>();
        string s;
        for (int i = 1; (s = pc.GetScreenLine(i)) != null; i++) l.Add(s);
        for (int i = -1; (s = pc.GetScrollbackLine(i)) != null; i--) l.Add(s);
        return l;
    }

    static int Rows(PuttyControl.PuttyControl pc)
    {
        int n = 0;
        while (pc.GetScreenLine(n + 1) != null) n++;
        return n;
    }

    // A shown form holding the terminal, with its events recorded and a loopback server.
    sealed class Rig : IDisposable
    {
        public Form Form = new Form { Width = 640, Height = 400 };
        public PuttyControl.PuttyControl Pc = new PuttyControl.PuttyControl { Dock = DockStyle.Fill };
        public MemoryStore Store = new MemoryStore();
        public List<string> Events = new List<string>();
        public StringBuilder Received = new StringBuilder();
        /// <summary>
        /// Port 0 lets the OS pick a free port, which Port reads back after Start.
        /// </summary>
        public TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
        public Socket Server;

        public Rig(string title)
        {
            Form.Text = title;
            Form.Controls.Add(Pc);
            Pc.Connected += s => Events.Add("connected");
            Pc.Disconnected += s => Events.Add("disconnected");
            Pc.ReceivedText += (s, t) => Received.Append(t);
            // Show creates the window handles, and one DoEvents lets the form finish appearing
            // before any test calls the control.
            Form.Show();
            Application.DoEvents();
            Listener.Start();
        }

        public int Port { get { return ((IPEndPoint)Listener.LocalEndpoint).Port; } }

        public bool Connect(string termType = "ansi", bool enableMxp = false)
        {
            // Waits for the listener to see the pending connection so AcceptSocket returns at once
            // instead of blocking the UI thread. The receive timeout stops a later Receive from
            // hanging for ever.
            bool ok = Pc.Connect("127.0.0.1", Port, Store, termType, enableMxp);
            Pump(() => Listener.Pending());
            Server = Listener.AcceptSocket();
            Server.ReceiveTimeout = 5000;
            Pump(() => Events.Contains("connected"));
            return ok;
        }

        public byte[] ServerRead(int n)
        {
            // Waits until n bytes are buffered, so a single Receive fills the whole array.
            Pump(() => Server.Available >= n);
            var b = new byte[n];
            Server.Receive(b);
            return b;
        }

        public void Dispose()
        {
            if (Server != null) Server.Close();
            Listener.Stop();
            Form.Dispose();
        }
    }

    [Fact]
    public void ConnectRaisesConnectedAndReceivedTextKeepsLatin1AndEndsLinesWithCrLf()
    {
        using (var r = new Rig("term-connect"))
        {
            Assert.True(r.Connect());
            Assert.Equal(new[] { "connected" }, r.Events);
            // LF CR, then a CR LF split across two packets.
            r.Server.Send(Latin1("caf\u00e9 \u00fc\n\rok\r"));
            Pump(() => r.Received.ToString().Contains("ok"));
            r.Server.Send(Latin1("\nend\n"));
            Pump(() => r.Received.ToString().Contains("end"));
            Assert.Equal("caf\u00e9 \u00fc\r\nok\r\nend\r\n", r.Received.ToString());
        }
    }

    [Fact]
    public void InStringSendsTheLineWithCrLfAndEchoesItOnlyWhenEchoIsOn()
    {
        using (var r = new Rig("term-send"))
        {
            r.Connect();
            r.Pc.InString("look north");
            // The 12 bytes are the 10 of "look north" plus CR LF.
            Assert.Equal("look north\r\n", Encoding.ASCII.GetString(r.ServerRead(12)));
            Assert.Contains("look north", AllLines(r.Pc));
            r.Pc.KeyEchoOn = false;
            r.Pc.InString("secret");
            Assert.Equal("secret\r\n", Encoding.ASCII.GetString(r.ServerRead(8)));
            Assert.DoesNotContain("secret", AllLines(r.Pc));
        }
    }

    [Fact]
    public void OutStringParsesAnsiAndGetScreenLineReturnsThePlainText()
    {
        using (var r = new Rig("term-ansi"))
        {
            // NullSession starts the terminal without a network, so OutString goes straight to the
            // emulator.
            Assert.True(r.Pc.NullSession(r.Store));
            // SGR codes, including 256-colour foreground and background, and the unrecognised
            // ESC[1z add no characters to the line.
            r.Pc.OutString("\x1b[1;31mred\x1b[0m \x1b[38;5;208;48;5;17mamber\x1b[4;7mrev\x1b[0m\x1b[1z tail");
            Assert.Equal("red amberrev tail", r.Pc.GetScreenLine(1));
            // ESC 7 saves the cursor at column 17, just past "tail", and CR plus "head" overwrite
            // "red ". ESC 8 restores column 17, where "!" is written. ESC[2D then moves back to
            // column 16, and ESC[K erases "l!".
            r.Pc.OutString("\u001b7\rhead\u001b8!\x1b[2D\x1b[K");
            Assert.Equal("headamberrev tai", r.Pc.GetScreenLine(1));
            // ESC[2J clears the screen.
            r.Pc.OutString("\x1b[2J");
            Assert.Equal("", r.Pc.GetScreenLine(1));
        }
    }

    [Fact]
    public void LinesReadBackBottomUpThenFromTheNewestScrollbackLine()
    {
        using (var r = new Rig("term-scrollback"))
        {
            r.Pc.NullSession(r.Store);
            int rows = Rows(r.Pc);
            int n = rows + 5;
            for (int i = 1; i <= n; i++) r.Pc.OutString("l" + i + "\r\n");
            Assert.Equal("", r.Pc.GetScreenLine(1));
            Assert.Equal("l" + n, r.Pc.GetScreenLine(2));
            Assert.Equal("l" + (n - rows + 1), r.Pc.GetScrollbackLine(-1));
            // With blanks dropped, the list runs from l(n) down to l1, so no line was lost.
            Assert.Equal(Enumerable.Range(1, n).Reverse().Select(i => "l" + i), AllLines(r.Pc).Where(s => s != ""));
        }
    }

    [Fact]
    public void DisconnectRaisesDisconnectedAndClosesTheConnection()
    {
        using (var r = new Rig("term-disconnect"))
        {
            r.Connect();
            // Disconnected is raised without pumping. A Receive of 0 bytes shows the server saw
            // the close, and a second Disconnect adds no event.
            r.Pc.Disconnect();
            Assert.Equal(new[] { "connected", "disconnected" }, r.Events);
            Assert.Equal(0, r.Server.Receive(new byte[16]));
            r.Pc.Disconnect();
            Assert.Equal(2, r.Events.Count);
        }
    }

    [Fact]
    public void ServerClosingRaisesDisconnected()
    {
        using (var r = new Rig("term-remote-close"))
        {
            r.Connect();
            r.Server.Shutdown(SocketShutdown.Both);
            Pump(() => r.Events.Contains("disconnected"));
            Assert.Equal(new[] { "connected", "disconnected" }, r.Events);
        }
    }

    [Fact]
    public void ConnectWithoutAHostOrToAClosedPortFails()
    {
        using (var r = new Rig("term-connect-fails"))
        {
            // An empty host is refused at once. A closed port still returns true, and the failure
            // arrives later as Disconnected, with no Connected, plus a "Network error" line on
            // screen.
            Assert.False(r.Pc.Connect("", 23, r.Store, "ansi", false));
            int port = r.Port;
            r.Listener.Stop();
            Assert.True(r.Pc.Connect("127.0.0.1", port, r.Store, "ansi", false));
            Pump(() => r.Events.Count > 0);
            Assert.Equal(new[] { "disconnected" }, r.Events);
            Assert.Contains(AllLines(r.Pc), s => s.StartsWith("Network error"));
        }
    }

    [Fact]
    public void ConfigAndASecondNullSessionAreRefused()
    {
        using (var r = new Rig("term-init"))
        {
            // Config is refused, and only the first NullSession is accepted.
            Assert.False(r.Pc.Config());
            Assert.True(r.Pc.NullSession(r.Store));
            Assert.False(r.Pc.NullSession(r.Store));
        }
    }

    [Fact]
    public void TelnetOptionsAreAnsweredAndServerEchoTurnsLocalEchoOff()
    {
        using (var r = new Rig("term-telnet"))
        {
            r.Connect("xterm", true);
            Assert.True(r.Pc.KeyEchoOn);
            // DO TTYPE, SB TTYPE SEND, WILL ECHO, WILL MXP, DO NAWS, then "hi" and a doubled IAC.
            r.Server.Send(new byte[] { 255, 253, 24, 255, 250, 24, 1, 255, 240, 255, 251, 1, 255, 251, 91, 255, 253, 31, 104, 105, 255, 255 });
            // Telnet reply: WILL TTYPE, SB TTYPE IS "xterm" SE, DO ECHO, DO MXP, WONT NAWS, which
            // is 3+9+3+3+3+2 bytes.
            var reply = r.ServerRead(23);
            Assert.Equal(new byte[] { 255, 251, 24, 255, 250, 24, 0, 120, 116, 101, 114, 109, 255, 240, 255, 253, 1, 255, 253, 91, 255, 252, 31 }, reply);
            Pump(() => r.Received.Length > 0);
            // The doubled IAC arrives as a single data byte 255, shown as 'ÿ'.
            Assert.Equal("hi\u00ff", r.Received.ToString());
            // The server's WILL ECHO switched local echo off.
            Assert.False(r.Pc.KeyEchoOn);
        }
    }

    static void Xdotool(string args)
    {
        var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false });
        // Pumps while waiting instead of calling WaitForExit, so the form keeps handling the X
        // events that xdotool generates.
        while (!p.HasExited) { Application.DoEvents(); Thread.Sleep(10); }
        for (int i = 0; i < 10; i++) { Application.DoEvents(); Thread.Sleep(10); }
    }

    [Fact]
    public void LinkShowsItsTextAndMouseOverAndClicksReportCommandAndHint()
    {
        using (var r = new Rig("term-link"))
        {
            var tips = new List<string>();
            var clicks = new List<string>();
            r.Pc.ToolTip += (s, e) => tips.Add(e.Text + "/" + e.Hint);
            r.Pc.MouseLabel += (s, e) => clicks.Add(e.Text + "/" + e.Hint + "/" + e.Leftbutton);
            r.Pc.NullSession(r.Store);
            // Only the text from ESC[93m to ESC[94m stays on screen. The events report the part
            // before ESC[91m as Text and the part after ESC[92m as Hint.
            r.Pc.OutString("\x1b[H\x1b[90mnorth|look\x1b[91mexit\x1b[4;92mgo north|look around\x1b[93m\x1b[1;33mNorth Gate\x1b[94m\x1b[0m rest");
            // The scrollback is empty, so the last entry is the top row, where ESC[H put the link.
            Assert.Equal("North Gate rest", AllLines(r.Pc).Last());
            Point p = r.Pc.PointToScreen(new Point(3, 3));
            Xdotool("mousemove " + p.X + " " + p.Y);
            Xdotool("click 1");
            Xdotool("click 3");
            Xdotool("mousemove " + (p.X + 400) + " " + (p.Y + 200));
            // Moving off the link raises an empty tooltip. A left click gives Leftbutton True and
            // a right click gives False.
            Assert.Equal(new[] { "north|look/go north|look around", "/" }, tips);
            Assert.Equal(new[] { "north|look/go north|look around/True", "north|look/go north|look around/False" }, clicks);
        }
    }

    [Fact]
    public void SettingsAreSavedToAndLoadedFromTheStore()
    {
        using (var r = new Rig("term-settings"))
        {
            r.Pc.NullSession(r.Store);
            Assert.True(r.Pc.SaveConfig("Default Settings"));
            var saved = r.Store.Sessions["Default Settings"];
            // SaveConfig writes exactly these three keys.
            Assert.Equal(new[] { "Font", "FontHeight", "ScrollbackLines" }, saved.Keys.OrderBy(k => k));
            Assert.False(r.Pc.LoadConfig("No Such Session"));
            int rows = Rows(r.Pc);
            // Loading a doubled font height into the same form leaves room for fewer rows.
            saved["FontHeight"] = (int.Parse(saved["FontHeight"]) * 2).ToString();
            Assert.True(r.Pc.LoadConfig("Default Settings"));
            Assert.True(Rows(r.Pc) < rows);
        }
    }
}
