/*
 * Tests the tool commands in the running program, typing each line through program.Type and
 * comparing the lines it returns as shown. MudSends has the fake MUD send text, and MudLinesUntil
 * gives the lines the MUD received before a marker. So each test first reads up to its own marker
 * 0 and then compares only what its steps sent. Because all tests share one program, each finally
 * block undoes its settings: logging off, zero speedwalk delay, removed actions, scripts and list
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using ScriptEngine;
using WintinInput;
using Xunit;

// The tool jobs (issue 17) in the running program: logging, sound, paths and speedwalks, tab
// completion and user C# scripts, typed into the interpreter as the input line hands them over,
// with MUD text coming in through the fake MUD and the main page's terminal.
[Collection("Program")]
public class ToolJobsTests
{
	readonly ProgramFixture program;

	public ToolJobsTests(ProgramFixture program)
	{
		this.program = program;
	}

	static string TempFile()
	{
		// A GUID in "N" form, 32 hex digits, gives each call its own file name.
		return Path.Combine(Path.GetTempPath(), "tooljobs-" + Guid.NewGuid().ToString("N") + ".log");
	}

	[Fact]
	public void LogHoldsWhatWasShownAndReplaysIt()
	{
		string file = TempFile();
		try
		{
			// The confirmation names the file, and the same line becomes the log's first line.
			Assert.Contains("#now logging to file '" + file + "'\r\n", program.Type("#log {" + file + "}"));
			// The plain log keeps the clear text, so the colour codes are gone from "tj green
			// line".
			program.MudSends("tj \x1b[32mgreen\x1b[0m line\r\n", "green");
			// Session > Stop Logging
			var menu = (AbstractMenuCommand)Activator.CreateInstance(typeof(Log).Assembly.GetType("ScriptEngine.MenuUnLog"), true);
			var shown = new List<string>();
			InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
			program.Run(() =>
			{
				// The handler is attached only while the menu runs, to catch just what it shows.
				program.Service<Interpreter>().TextToDisplay += onShow;
				try { menu.Run(null, EventArgs.Empty); }
				finally { program.Service<Interpreter>().TextToDisplay -= onShow; }
			});
			Assert.Equal(new[] { "#logging turned off.\r\n" }, shown);
			// `#note` writes to the file even with logging turned off.
			program.Type("#note {" + file + "} {tj note}");

			string[] lines = File.ReadAllLines(file);
			Assert.Equal(new[] { "#now logging to file '" + file + "'", "tj green line", "tj note" }, lines);

			shown = program.Type("#replay {" + file + "}");
			Assert.Equal("tj green line", shown[2]);
			Assert.Equal("tj note", shown[4]);
		}
		finally
		{
			// Turns logging off in case an assert failed before the menu did.
			program.Type("#log");
			File.Delete(file);
		}
	}

	[Fact]
	public void RawAndMxpLogsKeepTheStreamAndBadFilesAreReported()
	{
		string raw = TempFile(), mxp = TempFile();
		try
		{
			// The raw log keeps the escape codes as they came from the MUD.
			program.Type("#log {" + raw + "} {raw}");
			program.MudSends("tj \x1b[31mred\x1b[0m\r\n", "red");
			program.Type("#log {" + mxp + "} {mxp}");
			program.MudSends("tj <b>bold</b>\r\n", "bold");
			program.Type("#log");
			Assert.Contains("tj \x1b[31mred\x1b[0m\r\n", File.ReadAllText(raw));
			// The mxp log starts with its confirmation line, ending in the quoted path, followed
			// by the tagged text kept as sent.
			Assert.EndsWith("'\r\ntj <b>bold</b>\r\n", File.ReadAllText(mxp));
		}
		finally
		{
			program.Type("#log");
			File.Delete(raw);
			File.Delete(mxp);
		}

		// The directory does not exist, so the file cannot be opened.
		string missing = Path.Combine(Path.GetTempPath(), "tooljobs-no-such-dir", "x.log");
		// Four commands give five shown lines: the failed #log shows two, and each of the others
		// shows one.
		var shown = program.Type("#log {" + missing + "}", "#replay {" + missing + "}", "#note {x}", "#replay");
		Assert.StartsWith("Log file error: ", shown[0]);
		Assert.Equal("#error: couldn't open file '" + missing + "' for logging.\r\n", shown[1]);
		Assert.StartsWith("#Can't open file: ", shown[2]);
		Assert.Equal("#Syntax: #note {filename} {note}\r\n", shown[3]);
		Assert.Equal("#Please specify the log file to replay.\r\n", shown[4]);
	}

	[Fact]
	public void SpeedwalkStepsReachTheMudInOrderAndReturnWalksBack()
	{
		program.MudLinesUntil("say tj walk 0");
		program.Type("#mark", "#swdelay {100}");
		try
		{
			var clock = Stopwatch.StartNew();
			program.Type("2ne");
			Assert.Equal(new[] { "n", "n", "e" }, program.MudLinesUntil("say tj walk 1"));
			// "2ne" gives n, n, e; the first step goes at once and the next two each wait 100 ms,
			// so at least 200 ms pass.
			Assert.True(clock.ElapsedMilliseconds >= 200);
			Assert.Equal(new[] { "Current path: n;n;e\r\n" }, program.Type("#path"));

			// `#return` walks back the last step, e, with its opposite w and drops it from the
			// path.
			program.Type("#return");
			Assert.Equal(new[] { "w" }, program.MudLinesUntil("say tj walk 2"));
			Assert.Equal(new[] { "Current path: n;n\r\n" }, program.Type("#path"));

			// The rest, n;n, is walked back in reverse as s, s, leaving the path empty.
			program.Type("#returnall");
			Assert.Equal(new[] { "s", "s" }, program.MudLinesUntil("say tj walk 3"));
			Assert.Equal(new[] { "Current path: \r\n" }, program.Type("#path"));
		}
		finally
		{
			program.Type("#swdelay {0}");
		}
	}

	[Fact]
	public void PathdirMapAndSavepathBuildWalks()
	{
		program.MudLinesUntil("say tj dir 0");
		try
		{
			// A direction given again, under another abbreviation or the same one, takes the last opposite.
			program.Type("#pathdir {tjne} {northeast} {tjsw}", "#pathdir {tjnor} {northeast} {tjsw}", "#pathdir {tjne} {northeast} {southwest}");
			// `#map` adds u to the path without sending it, `#map {x}` adds x, and `#unpath` drops
			// the x again.
			program.Type("#mark", "tjne", "#map {u}", "#map {x}", "#unpath");
			Assert.Equal(new[] { "northeast" }, program.MudLinesUntil("say tj dir 1"));
			Assert.Equal(new[] { "Current path: northeast;u\r\n" }, program.Type("#path"));

			// The leading minus saves the walk back: northeast;u reversed with opposites gives d
			// then southwest, the last opposite set for tjne.
			program.Type("#savepath {-tjback}", "tjback");
			Assert.Equal(new[] { "d", "southwest" }, program.MudLinesUntil("say tj dir 2"));
			program.Type("#unalias {tjback}");

			program.Type("#mark");
			// The path is empty after `#mark`, 9000 is above the 5000 limit and `#pathdir` without
			// arguments shows its syntax.
			var shown = program.Type("#savepath {tjback}", "#swdelay {9000}", "#pathdir");
			Assert.Equal(new[] {
				"#no path to save.\r\n",
				"#The delay must be between 0 and 5000 msec (that is 0 to 5 seconds).\r\n",
				"#Syntax: #pathdir {abbreviation} {direction} [{opposite}]\r\n" }, shown);
		}
		finally
		{
			// Removes both abbreviations and empties the path.
			program.Type("#pathdir {tjne}", "#pathdir {tjnor}", "#mark");
		}
	}

	[Fact]
	public void SwclearEmptiesTheSpeedwalkQueue()
	{
		program.MudLinesUntil("say tj queue 0");
		program.Type("#mark", "#swdelay {300}");
		try
		{
			// With 300 ms between steps, the clear comes before the second step of "4s" is due.
			Assert.Contains("#Speedwalk cleared.\r\n", program.Type("4s", "#swclear"));
			// Only the first step, sent at once, goes; the one waiting for its delay and the queued ones do not.
			Assert.Equal(new[] { "s" }, program.MudLinesUntil("say tj queue 1"));
		}
		finally
		{
			program.Type("#swdelay {0}", "#mark");
		}
	}

	[Fact]
	public void TabCompletesFromTheListKeptInTabTxt()
	{
		InputControl input = program.Run(() => program.Find<InputControl>(program.WorkBench, c => true));
		// The input control's first child is the text box the keys go to.
		Control textBox = program.Run(() => input.Controls[0]);
		TabComplete tabs = (TabComplete)ServiceManager.Services.GetService(typeof(TabComplete));
		try
		{
			Assert.Equal(new[] { "#OK. {tjgoblin} added to tab completion list.\r\n" }, program.Type("#tabadd {tjgoblin}"));

			// Focuses the program's main window and waits until the focus has moved.
			Process.Start(new ProcessStartInfo("xdotool", "search --name ^Wintin.Net windowfocus --sync") { UseShellExecute = false }).WaitForExit();
			program.Run(() =>
			{
				program.WorkBench.SetFocusToInput();
				textBox.Text = "kill tjgob";
				((TextBox)textBox).SelectionStart = textBox.Text.Length;
			});
			Process.Start(new ProcessStartInfo("xdotool", "key Tab") { UseShellExecute = false }).WaitForExit();
			// Waits up to 20 × 50 ms for the text to change.
			for (int i = 0; i < 20 && program.Run(() => textBox.Text) == "kill tjgob"; i++)
				Thread.Sleep(50);
			Assert.Equal("kill tjgoblin", program.Run(() => textBox.Text));

			// The list is written to tab.txt when the service unloads, and read back at start.
			string file = program.ConfigDirectory + "tab.txt";
			program.Run(() => tabs.UnloadService());
			Assert.Contains("tjgoblin", File.ReadAllLines(file));
			File.AppendAllText(file, "tjwizard\n");
			// A fresh TabComplete reads the file at start, including the line appended by hand.
			var restarted = new TabComplete();
			program.Run(() => restarted.InitializeService(ServiceType.Global, ""));
			Assert.Equal("tjwizard", restarted.Complete("tjwiz"));

			// A second add is refused as a duplicate, and a second delete finds nothing.
			var shown = program.Type("#tabadd {tjgoblin}", "#tablist {tjgob}", "#tabdelete {tjgoblin}", "#tabdelete {tjgoblin}");
			Assert.Equal(new[] {
				"#You already have that in your tab completion list.\r\n",
				"#Tab completion items matching {tjgob}:\r\n", "   tjgoblin\r\n", "\r\n",
				"#OK. {tjgoblin} removed from tab completion list.\r\n",
				"# {tjgoblin} wasn't in the tab completion list.\r\n" }, shown);
		}
		finally
		{
			program.Run(() => textBox.Text = "");
			program.Type("#tabdelete {tjgoblin}");
		}
	}

	[Fact]
	public void CSharpScriptAndActionSendLinesWhenMudLinesArrive()
	{
		program.MudLinesUntil("say tj script 0");
		// How many script wrappers the session's received text calls on each line.
		Func<int> wrappers = () => program.Run(() =>
		{
			// ReceivedLine is a private event field; its delegates whose target is a Wintin are
			// the script wrappers.
			var handlers = (Delegate)typeof(ReceivedText).GetField("ReceivedLine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program.Service<ReceivedText>());
			return handlers == null ? 0 : handlers.GetInvocationList().Count(d => d.Target is ScriptEngine.Wintin);
		});
		int wrappersBefore = wrappers();
		try
		{
			// The script subscribes in Init and answers any line starting with "tj ping".
			var shown = program.Type("#script {tjscript} {using ScriptEngine; public class Script : WintinScript { public override void Init() { wintin.ReceivedLine += OnLine; } "
				+ "void OnLine(object s, EncodedString e) { if (e.ClearText.StartsWith(\"tj ping\")) wintin.SendToMud(\"say tj pong\"); } }} {T|CS}");
			Assert.DoesNotContain(shown, s => s.Contains("error"));
			program.MudSends("tj ping\r\n", "tj ping");
			Assert.Equal(new[] { "say tj pong" }, program.MudLinesUntil("say tj script 1"));

			// An ended script no longer reacts, and its wrapper is let go.
			program.Type("#unscript {tjscript}");
			program.MudSends("tj ping\r\n", "tj ping");
			Assert.Empty(program.MudLinesUntil("say tj script 2"));
			Assert.Equal(wrappersBefore, wrappers());

			// A value a script stores is kept as it is, braces and all.
			program.Type("#action {tj grins %0} {public class Script : ScriptEngine.IScript { public void Main(ScriptEngine.Wintin w) { w.SetVariable(\"tjgrin\", w.Line); } }} {T|CS}");
			program.MudSends("tj grins :-}\r\n", "tj grins");
			// The stored value keeps the closing brace the MUD sent.
			Assert.Equal("tj grins :-}", program.Run(() => { var v = program.Service<VarList>().Search("tjgrin"); return v == null ? null : v.Payload; }));

			program.Type("#action {tj knock %0} {public class Script : ScriptEngine.IScript { public void Main(ScriptEngine.Wintin w) { w.SendToMud(\"say tj who \" + w.Line); } }} {T|CS}");
			program.MudSends("tj knock twice\r\n", "tj knock");
			// w.Line is the whole MUD line, "tj knock twice", not only the part %0 matched.
			Assert.Equal(new[] { "say tj who tj knock twice" }, program.MudLinesUntil("say tj script 3"));
		}
		finally
		{
			program.Type("#unscript {tjscript}", "#unaction {tj knock %0}", "#unaction {tj grins %0}", "#unvar {tjgrin}");
		}
	}

	[Fact]
	public void CompileErrorsShowTheirLineAndVbHasNoCompiler()
	{
		try
		{
			var shown = program.Type("#script {tjbad} {public class Script\\n{\\n  int x = ;\\n}} {T|CS}");
			Assert.Equal("\r\nCompile error(s) in script for 'tjbad':\r\n", shown[0]);
			Assert.StartsWith("\r\n(3,", shown[1]);
			Assert.Contains("error CS1525", shown[1]);

			shown = program.Type("#script {tjvb} {Public Class Script\\nEnd Class} {T|VB}");
			Assert.StartsWith("No compiler for '.vb' script files", shown[1]);

			// An action whose script has no Script class reports it once and then does nothing
			// when its line comes.
			shown = program.Type("#action {tj nobody} {public class Other { }} {T|CS}");
			Assert.Equal("\r\nCompile error(s) in script for 'tj nobody':\r\n", shown[0]);
			program.MudSends("tj nobody home\r\n", "tj nobody");
			// No modal dialog opens when the broken action's line arrives.
			Assert.Empty(program.Run(() => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).Select(f => f.Text).ToList()));
		}
		finally
		{
			program.Run(() =>
			{
				// Closes any modal dialog left open, so it cannot block later tests.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
					f.DialogResult = DialogResult.OK;
			});
			program.Type("#unscript {tjbad}", "#unscript {tjvb}", "#unaction {tj nobody}");
		}
	}
}
