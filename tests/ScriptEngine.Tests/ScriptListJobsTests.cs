/*
 * Checks the interpreter's script lists through the shared running program. Most tests type
 * commands with program.Type, feed MUD text with program.MudSends, and read what the client sent
 * with program.MudLinesUntil. A test starts with MudLinesUntil on a fresh mark, which clears
 * earlier output, and ends with another mark so it collects only its own lines. Item names end in
 * 15 so they do not clash with other tests, and each test removes what it adds. Two tests make
 * their own sessions with CreateSession and remove them in finally. Dialog tests post a callback
 * before opening a modal form so the callback runs inside that form's loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ConnectionHandler;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;

// The script lists' jobs (aliases, actions, highlights, substitutions, variables, captures, the
// tick counter, the session script and the Script Explorer) in the running program: commands are
// typed into the interpreter as the input line hands them over, MUD text comes in through the
// fake MUD and the main page's terminal.
[Collection("Program")]
public class ScriptListJobsTests
{
    readonly ProgramFixture program;

    public ScriptListJobsTests(ProgramFixture program)
    {
        this.program = program;
    }

    /// <summary>
    /// Reads the main session's VarList on the UI thread; returns null when the variable does not
    /// exist.
    /// </summary>
    string Var(string name)
    {
        return program.Run(() => { var v = program.Service<VarList>().Search(name); return v == null ? null : v.Payload; });
    }

    [Fact]
    public void AliasInAGroupReachesTheMudUntilDisabledOrRemoved()
    {
        program.MudLinesUntil("mark alias15 0");
        // %1 and %2 take the first two words and %0 the whole argument, so "tell15 bob hi there"
        // becomes "tell bob hi" and "say bob hi there".
        program.Type("#alias {tell15} {tell %1 %2;say %0} {G|grp15}", "tell15 bob hi there");
        Assert.Equal(new[] { "tell bob hi", "say bob hi there" }, program.MudLinesUntil("mark alias15 1"));
        // An option of just its letter is passed over.
        var added = program.Type("#alias {bow15} {bow} {G}", "#alias {nod15} {nod} {T}", "bow15", "nod15", "#unalias {bow15}", "#unalias {nod15}");
        Assert.DoesNotContain(added, s => s.StartsWith("#Error"));
        Assert.Equal(new[] { "bow", "nod" }, program.MudLinesUntil("mark alias15 1b"));

        // With its group disabled the alias is not expanded, so "tell15 bob hi" reaches the MUD as
        // typed, just as "tell15 ann x" does after #unalias.
        program.Run(() => program.Service<GroupManager>().EnableGroup("grp15", false));
        program.Type("tell15 bob hi");
        program.Run(() => program.Service<GroupManager>().EnableGroup("grp15", true));
        var shown = program.Type("#unalias {tell15}", "tell15 ann x");

        Assert.Equal(new[] { "tell15 bob hi", "tell15 ann x" }, program.MudLinesUntil("mark alias15 2"));
        Assert.Contains("#Ok. {tell15} is no longer an alias.\r\n", shown);
    }

    [Fact]
    public void CSharpAliasRunsItsScript()
    {
        program.MudLinesUntil("mark csalias15 0");
        // The T|CS option compiles the body as a C# class. Init runs with Args.Vars[0] set to the
        // first argument, so "cs15 apple" sends "cs got apple".
        program.Type("#alias {cs15} {public class Script : ScriptEngine.WintinScript { public override void Init() { wintin.SendToMud(\"cs got \" + wintin.Args.Vars[0]); } }} {T|CS}",
            "cs15 apple");
        program.Type("#unalias {cs15}");

        Assert.Equal(new[] { "cs got apple" }, program.MudLinesUntil("mark csalias15 1"));
    }

    [Fact]
    public void ActionsFireOnMudLinesOnceOrUntilIgnored()
    {
        program.MudLinesUntil("mark action15 0");
        // The {O} option makes an action fire once: each of the bat and owl lines comes twice, yet
        // "duck" and "wave" are each sent only once.
        program.Type("#action {^The rat15 %1 you} {say rat %1}", "#action {^A bat15 flies} {duck} {O}",
            "#action {^An owl15 hoots} {public class Script : ScriptEngine.IScript { public void Main(ScriptEngine.Wintin w) { w.SendToMud(\"wave\"); } }} {T|CS} {O}");
        program.MudSends("The rat15 bites you.\r\nA bat15 flies by.\r\nA bat15 flies by.\r\nAn owl15 hoots.\r\nAn owl15 hoots.\r\n", "hoots");
        // %1 in the rat pattern captures "bites", giving "say rat bites".
        Assert.Equal(new[] { "say rat bites", "duck", "wave" }, program.MudLinesUntil("mark action15 1"));

        // With #ignore on, the kicks line fires nothing. After #unaction, the bites line fires
        // nothing either, so this stretch sends no lines.
        program.Type("#ignore on");
        program.MudSends("The rat15 kicks you.\r\n", "kicks");
        program.Type("#ignore off", "#unaction {^The rat15 %1 you}");
        program.MudSends("The rat15 bites you.\r\n", "bites");
        Assert.Empty(program.MudLinesUntil("mark action15 2"));
    }

    [Fact]
    public void PresubMatchesActionsAfterSubstitution()
    {
        program.MudLinesUntil("mark presub15 0");
        program.Type("#substitute {goblin15} {orc15}", "#action {^An orc15 arrives} {kill orc}");
        // Without presub, actions see the raw line, so the first goblin line fires nothing. After
        // #presub on, the line is matched after substitution and sends one "kill orc".
        program.MudSends("An goblin15 arrives.\r\n", "arrives");
        program.Type("#presub on");
        program.MudSends("An goblin15 arrives.\r\n", "arrives");
        program.Type("#presub off", "#unaction {^An orc15 arrives}", "#unsubstitute {goblin15}");

        Assert.Equal(new[] { "kill orc" }, program.MudLinesUntil("mark presub15 1"));
    }

    [Fact]
    public void HighlightTakesXtermColoursAndStyles()
    {
        // The second highlight names an unknown colour; the Search below shows nothing was added
        // for it.
        program.Type("#highlight {xterm196, b xterm021, underline} {ruby15}", "#highlight {nosuch, red, blue, green} {x15}");

        var shown = program.MudSends("A ruby15 glows.\r\n", "glows");

        // The 256-colour foreground, the background and the underline sequences are all put in
        // front of the word.
        Assert.Contains(shown, s => s.StartsWith("A \x1B[38;5;196m\x1B[48;5;21m\x1B[4mruby15\x1B["));
        Assert.Null(program.Run(() => program.Service<HighList>().Search("x15")));
        program.Type("#unhighlight {ruby15}");

        // A misspelt colour lists the valid ones and adds nothing.
        Assert.Contains(program.Type("#highlight {rde} {y15}"), s => s.StartsWith("Invalid Highlighting color"));
        Assert.Null(program.Run(() => program.Service<HighList>().Search("y15")));
        // After colour 0 the line's own colour comes back.
        program.Type("#highlight {xterm000} {onyx15}");
        // The line arrives in green; after the highlighted word the line's own green code comes
        // back, followed by a reset of the style attributes.
        shown = program.MudSends("\x1B[0m\x1B[32mAn onyx15 gleams.\r\n", "gleams");
        Assert.Contains(shown, s => s.StartsWith("\x1B[0m\x1B[32mAn \x1B[38;5;0monyx15\x1B[32m\x1B[25;22;24;27m gleams."));
        program.Type("#unhighlight {onyx15}");

        // In the dialog's xterm chooser only a foreground is picked.
        program.Type("#highlight {red} {opal15}");
        // PropertyDialog is modal and blocks, so the answer is posted first. Inside the dialog's
        // loop, the callback posts the chooser's answer before clicking the button that opens the
        // chooser modally, then presses OK.
        program.Run(() =>
        {
            program.WorkBench.BeginInvoke((Action)(() =>
            {
                var dialog = Application.OpenForms.OfType<HighItemDialog>().Single();
                program.WorkBench.BeginInvoke((Action)(() =>
                {
                    var chooser = Application.OpenForms.OfType<XtermColourChooser>().Single();
                    chooser.foreground = 196;
                    chooser.DialogResult = DialogResult.OK;
                }));
                program.Find<Button>(dialog, b => b.Text == "Xterm colours...").PerformClick();
                program.Find<Button>(dialog, b => b.Text == "OK").PerformClick();
            }));
            program.Service<HighList>().PropertyDialog(program.Service<HighList>().Search("opal15"));
        });
        // Only a foreground was picked, so the stored payload is a single xterm colour name.
        Assert.Equal("xterm196", program.Run(() => program.Service<HighList>().Search("opal15").Payload));
        program.Type("#unhighlight {opal15}");
    }

    [Fact]
    public void SubstitutionsToggleAndAntisubstitutionsKeepLines()
    {
        program.Type("#substitute {door15} {gate15}", "#antisub {secret15}");
        // The antisub keeps the secret15 line unchanged, while the wooden line has door15
        // replaced.
        var shown = program.MudSends("A secret15 door15.\r\nA wooden door15.\r\n", "wooden");
        // The colour codes after a substituted word stay.
        var coloured = program.MudSends("\x1B[33mA painted door15\x1B[0m\r\n", "painted");
        // The first #togglesubs turns substitutions off for the iron line; the second turns them
        // back on.
        program.Type("#togglesubs");
        var toggled = program.MudSends("An iron door15.\r\n", "iron");
        program.Type("#togglesubs", "#unantisubstitute {secret15}", "#unsubstitute {door15}");

        Assert.Contains(shown, s => s.StartsWith("A secret15 door15."));
        Assert.Contains(shown, s => s.StartsWith("A wooden gate15."));
        Assert.Contains(toggled, s => s.StartsWith("An iron door15."));
        Assert.Contains(coloured, s => s.StartsWith("\x1B[33mA painted gate15\x1B[0m"));
    }

    [Fact]
    public void ListCommandsChangeVariables()
    {
        program.MudLinesUntil("mark vars15 0");
        // l15 becomes apple,pear,plum, then apple,plum after #remove, so #loop sends "say apple"
        // and "say plum". #select finds plum after apple, and #replace makes plum fig. f%1 matched
        // against fig gives "got ig". ABC with B replaced becomes AxC, and #format C makes 1234567
        // into 1,234,567.
        program.Type("#push {l15} {apple}", "#push {l15} {pear}", "#push {l15} {plum}", "#remove {l15} {pear}",
            "#loop {$l15} {say %0}", "#select {l15,next,apple} {say next %0}",
            "#replace {l15,match,plum} {fig}", "#match {m15} {l15} {f%1} {got %1}",
            "#toupper {u15} {abc}", "#replacestring {u15} {B} {x}", "#var {low15} {ABC}", "#tolower {low15} {DEF}",
            "#var {n15} {1234567}", "#format {n15} {C}", "#var {k15[hp]} {10}", "#var {k15[sp]} {5}", "#remkey {k15} {hp}",
            "#var {o15} {a}", "#var {o15[k]} {v}", "#var {o15[k]} {w}", "say $u15 $n15 $o15[k]");

        Assert.Equal(new[] { "say apple", "say plum", "say next plum", "say AxC 1,234,567 w" }, program.MudLinesUntil("mark vars15 1"));
        // o15 keeps its plain value "a" beside key k, whose value is the last one set, w.
        Assert.Equal("a,,k,w", Var("o15"));
        Assert.Equal("got ig", Var("m15"));
        // #tolower overwrites low15 with its second argument, DEF, in lower case.
        Assert.Equal("def", Var("low15"));
        Assert.DoesNotContain("hp", Var("k15"));
        program.Type("#unvariable {l15}", "#unvariable {m15}", "#unvariable {u15}", "#unvariable {low15}", "#unvariable {n15}", "#unvariable {k15}", "#unvariable {o15}");
    }

    [Fact]
    public void VariableCommandsReportBadInput()
    {
        // Each bad command gives exactly one line, in the order typed.
        var shown = program.Type("#match", "#loop {$nosuch15} {say %1}", "#format {nosuch15} {C}", "#variable {1bad} {x}");

        Assert.Equal(new[] {
            "#Syntax: #match <outvar> <invar> <match> <format>\r\n",
            "#Nonexistent listname 'nosuch15' in #loop\r\n",
            "#Bad variable name 'nosuch15' in #format\r\n",
            "#'1bad' is not a valid variable name.\r\n" }, shown);
    }

    [Fact]
    public void PromptDialogShowsTheCurrentValueAndStoresTheAnswer()
    {
        program.Type("#var {p15} {old}");
        string seen = null;
        // Posted before Interpret so it runs inside the modal PromptDialog's loop. It records the
        // value shown, then answers with "new".
        program.Run(() =>
        {
            program.WorkBench.BeginInvoke((Action)(() =>
            {
                var dialog = Application.OpenForms.OfType<PromptDialog>().Single();
                var box = (TextBox)dialog.Controls["textBox"];
                seen = box.Text;
                box.Text = "new";
                dialog.DialogResult = DialogResult.OK;
            }));
            program.Service<Interpreter>().Interpret("#prompt {p15} {Your p15}", true);
        });

        Assert.Equal("old", seen);
        Assert.Equal("new", Var("p15"));
        program.Type("#unvariable {p15}");
    }

    [Fact]
    public void CaptureFillsTheVariableAndRunsItsActions()
    {
        program.MudLinesUntil("mark capture15 0");
        // The second capture is removed before any text arrives, so only inv15's actions can run.
        program.Type("#capture {inv15} {^End of inv15} {A|say carrying $inv15}", "#capture {gone15} {^End of inv15} {A|say gone}",
            "#uncapture {gone15}");
        // Lines up to and including the one matching the end pattern are captured; "Not captured."
        // comes after and is left out.
        program.MudSends("a sword, sharp\r\na shield\r\nEnd of inv15.\r\nNot captured.\r\n", "Not captured");

        // The captured lines are joined with ", ", and the comma inside "a sword, sharp" is
        // dropped.
        Assert.Equal(new[] { "say carrying a sword sharp, a shield, End of inv15." }, program.MudLinesUntil("mark capture15 1"));
        // The capture item is gone once its end line has been seen.
        Assert.Null(program.Run(() => program.Service<CaptureList>().Search("inv15")));
        program.Type("#unvariable {inv15}");
    }

    [Fact]
    public void TickLinesFireActions()
    {
        program.MudLinesUntil("mark tick15 0");
        program.Type("#action {#TICK!!!} {say tick15}");
        var shown = program.Type("#ticksize 60", "#ticksize abc", "#tick");
        var display = new List<string>();
        // The tick line is shown in the terminal, not sent, so it is caught from TextToDisplay.
        InterpreterEventHandler onShow = (s, e) => display.Add(e.Text);
        program.Run(() => program.Service<Interpreter>().TextToDisplay += onShow);
        try
        {
            // #tickset with no number makes the tick come on the next second.
            shown.AddRange(program.Type("#tickset"));
            // Polls up to 100 times at 50 ms, about 5 seconds, reading the list on the UI thread
            // where the handler adds to it.
            for (int i = 0; i < 100 && !program.Run(() => display.Exists(s => s.Contains("#TICK!!!"))); i++)
                Thread.Sleep(50);
        }
        finally
        {
            program.Run(() => program.Service<Interpreter>().TextToDisplay -= onShow);
        }
        Assert.Contains(display, s => s.Contains("#TICK!!!"));
        // The action on the displayed tick line sent "say tick15" to the MUD.
        Assert.Equal("say tick15", program.Mud.NextLine());
        // Some seconds after the tick, #tickset with a smaller number sets the seconds left.
        Thread.Sleep(3500);
        shown.AddRange(program.Type("#tickset 2", "#tick", "#tickoff", "#tick", "#ticksize 0"));
        program.Type("#unaction {#TICK!!!}");

        // The replies of all the tick commands typed in this test, in order, with any that printed
        // nothing leaving no entry.
        Assert.Equal(new[] { "#OK NEW TICKSIZE SET\r\n", "#TICKER IS NOW ON.\r\n", "#TICKSIZE IS 60\r\n", "THERE'S NOW 60 SECONDS TO NEXT TICK.\r\n",
            "THERE'S NOW 2 SECONDS TO NEXT TICK.\r\n", "#TICKER IS NOW OFF.\r\n", "MY TICKER IS OFF! DUNNO SECONDS TO TICK\r\n", "#TICKSIZE MUST BE A POSITIVE NUMBER.\r\n" }, shown);
    }

    [Fact]
    public void EveryListIsSavedAndReadBackToTheSameItems()
    {
        const string session = "ListSave15";
        string file = Path.Combine(program.ConfigDirectory, "lists15.ws");
        // The character's script file is not there yet: SaveScripts writes it under the name given.
        string[] commands = {
            "#alias {a15} {say one;say %1} {G|g15}",
            "#action {^You are hungry} {eat bread} {T|WT}",
            "#action {^Once} {smile} {O}",
            "#substitute {foo} {bar} {G|g15}",
            "#antisub {keep}",
            "#highlight {light red, b blue} {dragon}",
            "#variable {hp} {100} {G|g15} {T|say hp changed}",
            "#timer {t15} {@12:00:00} {say noon} {g15}",
        };
        program.Run(() =>
        {
            // A separate session has its own lists, so saving and clearing them leaves the main
            // session alone.
            ServiceManager.Services.CreateSession(session);
            var mudList = (MudList)ServiceManager.Services.GetService(typeof(MudList));
            // The mud's script file is the file SaveScripts will write.
            mudList.AddMud(new MudInfo { name = "ListMud15", scriptFile = file });
        });
        try
        {
            program.Run(() =>
            {
                var inter = program.Service<Interpreter>(session);
                // Loads the mud's script before the commands are typed, which ties the session to
                // that file name.
                inter.LoadInitialScript("ListMud15", null);
                foreach (string c in commands)
                    inter.Interpret(c, false);
            });
            // The lists' save text before the round trip, for comparison after reading the file
            // back.
            string before = Saved(session, null);
            program.Run(() =>
            {
                program.Service<Interpreter>(session).SaveScripts();
                // KillScripts empties the lists, so the later comparison shows only what the file
                // put back.
                program.Service<ScriptListManager>(session).KillScripts();
                program.Service<Interpreter>(session).Interpret(File.ReadAllText(file), false);
            });

            Assert.Equal(before, Saved(session, null));
            // Counts newline-terminated lines in the save text: seven for the eight commands.
            Assert.Equal(7, before.Split('\n').Length - 1);
            Assert.Contains("g15", program.Run(() => { program.Service<GroupManager>(session).RefreshGroupList(); return program.Service<GroupManager>(session).GroupList.ToArray(); }));
        }
        finally
        {
            program.Run(() => ServiceManager.Services.RemoveSession(session));
        }
    }

    [Fact]
    public void GroupSavedWithDefgroupLoadsIntoItsGroup()
    {
        const string session = "GroupSave15";
        program.Run(() => ServiceManager.Services.CreateSession(session));
        try
        {
            string saved = program.Run(() =>
            {
                var inter = program.Service<Interpreter>(session);
                // b15 and hits go into fight15, and c15 into the default group.
                inter.Interpret("#alias {b15} {bash} {G|fight15}", false);
                inter.Interpret("#substitute {hits} {HITS} {G|fight15}", false);
                inter.Interpret("#alias {c15} {cast}", false);
                // The Script Explorer's "Save Group" file: a #defgroup header, then the group.
                return "#defgroup fight15\r\n\r\n" + Saved(session, "fight15");
            });
            string file = Path.Combine(program.ConfigDirectory, "fight15.ws");
            File.WriteAllText(file, saved);
            program.Run(() =>
            {
                var mudList = (MudList)ServiceManager.Services.GetService(typeof(MudList));
                mudList.AddMud(new MudInfo { name = "GroupMud15", scriptFile = file });
                program.Service<Interpreter>(session).LoadInitialScript("GroupMud15", null);
            });

            // Loading the mud's script puts both items back into fight15.
            Assert.Equal("fight15", program.Run(() => program.Service<AliasList>(session).Search("b15").Group));
            Assert.Equal("fight15", program.Run(() => program.Service<SubstList>(session).Search("hits").Group));
            // c15 was in this session before, yet it is gone: after the load the lists hold only
            // what the file had.
            Assert.Null(program.Run(() => program.Service<AliasList>(session).Search("c15")));
            // The #defgroup from the file does not stay as the session's default group.
            Assert.Equal("", program.Run(() => program.Service<GroupManager>(session).DefaultGroup));
        }
        finally
        {
            program.Run(() => ServiceManager.Services.RemoveSession(session));
        }
    }

    // What the session's lists save for the group (null: every group), through the lists' own
    // save lines.
    string Saved(string session, string group)
    {
        return program.Run(() =>
        {
            var lists = program.Service<ScriptListManager>(session);
            // With no group given, the default group "" comes first and the rest follow in name
            // order, so two calls give the same text whatever order CollectGroups returns.
            var groups = group != null ? new List<string> { group } : new List<string> { "" }.Concat(lists.CollectGroups().Keys.Cast<string>().OrderBy(g => g)).ToList();
            // SaveScripts writes to a StreamWriter, so a temporary file collects the text and is
            // deleted after being read.
            string tmp = Path.GetTempFileName();
            using (var sw = new StreamWriter(tmp))
                foreach (string g in groups)
                    lists.SaveScripts(g, sw);
            string text = File.ReadAllText(tmp);
            File.Delete(tmp);
            return text;
        });
    }

    [Fact]
    public void ScriptExplorerShowsSessionsGroupsListsAndItems()
    {
        program.Type("#alias {ex15} {look} {G|explore15}");
        var visual = (VisualScripts)ServiceManager.Services.GetService(typeof(VisualScripts));
        // The Explorer's private treeView field, read by reflection.
        var tv = (TreeView)typeof(VisualScripts).GetField("treeView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(visual);
        // The pad as a saved layout opens it; the same call closes it again.
        bool shown = program.Run(() =>
        {
            // The first call opens the pad and the second closes it; the later PadExists check
            // confirms it is closed.
            visual.StartScriptExplorer();
            bool visible = tv.Visible && program.WorkBench.PadExists("Script Explorer");
            visual.StartScriptExplorer();
            return visible;
        });
        string[] path = program.Run(() =>
        {
            // Rebuilt for the main session; the path goes session, then group, then list, then
            // item.
            visual.RebuildTreeView(program.Session);
            TreeNode session = tv.Nodes.Cast<TreeNode>().Single(n => n.Text == program.Session);
            TreeNode group = session.Nodes.Cast<TreeNode>().Single(n => n.Text == "explore15");
            TreeNode list = group.Nodes.Cast<TreeNode>().Single();
            return new[] { list.Text, list.Nodes[0].Text };
        });
        // Renaming a session's node is refused, and leaves the keys going where they went.
        var hook = (KeyboardHook)ServiceManager.Services.GetService(typeof(KeyboardHook));
        bool overridden = program.Run(() =>
        {
            tv.Nodes.Cast<TreeNode>().Single(n => n.Text == program.Session).BeginEdit();
            // captureOverridden is read from KeyboardHook's private field right after the edit is
            // started.
            return (bool)typeof(KeyboardHook).GetField("captureOverridden", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(hook);
        });
        // Renamed in its dialog (opened from the Explorer), the item moves to its new place.
        program.Type("#alias {kk15} {kick %1}");
        program.Run(() =>
        {
            // Posted before PropertyDialog so it runs inside the dialog's modal loop, renaming
            // ex15 to zz15 and pressing OK.
            program.WorkBench.BeginInvoke((Action)(() =>
            {
                var dialog = Application.OpenForms.OfType<ExtendedScriptDialog>().Single();
                program.Find<TextBox>(dialog, t => t.Name == "tbTrigger").Text = "zz15";
                program.Find<Button>(dialog, b => b.Name == "buttonOK").PerformClick();
            }));
            program.Service<AliasList>().PropertyDialog(program.Service<AliasList>().Search("ex15"));
        });
        var listed = program.Type("#alias");
        program.Type("#unalias {zz15}", "#unalias {kk15}");

        // kk15 is listed before zz15, so the renamed item has moved to the place its new name
        // sorts to.
        Assert.True(listed.FindIndex(s => s.Contains("{kk15}")) < listed.FindIndex(s => s.Contains("{zz15}")));
        Assert.True(shown);
        Assert.False(program.Run(() => program.WorkBench.PadExists("Script Explorer")));
        Assert.Equal(new[] { "Aliases", "ex15" }, path);
        Assert.False(overridden);
    }
}
