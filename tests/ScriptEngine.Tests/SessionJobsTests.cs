/*
 * Drives the program's session handling end to end through the shared ProgramFixture, touching
 * every UI object inside program.Run so it runs on the program's own thread. OpenSession registers
 * a fake MUD in MudList, types `#session` in the shared page and waits until the new panel reports
 * it is connected. CloseSession disconnects, waits, then runs the workbench's own close-request
 * handler and reselects the shared page, so the next test starts from it. Tab menus and close
 * requests are driven by invoking WorkBench's non-public handlers through reflection, and key
 * presses come from the external xdotool process into the focused input line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConnectionHandler;
using Crownwood.Magic.Controls;
using Crownwood.Magic.Menus;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;
using TabControl = Crownwood.Magic.Controls.TabControl;
using TabPage = Crownwood.Magic.Controls.TabPage;

// The session jobs in the running program: connect a main page and see the MUD's text, type in
// the input line (real key presses through xdotool), disconnect and reconnect, several sessions.
// Each test opens its own sessions with `#session` on its own fake MUDs and closes them again.
[Collection("Program")]
public class SessionJobsTests
{
    /// <summary>
    /// The shared running program; tests in the same xUnit collection never run in parallel, so
    /// they can take turns with its one window.
    /// </summary>
    readonly ProgramFixture program;

    public SessionJobsTests(ProgramFixture program)
    {
        this.program = program;
    }

    void Interpret(string session, string line)
    {
        // Uses the named session's own Interpreter, so the command applies to that session
        // whichever page is current.
        program.Run(() => program.Service<Interpreter>(session).Interpret(line, true));
    }

    // Adds the MUD (and a character with auto-logon when given) and opens a main page for it
    // with `#session`, typed in the shared page; returns once the page is connected.
    void OpenSession(string session, LoopbackMud mud, string player = "", string scriptFile = "")
    {
        program.Run(() =>
        {
            var mudList = (MudList)ServiceManager.Services.GetService(typeof(MudList));
            // The MUD name is derived from the session, e.g. "SJDisc" gives "SJDiscMud", which the
            // `#session` line below names; auto-logon is on only when a player is given, and the
            // prompts match the "Name:" the tests send.
            mudList.AddMud(new MudInfo { name = session + "Mud", address = "127.0.0.1", port = mud.Port,
                autoLogon = player != "", namePrompt = "Name:", passwordPrompt = "Password:", scriptFile = scriptFile });
            if (player != "")
                mudList.AddChar(new CharInfo { mudName = session + "Mud", name = player, password = "pw" });
            // For example "#session {SJDisc} {SJDiscMud} {Tester}"; with no player the last braces
            // stay empty.
            program.Service<Interpreter>(program.Session).Interpret("#session {" + session + "} {" + session + "Mud} {" + player + "}", true);
        });
        // Accept is called after Run has returned, so the program's thread is free to make the
        // connection while the test waits for it.
        mud.Accept();
        WaitFor(() => Panel(session).Connected);
    }

    // Disconnects and closes the session's page as its tab menu's Close does.
    void CloseSession(string session)
    {
        program.Run(() =>
        {
            // Only a connected page is disconnected, so a test that already zapped or disconnected
            // can still be cleaned up here.
            if (Panel(session).Connected)
                ((ISession)program.WorkBench).Disconnect(session);
        });
        WaitFor(() => !Panel(session).Connected);
        // A still-connected page has its close refused, which is why the wait above comes first.
        Assert.True(Close(session));
        program.Run(() => Select(program.Session));
    }

    void WaitFor(Func<bool> condition)
    {
        // Up to 200 checks 25 ms apart, about five seconds in all.
        for (int i = 0; i < 200 && !program.Run(condition); i++)
            Thread.Sleep(25);
        // A last check asserts, so a timeout fails the test instead of returning quietly.
        Assert.True(program.Run(condition));
    }

    TabPage Page(string title)
    {
        return program.Find<TabPage>(program.WorkBench, p => p.Title == title);
    }

    ManagedPuttyPanel Panel(string title)
    {
        // The session's page holds its terminal panel; the cast throws for any other kind of page.
        return (ManagedPuttyPanel)Page(title).Control;
    }

    // A left click on the page's tab.
    void Select(string title)
    {
        // A page's parent's parent is its TabControl.
        TabPage page = Page(title);
        ((TabControl)page.Parent.Parent).SelectedTab = page;
    }

    // The program's handlers for the tab menu: the command it adds, then Close.
    void ClickTabMenu(string title, string command)
    {
        var menu = new PopupMenu();
        // The sender is null; the handler fills the given menu with the commands it offers for
        // this page.
        Handler("tabbedGroups_PageContextMenu").Invoke(program.WorkBench, new object[] { null, new TGContextMenuEventArgs(Page(title), menu) });
        // Single throws when the command is missing or appears twice.
        MenuCommand mc = menu.MenuCommands.Cast<MenuCommand>().Single(m => m.Text == command);
        // OnClick is non-public, so it is invoked by reflection to raise the click as the menu
        // would.
        typeof(MenuCommand).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mc, new object[] { EventArgs.Empty });
    }

    /// <summary>
    /// Returns whether the page really closed.
    /// </summary>
    bool Close(string title)
    {
        return program.Run(() =>
        {
            TabPage page = Page(title);
            TabbedGroups groups = program.Find<TabbedGroups>(program.WorkBench, t => true);
            TabGroupLeaf leaf = groups.FirstLeaf();
            // Walks the leaves from the first until it finds the one whose group control holds the
            // page; the page must be in some leaf.
            while (leaf.GroupControl != page.Parent.Parent)
                leaf = groups.NextLeaf(leaf);
            var e = new TGCloseRequestEventArgs(leaf, (TabControl)page.Parent.Parent, page);
            // The handler may set Cancel, as it does for a connected page.
            Handler("OnPageCloseRequest").Invoke(program.WorkBench, new object[] { null, e });
            if (!e.Cancel)
                leaf.TabPages.Remove(page);
            return !e.Cancel;
        });
    }

    static MethodInfo Handler(string name)
    {
        return typeof(WorkBench).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    string Screen(string title)
    {
        return program.Run(() =>
        {
            ManagedPuttyControl pc = Panel(title).puttyControl;
            var lines = new System.Collections.Generic.List<string>();
            for (int n = 1; pc.GetScreenLine(n) != null; n++)
                lines.Insert(0, pc.GetScreenLine(n));
            return string.Join("\n", lines);
        });
    }

    // Real key presses into the main window's input line.
    void Keys(params string[] args)
    {
        // xdotool types into whatever has focus, so the window is activated and the input line
        // focused first.
        program.Run(() => { program.WorkBench.Activate(); program.WorkBench.SetFocusToInput(); });
        foreach (string a in args)
        {
            // Each argument is one xdotool command, such as "key Return"; the short pause lets the
            // program take each key before the next.
            var p = Process.Start(new ProcessStartInfo("xdotool", a) { UseShellExecute = false });
            p.WaitForExit();
            Thread.Sleep(100);
        }
        // Lets the program handle the queued keys before the test checks what they did.
        program.Pump();
    }

    [Fact]
    public void ConnectedPageShowsMudTextThroughReceivedText()
    {
        using (var mud = new LoopbackMud())
        {
            try
            {
                OpenSession("SJText", mud);
                Assert.Equal("#CONNECTED.", program.Run(() => Panel("SJText").puttyControl.GetScreenLine(2)));
                // A Wintin wrapper made on the program's thread, used here only to hear
                // Disconnected.
                var events = program.Run(() => new ScriptEngine.Wintin("SJText", "test"));
                bool wintinSawDisconnect = false;
                events.Disconnected += s => wintinSawDisconnect = true;
                Interpret("SJText", "#substitute {orc} {goblin}");
                Interpret("SJText", "#action {^You see %1.} {kill %1}");

                // The action matches the clear text without the colour codes, so %1 is "an orc"
                // and the MUD gets "kill an orc", while the screen shows the substituted "an
                // goblin".
                mud.Send("\x1b[1;36mYou see an orc.\x1b[0m\r\n");

                Assert.Equal("kill an orc", program.MudReceives("kill an orc", mud));
                Assert.Contains("You see an goblin.", Screen("SJText"));
                Assert.True(program.Run(() => program.Service<LogonService>("SJText").connected));
                // Closing the fake MUD drops the connection from the MUD's side; both the wrapper
                // and LogonService must notice.
                mud.Dispose();
                WaitFor(() => wintinSawDisconnect && !program.Service<LogonService>("SJText").connected);
                Assert.Contains("#SESSION CLOSED.", Screen("SJText"));
                program.Run(() => events.Dispose());
            }
            finally
            {
                // Runs even when an assert fails, so no page is left over for later tests.
                CloseSession("SJText");
            }
        }
    }

    // Also the start check of the program: the main window is open and a typed #alias reaches
    // the session's AliasList.
    [Fact]
    public void TypedLinesHistoryAndSoftKeysReachTheMud()
    {
        program.Run(() => Select(program.Session));
        Assert.True(program.Run(() => program.WorkBench.Visible));
        try
        {
            // The first Return sends "say typed", the bare Return an empty line, Up then Return
            // resends the line from history, and F9 fires the alias typed just before it.
            Keys("type --delay 20 \"say typed\"", "key Return", "key Return", "key Up", "key Return",
                "type --delay 20 \"#alias {VK_F9} {say soft}\"", "key Return", "key F9");

            Assert.Equal("say typed", program.MudReceives("say typed"));
            Assert.Equal("", program.Mud.NextLine());
            Assert.Equal("say typed", program.Mud.NextLine());
            Assert.NotNull(program.Run(() => program.Service<AliasList>(program.Session).Search("VK_F9")));
            Assert.Equal("say soft", program.Mud.NextLine());
        }
        finally
        {
            // The alias goes on the shared session, so it is removed to leave that session as it
            // was.
            Interpret(program.Session, "#unalias {VK_F9}");
        }
    }

    [Fact]
    public void DisconnectFromMenuTabAndZapThenReconnectAsTheSameCharacter()
    {
        using (var mud = new LoopbackMud())
        {
            try
            {
                // With a player given, the program answers the MUD's "Name:" prompt with that
                // name.
                OpenSession("SJDisc", mud, "Tester");
                mud.Send("Name:");
                Assert.Equal("Tester", mud.NextLine());

                program.Run(() =>
                {
                    Select("SJDisc");
                    // The main menu's Session > Disconnect acts on the page selected just before.
                    var session = program.Find<MenuStrip>(program.WorkBench, m => true).Items.Cast<ToolStripMenuItem>().Single(i => i.Text == "&Session");
                    session.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "&Disconnect").PerformClick();
                });
                WaitFor(() => !Panel("SJDisc").Connected);

                program.Run(() => ClickTabMenu("SJDisc", "Connect"));
                mud.Accept();
                WaitFor(() => Panel("SJDisc").Connected);
                mud.Send("Name:");
                // The reconnected page logs on again as the same character.
                Assert.Equal("Tester", mud.NextLine());

                program.Run(() => ClickTabMenu("SJDisc", "Disconnect"));
                WaitFor(() => !Panel("SJDisc").Connected);
                program.Run(() => ClickTabMenu("SJDisc", "Connect"));
                mud.Accept();
                WaitFor(() => Panel("SJDisc").Connected);

                // `#zap` drops the connection from the interpreter.
                Interpret("SJDisc", "#zap");
                WaitFor(() => !Panel("SJDisc").Connected);
            }
            finally
            {
                CloseSession("SJDisc");
            }
        }
    }

    [Fact]
    public void TypingGoesToTheFocusedSessionAndAClosedPageSavesItsScript()
    {
        // SJB's script file; closing its page writes the session's aliases into it.
        string file = Path.Combine(program.ConfigDirectory, "sjb.ws");
        File.WriteAllText(file, "#nop sjb\r\n");
        TabbedGroups groups = program.Run(() => program.Find<TabbedGroups>(program.WorkBench, t => true));
        TabGroupLeaf laterLeaf = null;
        using (var mudA = new LoopbackMud())
        using (var mudB = new LoopbackMud())
        {
            try
            {
                OpenSession("SJA", mudA);
                OpenSession("SJB", mudB, scriptFile: file);

                program.Run(() => Select("SJA"));
                Assert.Equal("SJA", program.Run(() => program.WorkBench.CurrentInstance()));
                Keys("type --delay 20 \"say to A\"", "key Return");
                program.Run(() => Select("SJB"));
                Keys("type --delay 20 \"#alias {sjbalias} {say B}\"", "key Return", "type --delay 20 \"say to B\"", "key Return");

                Assert.Equal("say to A", mudA.NextLine());
                Assert.Equal("say to B", mudB.NextLine());
                // Each session keeps its own AliasList, so the alias typed while SJB was selected
                // is not in SJA's.
                Assert.Null(program.Run(() => program.Service<AliasList>("SJA").Search("sjbalias")));

                // SJB is still connected, so its close is refused.
                Assert.False(Close("SJB"));
                Interpret("SJB", "#zap");
                WaitFor(() => !Panel("SJB").Connected);
                // SJB's page, the current one, in a leaf after the one holding the other main pages:
                // its close makes the first other main page current.
                program.Run(() =>
                {
                    TabPage page = Page("SJB");
                    groups.FirstLeaf().TabPages.Remove(page);
                    laterLeaf = groups.RootSequence.AddNewLeaf();
                    laterLeaf.TabPages.Add(page);
                    Select("SJB");
                });
                Assert.Equal("SJB", program.Run(() => program.WorkBench.CurrentInstance()));
                Assert.True(Close("SJB"));
                // Closing the current page in the later leaf makes the shared page current.
                Assert.Equal(program.Session, program.Run(() => program.WorkBench.CurrentInstance()));

                Assert.Null(program.Run(() => Page("SJB")));
                Assert.DoesNotContain("SJB", ServiceManager.Services.GetSessions());
                // The saved alias line has two spaces after "#alias".
                Assert.Contains("#alias  {sjbalias} {say B}", File.ReadAllText(file));
            }
            finally
            {
                // When the test passed, SJB's page is already gone.
                if (program.Run(() => Page("SJB")) != null)
                    CloseSession("SJB");
                CloseSession("SJA");
                if (laterLeaf != null)
                    program.Run(() =>
                    {
                        ((System.Collections.ArrayList)typeof(TabGroupSequence).GetProperty("Children", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(groups.RootSequence)).Remove(laterLeaf);
                        typeof(TabbedGroups).GetMethod("LayoutLeaves", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(groups, null);
                    });
            }
        }
    }
}
