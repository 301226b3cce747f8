/*
 * Tests for the script interpreter, run against the one program shared by the "Program"
 * collection. Each Capture call subscribes to the interpreter's display and MUD events on the UI
 * thread, runs the action, and unsubscribes in a finally block, so no handler leaks into later
 * tests. Tests check both these captured events and, through MudReceives, what the fake MUD
 * actually got over its socket. State such as aliases and variables persists in the shared session
 * between tests. Only the script-file test creates its own session, which it removes at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ConnectionHandler;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;

[Collection("Program")]
public class InterpreterTests
{
    /// <summary>
    /// The same fixture instance is shared by every test class in the collection.
    /// </summary>
    readonly ProgramFixture program;

    public InterpreterTests(ProgramFixture program)
    {
        this.program = program;
    }

    Interpreter Inter
    {
        // The service is looked up again on each access, for the main page's session.
        get { return program.Service<Interpreter>(program.Session); }
    }

    // Runs the action on the UI thread; returns the text the interpreter displayed and the
    // commands it sent to the MUD meanwhile.
    (List<string> shown, List<string> sent) Capture(Action<Interpreter> action, string session = null)
    {
        // These lists are filled on the UI thread but read only after program.Run returns, and Run
        // waits for the action to finish.
        var shown = new List<string>();
        var sent = new List<string>();
        InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
        InterpreterEventHandler onSend = (s, e) => sent.Add(e.Text);
        program.Run(() =>
        {
            // A null session means the fixture's main session.
            Interpreter inter = program.Service<Interpreter>(session ?? program.Session);
            inter.TextToDisplay += onShow;
            inter.TextToMud += onSend;
            try { action(inter); }
            finally
            {
                inter.TextToDisplay -= onShow;
                inter.TextToMud -= onSend;
            }
        });
        return (shown, sent);
    }

    /// <summary>
    /// The cases cover these rules: braces are stripped but nested braces are kept, and the rest
    /// keeps its leading space. Without braces, toEnd takes the whole rest. Leading spaces are
    /// skipped. A backslash-escaped brace does not close. An unclosed brace takes everything. Blank
    /// input gives an empty argument.
    /// </summary>
    [Theory]
    [InlineData("{a b} rest", false, "a b", " rest")]
    [InlineData("{a b} rest", true, "a b", " rest")]
    [InlineData("a b rest", false, "a", " b rest")]
    [InlineData("a b rest", true, "a b rest", "")]
    [InlineData("  {x {y} z} w", false, "x {y} z", " w")]
    [InlineData(@"{say \} {hi}} x", false, @"say \} {hi}", " x")]
    [InlineData("{open {x} y", false, "open {x} y", "")]
    [InlineData("   ", true, "", "")]
    public void GetArgInBracesTakesOneArgument(string args, bool toEnd, string expected, string rest)
    {
        Assert.Equal(expected, Inter.GetArgInBraces(ref args, toEnd));
        Assert.Equal(rest, args);
    }

    [Fact]
    public void TypedLineReachesTheMud()
    {
        var r = Capture(i => i.Interpret("look", true));

        Assert.Equal(new[] { "look" }, r.sent);
        // The captured event alone does not show the line left the program, so this also waits for
        // it at the fake MUD.
        Assert.Equal("look", program.MudReceives("look"));
    }

    [Fact]
    public void EmptyLineAndSpeedwalkAreSent()
    {
        var r = Capture(i => { i.Interpret("", true); i.Interpret("2ne", true); });

        // An empty line is still sent as an empty command, and "2ne" expands to two norths and an
        // east.
        Assert.Equal(new[] { "", "n", "n", "e" }, r.sent);
    }

    [Fact]
    public void DelayedCommandReachesTheTerminalOnTheUiThread()
    {
        int uiThread = program.Run(() => Thread.CurrentThread.ManagedThreadId);
        var threads = new List<int>();
        // Only the delayed command is recorded, so other traffic on the shared session cannot add
        // thread ids.
        InterpreterEventHandler onSend = (s, e) => { if (e.Text == "later") threads.Add(Thread.CurrentThread.ManagedThreadId); };
        program.Run(() => Inter.TextToMud += onSend);
        try
        {
            program.Run(() => Inter.SendTextToMud("later", 50));
            // MudReceives waits up to 5 seconds for each line, which covers the delay given to
            // SendTextToMud.
            Assert.Equal("later", program.MudReceives("later"));
        }
        finally
        {
            program.Run(() => Inter.TextToMud -= onSend);
        }
        // Exactly one entry, equal to the UI thread id, shows the delayed send was raised once and
        // from the UI thread.
        Assert.Equal(new[] { uiThread }, threads);
    }

    [Fact]
    public void SeparatorsSplitOnlyOutsideBraces()
    {
        var r = Capture(i =>
        {
            // ';' and CRLF split commands, but not inside braces, so the alias body stays whole.
            // "\\;" is a backslash-escaped semicolon that stays in the text.
            i.Interpret("say one;#alias {kl} {kill;loot};say two\\;three\r\nsmile", true);
            i.Interpret("kl", true);
        });

        Assert.Equal(new[] { "say one", "say two;three", "smile", "kill", "loot" }, r.sent);
    }

    [Fact]
    public void VerbIsFoundByExactNameOrUniquePrefix()
    {
        var r = Capture(i =>
        {
            // #VAR matches by exact name in upper case, #path by a unique prefix, and #re is
            // ambiguous, so its candidates are listed.
            i.Interpret("#VAR {tvar} {5}", true);
            i.Interpret("#path", true);
            i.Interpret("#re", true);
            i.Interpret("#frobnicate", true);
        });

        Assert.Equal("5", program.Service<VarList>(program.Session).Search("tvar").Payload);
        Assert.Contains(r.shown, s => s.StartsWith("Current path:"));
        Assert.Contains(r.shown, s => s.StartsWith("#Ambiguous command: #re (remkey, remove, replace"));
        Assert.Contains("#Unknown command: #frobnicate\r\n", r.shown);
        Assert.Empty(r.sent);
    }

    [Fact]
    public void AliasExpandsArgumentsAndVariables()
    {
        var r = Capture(i =>
        {
            i.Interpret("#variable {weapon} {sword}", true);
            i.Interpret("#alias {hit} {wield $weapon;kill %1}", true);
            i.Interpret("hit orc", true);
            // Neither "$5" nor "$nosuch" names a variable, so both stay literal.
            i.Interpret("say costs $5 and $nosuch", true);
            i.Interpret("#alias {gv} {say %1 then %r}", true);
            i.Interpret("gv a{b c} d e", true);
        });

        // Defining commands send nothing. The last entry fixes how %1 and %r split an argument
        // with braces inside a word.
        Assert.Equal(new[] { "wield sword", "kill orc", "say costs $5 and $nosuch", "say {b c then d e" }, r.sent);
    }

    [Fact]
    public void SelfReferringAliasStopsWithAnError()
    {
        var r = Capture(i =>
        {
            i.Interpret("#alias {again} {again}", true);
            i.Interpret("again", true);
            // The alias is removed quietly so later tests in the shared session cannot trigger it.
            i.Interpret("#unalias {again}", false);
        });

        Assert.Empty(r.sent);
        Assert.Contains(r.shown, s => s.StartsWith("#Too many nested aliases"));
    }

    [Fact]
    public void OptionalDisplayIsQuietForCommandsNotTyped()
    {
        // With display off, the confirmation is suppressed but the alias is still created.
        var quiet = Capture(i => i.Interpret("#alias {q1} {quaff}", false));
        var typed = Capture(i => i.Interpret("#alias {q2} {quaff}", true));

        Assert.Empty(quiet.shown);
        Assert.Equal(new[] { "#Ok. {q2} now aliases {quaff}.\r\n" }, typed.shown);
        Assert.NotNull(program.Service<AliasList>(program.Session).Search("q1"));
    }

    [Fact]
    public void DefgroupSetsTheGroupOfNewItems()
    {
        Capture(i =>
        {
            i.Interpret("#defgroup fighting", false);
            i.Interpret("#alias {bb} {bash}", false);
            // #defgroup without a name resets the group to empty for items that follow.
            i.Interpret("#defgroup", false);
            i.Interpret("#alias {cc} {cast}", false);
        });

        Assert.Equal("fighting", program.Service<AliasList>(program.Session).Search("bb").Group);
        Assert.Equal("", program.Service<AliasList>(program.Session).Search("cc").Group);
    }

    [Fact]
    public void ScriptFileIsLoadedQuietlyAndSavedBack()
    {
        // A separate session keeps the loaded script from changing the shared session.
        const string session = "ScriptFileTest";
        string file = Path.Combine(program.ConfigDirectory, "test.ws");
        // The script mixes a #nop line, an alias with a group, a blank line, a variable and a path
        // direction; the assertions below check that it round-trips.
        File.WriteAllText(file,
            "#nop " + file + "\r\n" +
            "#alias  {k} {kill %1} {T|WT}\r\n" +
            "\r\n" +
            "#variable {hp} {100}\r\n" +
            "#pathdir {ne} {northeast} {sw}\r\n");
        program.Run(() =>
        {
            ServiceManager.Services.CreateSession(session);
            var mudList = (MudList)ServiceManager.Services.GetService(typeof(MudList));
            mudList.AddMud(new MudInfo { name = "ScriptMud", scriptFile = file });
        });
        try
        {
            var load = Capture(i => i.LoadInitialScript("ScriptMud", null), session);
            var use = Capture(i => { i.Interpret("k orc", true); i.Interpret("#alias {h} {heal}", false); i.SaveScripts(); }, session);

            // Loading at start shows nothing, even though the script defines items.
            Assert.Empty(load.shown);
            Assert.Equal("Wintin.Net - test.ws", program.Run(() => program.WorkBench.Text));
            Assert.Equal(new[] { "kill orc" }, use.sent);
            string saved = File.ReadAllText(file);
            // The saved file lists h before k even though k was loaded first, and both carry
            // {T|WT}.
            Assert.Contains("#alias  {h} {heal} {T|WT}\r\n#alias  {k} {kill %1} {T|WT}\r\n", saved);
            Assert.Contains("#variable {hp} {100}\r\n", saved);
            Assert.Contains("#pathdir {ne} {northeast} {sw}\r\n#swdelay {0}\r\n", saved);
            Assert.Contains("#debug off\r\n#log\r\n", saved);
        }
        finally
        {
            // The session is removed even when an assertion fails, so other tests see only the
            // shared session.
            program.Run(() => ServiceManager.Services.RemoveSession(session));
        }
    }
}
