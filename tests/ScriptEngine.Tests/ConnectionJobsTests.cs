/*
 * Drives the connection side of the running program that the "Program" collection shares. Each
 * test adds MudInfo and CharInfo entries to the MudList service, runs one path, and removes its
 * entries in finally so later tests see the list as it was. The paths are saving on dialog close,
 * reading a broken file, Lookup, auto-logon and reconnect, interpreter commands, the list refresh
 * and the terminal settings. UI work runs through program.Run, or through RunAnswering where a
 * modal dialog opens. RunAnswering closes those dialogs from the test thread. What reaches the
 * network is checked against StandIn child processes by waiting for the lines they print.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ConnectionHandler;
using ICSharpCode.Core.Services;
using IPuttyWinNS;
using ScriptEngine;
using Xunit;
using Dialog = ConnectionHandler.ConnectionHandler;

/// <summary>
/// The jobs of ConnectionHandler in the running program: the stored MUD list, auto-logon
/// and auto-reconnect against the stand-in MUD, #session/#zap/#autooff, the MUD-list refresh
/// through the stand-in list server, and the terminal settings.
/// </summary>
[Collection("Program")]
public class ConnectionJobsTests
{
    /// <summary>
    /// Injected by xunit from the collection fixture. Every test class in the "Program" collection
    /// gets this same instance, so a test must undo whatever it adds.
    /// </summary>
    readonly ProgramFixture program;

    public ConnectionJobsTests(ProgramFixture program)
    {
        this.program = program;
    }

    /// <summary>
    /// With no session name this returns the global service; with one, it returns the instance
    /// registered for that session. The cast throws if the service has another type.
    /// </summary>
    static T Service<T>(string session = null)
    {
        return session == null
            ? (T)ServiceManager.Services.GetService(typeof(T))
            : (T)ServiceManager.Services.GetService(typeof(T), session);
    }

    static MudList Muds
    {
        get { return Service<MudList>(); }
    }

    /// <summary>
    /// Every mud made here points at the loopback address with autoLogon on, so a test only
    /// supplies the port of its StandIn server and the prompts it waits for.
    /// </summary>
    static MudInfo NewMud(string name, int port, string namePrompt, string passwordPrompt, bool reconnect)
    {
        return new MudInfo { name = name, address = "127.0.0.1", port = port, autoLogon = true,
            reconnect = reconnect, namePrompt = namePrompt, passwordPrompt = passwordPrompt };
    }

    // Runs the action on the UI thread, answering each modal form it opens with answer(form);
    // returns the text of the message boxes it showed.
    List<string> RunAnswering(Action action, Action<Form> answer = null)
    {
        var texts = new List<string>();
        Exception error = null;
        var done = new ManualResetEventSlim();
        // BeginInvoke rather than Invoke, because the action may open a modal dialog that blocks
        // the UI thread. Posting it leaves the test thread free to find and close dialogs in the
        // loop below.
        program.WorkBench.BeginInvoke((Action)(() =>
        {
            // The exception is kept and rethrown on the test thread once done is set; otherwise it
            // would escape into the message loop.
            try { action(); }
            catch (Exception e) { error = e; }
            finally { done.Set(); }
        }));
        // Polls every 200 ms for up to 60 seconds. Each pass goes through program.Run, so forms
        // are read and answered on the UI thread.
        DateTime end = DateTime.Now.AddSeconds(60);
        while (!done.Wait(200) && DateTime.Now < end)
            program.Run(() =>
            {
                // ToList copies the forms first, because setting DialogResult closes a form and
                // changes Application.OpenForms while it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // Message boxes are recognised by their runtime type name, and their text is
                    // read from the private msgbox_text field by reflection. If that field is
                    // absent, GetField returns null and the call throws.
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        // Setting DialogResult on a modal form ends its ShowDialog, so the action
                        // goes on.
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (answer != null)
                        answer(f);
                }
            });
        // If the 60 seconds ran out, done is still unset and the test fails here, leaving the
        // action stuck in a dialog.
        Assert.True(done.IsSet, "the UI thread stayed in a dialog");
        if (error != null)
            throw new Exception("On the UI thread: " + error.Message, error);
        return texts;
    }

    // Disconnects a session of a test without reconnecting, and closes its page.
    void CloseSession(string session)
    {
        // The session's LogonService is disabled before Disconnect so the drop is not followed by
        // a new logon. The reconnect test below shows that a drop is followed by one otherwise.
        program.Run(() =>
        {
            Service<LogonService>(session).Disable();
            program.WorkBench.Disconnect(session);
        });
        // Waits up to 10 seconds in 100 ms steps. On timeout the window is deleted anyway.
        DateTime end = DateTime.Now.AddSeconds(10);
        while (program.Run(() => program.WorkBench.IsMainWindowConnected(session)) && DateTime.Now < end)
            Thread.Sleep(100);
        program.Run(() =>
        {
            program.WorkBench.DeleteWindow(session);
            // Makes the main session current again, so later tests that type into the current page
            // reach program.Session.
            program.WorkBench.MakeWindowCurrent(program.Session);
        });
    }

    [Fact]
    public void MudListIsSavedOnCloseToTheConfiguredFileAndReadBack()
    {
        PropertyService props = Service<PropertyService>();
        // Rebuilt so the finally can point the setting back at the default file. The test writes
        // to its own file in the test config directory instead.
        string defaultFile = PropertyService.ConfigDirectory + "ConnectionData.xml";
        string file = Path.Combine(program.ConfigDirectory, "cj-connections.xml");
        var mud = NewMud("cj Saved Mud", 4321, "Name?", "Pass?", true);
        mud.scriptFile = "cj.ws";
        // The notes hold a line break, tags and an entity, so the round trip shows that such text
        // comes back unchanged.
        var ch = new CharInfo { mudName = "cj Saved Mud", name = "Erin", password = "pw", notes = "line 1\r\n<b>&amp;</b>", id = 7 };
        props.SetProperty("ConnectionHandler.Filename", file);
        try
        {
            program.Run(() =>
            {
                Muds.AddMud(mud);
                Muds.AddChar(ch);
                // The Connect dialog writes the list when it closes.
                var dlg = new Dialog();
                dlg.Show();
                dlg.Close();
            });

            // A new MudList reads the file, so the checks see what was written rather than the
            // service's in-memory list.
            var read = new MudList();
            read.ReadFile(file);
            MudInfo m = read.FindMud("cj Saved Mud");
            CharInfo c = read.FindChar("cj Saved Mud", "Erin");
            // Comparing whole arrays reports every differing field in one failure.
            Assert.Equal(new object[] { "127.0.0.1", 4321, true, true, "Name?", "Pass?", "cj.ws" },
                new object[] { m.address, m.port, m.autoLogon, m.reconnect, m.namePrompt, m.passwordPrompt, m.scriptFile });
            Assert.Equal(new object[] { "pw", "line 1\r\n<b>&amp;</b>", 7 }, new object[] { c.password, c.notes, c.id });
        }
        finally
        {
            props.SetProperty("ConnectionHandler.Filename", defaultFile);
            program.Run(() => { Muds.RemoveMud("cj Saved Mud"); Muds.RemoveChar("cj Saved Mud", "Erin"); });
        }
    }

    [Fact]
    public void MalformedFileIsReportedKeepingTheEntriesBeforeTheFault()
    {
        string file = Path.Combine(program.ConfigDirectory, "cj-broken.xml");
        // One good entry, then one whose Port is not a number, then broken markup.
        File.WriteAllText(file, "<?xml version=\"1.0\"?>\n<MudDataSet><Muds><Name>cj Good</Name><Port>12</Port></Muds>"
            + "<Muds><Name>cj Bad</Name><Port>x</Port></Muds><<junk");
        var list = new MudList();
        Exception thrown = null;

        List<string> shown = RunAnswering(() =>
        {
            // Caught inside the action so the exception can be checked after RunAnswering has
            // closed the message boxes.
            try { list.ReadFile(file); }
            catch (Exception e) { thrown = e; }
        });

        // The entry read before the faults stays in the list; the bad one is dropped.
        Assert.Equal(new[] { "cj Good" }, list.MudNames());
        // Two message boxes in order: first one naming the bad entry, then one for the file as a
        // whole.
        Assert.Equal(2, shown.Count);
        Assert.StartsWith("Error reading information for cj Bad:", shown[0]);
        Assert.StartsWith("Error reading Connection Data:", shown[1]);
        // ReadFile still lets the XmlException out after showing both boxes.
        Assert.IsType<System.Xml.XmlException>(thrown);
    }

    [Fact]
    public void LookupPrefersTheCharacterScriptAndFallsBackToTheMuds()
    {
        var mud = NewMud("cj Lookup Mud", 4000, "", "", false);
        // The address has a second word after a space; the expected result shows Lookup returns
        // only the first word.
        mud.address = "127.0.0.1 see/the/site";
        mud.scriptFile = "mud.ws";
        program.Run(() =>
        {
            Muds.AddMud(mud);
            Muds.AddChar(new CharInfo { mudName = "cj Lookup Mud", name = "Fay", scriptFile = "fay.ws" });
            Muds.AddChar(new CharInfo { mudName = "cj Lookup Mud", name = "Gus" });
        });
        try
        {
            IConnectionHandler handler = Service<IConnectionHandler>();
            string address, script;
            int port;
            // Fay has her own script, which wins over the mud's.
            Assert.True(handler.Lookup("cj Lookup Mud", "Fay", out address, out port, out script));
            Assert.Equal(("127.0.0.1", 4000, "fay.ws"), (address, port, script));
            // Gus has no script, and an empty character name behaves the same: both fall back to
            // the mud's script.
            handler.Lookup("cj Lookup Mud", "Gus", out address, out port, out script);
            Assert.Equal("mud.ws", script);
            handler.Lookup("cj Lookup Mud", "", out address, out port, out script);
            Assert.Equal("mud.ws", script);
            // An unknown mud makes Lookup return false.
            Assert.False(handler.Lookup("cj No Such Mud", "Fay", out address, out port, out script));
        }
        finally
        {
            program.Run(() =>
            {
                Muds.RemoveMud("cj Lookup Mud");
                Muds.RemoveChar("cj Lookup Mud", "Fay");
                Muds.RemoveChar("cj Lookup Mud", "Gus");
            });
        }
    }

    [Fact]
    public void StoredCharacterLogsOnAndReconnectsWhenTheMudCloses()
    {
        const string session = "cj logon";
        // Start replaces {0} with the server's port. The MudServer is told which prompts to send,
        // and the mud entry is given the same prompts to answer.
        using (var mud = StandIn.Start("MudServer", "{0} --name-prompt \"Who goes? \" --password-prompt \"Secret word: \""))
        {
            program.Run(() =>
            {
                Muds.AddMud(NewMud("cj Logon Mud", mud.Port, "Who goes?", "Secret word:", true));
                Muds.AddChar(new CharInfo { mudName = "cj Logon Mud", name = "Hal", password = "pw1" });
                // What the Connect dialog's character Connect does for a new connection name.
                program.WorkBench.NewMainWindow(session, session);
                using (var dlg = new Dialog())
                    dlg.ConnectSessionToMud("cj Logon Mud", "Hal", session);
            });
            try
            {
                // The server tags its lines with a connection count: "[1]" is the first logon,
                // "[2]" the one after the reconnect.
                Assert.NotNull(mud.WaitFor("[1] name: Hal"));
                Assert.NotNull(mud.WaitFor("[1] password: pw1"));
                Assert.True(program.Run(() => Service<LogonService>(session).connected));

                // The MUD closes the connection; the layout is saved and the client logs on again.
                string layout = (string)typeof(WorkBench).GetField("currentWindowSetting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.WorkBench);
                File.SetLastWriteTimeUtc(layout, new DateTime(2000, 1, 1));
                // Sending "quit" makes the server close the connection from its side.
                program.Run(() => Service<Interpreter>(session).SendTextToMud("quit"));
                Assert.NotNull(mud.WaitFor("[1] closed"));
                Assert.NotNull(mud.WaitFor("[2] name: Hal"));
                Assert.NotNull(mud.WaitFor("[2] password: pw1"));
                Assert.True(File.GetLastWriteTimeUtc(layout).Year > 2000);
                Assert.Contains(session, File.ReadAllText(layout));
            }
            finally
            {
                CloseSession(session);
                program.Run(() => { Muds.RemoveMud("cj Logon Mud"); Muds.RemoveChar("cj Logon Mud", "Hal"); });
            }
        }
    }

    [Fact]
    public void SessionCommandConnectsANewSessionAndZapAfterAutooffStaysDisconnected()
    {
        const string session = "cj second";
        using (var mud = StandIn.Start("MudServer", "{0}"))
        {
            program.Run(() =>
            {
                Muds.AddMud(NewMud("cj Session Mud", mud.Port, "What is your name?", "Password:", true));
                Muds.AddChar(new CharInfo { mudName = "cj Session Mud", name = "Ida", password = "pw2" });
                // #session with a name, a mud and a character opens a new page and logs it on with
                // the stored password.
                Service<Interpreter>(program.Session).Interpret("#session {" + session + "} {cj Session Mud} {Ida}", true);
            });
            try
            {
                Assert.NotNull(mud.WaitFor("[1] name: Ida"));
                Assert.NotNull(mud.WaitFor("[1] password: pw2"));
                Assert.True(program.Run(() => program.WorkBench.IsMainWindow(session)));

                // #zap alone: the MUD says reconnect, so the session comes back.
                program.Run(() => Service<Interpreter>(session).Interpret("#zap", true));
                Assert.NotNull(mud.WaitFor("[1] closed"));
                Assert.NotNull(mud.WaitFor("[2] password: pw2"));

                // #autooff first: #zap then leaves it closed.
                program.Run(() =>
                {
                    Service<Interpreter>(session).Interpret("#autooff", true);
                    Service<Interpreter>(session).Interpret("#zap", true);
                });
                Assert.NotNull(mud.WaitFor("[2] closed"));
                // Waiting 3 seconds for a third connection returns null: after #autooff, the #zap
                // is not answered by a reconnect.
                Assert.Null(mud.WaitFor("[3] connected", 3));
            }
            finally
            {
                CloseSession(session);
                program.Run(() => { Muds.RemoveMud("cj Session Mud"); Muds.RemoveChar("cj Session Mud", "Ida"); });
            }
        }
    }

    [Fact]
    public void RefreshMergesTheListServersMuds()
    {
        // Root is two levels above this source file's directory; the list server answers with this
        // data file.
        string data = Path.Combine(StandIn.Root(), "stubs", "MudListServer", "ConnectionData.dat");
        using (var server = StandIn.Start("MudListServer", "{0} \"" + data + "\""))
        {
            // DefaultWebProxy is process-wide, so it is saved here and restored in finally. Left
            // set, it would send the program's later web requests to the server.
            IWebProxy oldProxy = WebRequest.DefaultWebProxy;
            // The same setting http_proxy=http://127.0.0.1:<port> gives the program.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port);
            Dialog dlg = null;
            try
            {
                program.Run(() =>
                {
                    // "Test MUD" is also in the server's data. Giving it another address and port
                    // here makes the refresh count it as updated, while "Second Test MUD" is
                    // counted as new.
                    var known = NewMud("Test MUD", 1, "", "", false);
                    known.address = "old.example";
                    Muds.AddMud(known);
                    dlg = new Dialog();
                });
                // bRefresh_Click is a private handler, called by reflection. It runs inside
                // RunAnswering because it ends with a message box of the counts.
                List<string> shown = RunAnswering(() =>
                    typeof(Dialog).GetMethod("bRefresh_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dlg, new object[] { null, EventArgs.Empty }));

                Assert.Equal(new[] { "1 new muds added\r\n1 existing muds updated." }, shown);
                MudInfo updated = Muds.FindMud("Test MUD");
                Assert.Equal(("127.0.0.1", 4000, "What is your name? "), (updated.address, updated.port, updated.namePrompt));
                Assert.Equal(4001, Muds.FindMud("Second Test MUD").port);
                // The logged request line has an absolute URL, which a client sends only to a
                // proxy.
                Assert.NotNull(server.WaitFor("GET http://www.mudlists.com/cgi-bin/wintin/generate_wintin.pl HTTP/1.1 -> 200 OK"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
                program.Run(() =>
                {
                    Muds.RemoveMud("Test MUD");
                    Muds.RemoveMud("Second Test MUD");
                    // Disposed on the UI thread, where the dialog was created.
                    if (dlg != null)
                        dlg.Dispose();
                });
            }
        }
    }

    [Fact]
    public void TerminalSettingsAreSavedAsDefaultSettingsAndLoadedIntoEveryPanel()
    {
        int shownHeight = 0;
        // Menu Session > Settings...: the dialog shows the terminal's font size; OK with a new one.
        Action<int> settings = height => RunAnswering(() => Service<ISession>().Settings(), f =>
        {
            if (f.Text != "Terminal Settings")
                return;
            NumericUpDown size = f.Controls.OfType<NumericUpDown>().First();
            shownHeight = (int)size.Value;
            size.Value = height;
            f.DialogResult = DialogResult.OK;
        });
        IPuttyStore store = Service<IPuttyStore>(program.Session);

        settings(17);
        // The size shown before the first change; the finally restores it.
        int before = shownHeight;
        try
        {
            // The size is stored under the "Default Settings" section of the main session's store.
            Assert.Equal(17, program.Run(() => store.ReadSettingI("Default Settings", "FontHeight", 0)));
            // A setting never stored reads as the default asked for.
            Assert.Equal(12, program.Run(() => store.ReadSettingI("Default Settings", "LineSpacing", 12)));
            // PuttyStoreList names the stored settings that are in use.
            Assert.Equal("Default Settings", Service<PropertyService>().GetProperty("PuttyStoreList", ""));
        }
        finally
        {
            settings(before);
        }
        // The restoring call showed 17, so the dialog was loaded from the value saved before.
        Assert.Equal(17, shownHeight);
    }
}

/// <summary>
/// A stand-in server of stubs/ (MudServer or MudListServer) run as a child process on a free
/// port of 127.0.0.1; its console lines are collected. It stops when its input closes.
/// </summary>
sealed class StandIn : IDisposable
{
    readonly Process process;
    /// <summary>
    /// Lines are added from the process's output thread and taken by WaitFor on the test thread.
    /// </summary>
    readonly BlockingCollection<string> lines = new BlockingCollection<string>();

    public int Port { get; private set; }

    StandIn(string name, string args)
    {
        // Port 0 lets the system pick a free port. The listener is stopped before the child starts
        // so the child can bind the same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string exe = Path.Combine(Root(), "stubs", name, "bin", "Debug", name + ".exe");
        // The stub is run under mono, with its port put into the argument template.
        process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Format(args, Port))
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        });
        // A null Data marks the end of the output stream, so it is not added.
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
        process.BeginOutputReadLine();
        // Waits up to 30 seconds for the server to report that it is listening, so tests do not
        // connect before it is ready.
        if (WaitFor("listening on", 30) == null)
            throw new Exception(name + " did not start");
    }

    public static StandIn Start(string name, string args)
    {
        return new StandIn(name, args);
    }

    /// <summary>
    /// CallerFilePath gives this source file's path at compile time. Going two directories up from
    /// tests/ScriptEngine.Tests reaches the folder that holds stubs.
    /// </summary>
    public static string Root([CallerFilePath] string here = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", ".."));
    }

    // The next line containing text (earlier lines are skipped), or null after the timeout.
    public string WaitFor(string text, int seconds = 15)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        string line;
        // The time left is recomputed on each pass and clamped at zero, so TryTake never gets a
        // negative timeout. Lines that are taken are used up: a later WaitFor sees only lines
        // printed after this match.
        while (lines.TryTake(out line, end - DateTime.Now > TimeSpan.Zero ? end - DateTime.Now : TimeSpan.Zero))
            if (line.Contains(text))
                return line;
        return null;
    }

    public void Dispose()
    {
        // Closing standard input tells the stub to stop. If it has not exited after 5 seconds, it
        // is killed.
        process.StandardInput.Close();
        if (!process.WaitForExit(5000))
            process.Kill();
        process.Dispose();
    }
}
