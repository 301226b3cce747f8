/*
 * Drives the running program through its fixture: commands go in with Type, MUD text arrives
 * through Mud.Send, and every read of a control goes through Run. Because output appears later,
 * checks poll with WaitFor, which retries the condition with a sleep and a Pump between tries.
 * Shows scans a terminal's screen lines and Page walks the control tree for a tab by title. Each
 * test uses names starting with wbj and removes its pads, filters, windows or variables in finally
 * blocks, because the collection fixture outlives a single test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;

// The jobs of WorkBench's windows: filter pads, the status bar, HTML views, searching the
// terminal, and the window layout, typed as commands into the running program.
[Collection("Program")]
public class WorkBenchJobsTests
{
	/// <summary>
	/// Shared by every class in the "Program" collection, so whatever one test leaves behind is
	/// seen by the next.
	/// </summary>
	readonly ProgramFixture program;

	public WorkBenchJobsTests(ProgramFixture program)
	{
		this.program = program;
	}

	// Pumps the UI thread until the condition holds (false after 5 s).
	bool WaitFor(Func<bool> condition)
	{
		// Fifty tries with a 100 ms sleep bound the wait, and the condition is checked before the
		// first sleep, so one that already holds returns at once.
		for (int i = 0; i < 50; i++)
		{
			if (program.Run(condition))
				return true;
			Thread.Sleep(100);
			// Pumping after each sleep lets queued UI work run before the next check.
			program.Pump();
		}
		return false;
	}

	static bool Shows(ManagedPuttyPanel panel, string text)
	{
		string s;
		// Screen lines are numbered from 1, and a null line ends the scan; the text must sit
		// within one line, so text split across two lines is not found.
		for (int i = 1; (s = panel.puttyControl.GetScreenLine(i)) != null; i++)
			if (s.Contains(text))
				return true;
		return false;
	}

	// The tab page with this title (called on the UI thread).
	Crownwood.Magic.Controls.TabPage Page(string title, Control parent = null)
	{
		// Depth first from the workbench: a tab's own title is checked before its children, and
		// the first match wins.
		foreach (Control c in (parent ?? program.WorkBench).Controls)
		{
			var page = c as Crownwood.Magic.Controls.TabPage;
			if (page != null && page.Title == title)
				return page;
			if ((page = Page(title, c)) != null)
				return page;
		}
		return null;
	}

	ManagedPuttyPanel Pad(string title)
	{
		// The cast throws InvalidCastException if the pad holds a control of another type.
		return program.Run(() => (ManagedPuttyPanel)program.WorkBench.GetPadControl(title));
	}

	[Fact]
	public void FilterRoutesMudLineToItsPad()
	{
		// Sets up one pad and one tab, each named with its text to take; they are removed in the
		// finally block below.
		program.Type("#popup {wbj pad} {dragon|troll}");
		program.Type("#window {wbj tab} {sheep}");
		try
		{
			// Both lines arrive in one send, and each should reach only the window whose filter it
			// matches.
			program.Mud.Send("wbj a dragon lands\r\nwbj a sheep bleats\r\n");
			Assert.True(WaitFor(() => Shows(Pad("wbj pad"), "wbj a dragon lands")));
			Assert.False(program.Run(() => Shows(Pad("wbj pad"), "sheep")));
			var tab = program.Run(() => (ManagedPuttyPanel)Page("wbj tab").Control);
			Assert.True(WaitFor(() => Shows(tab, "wbj a sheep bleats") && !Shows(tab, "dragon")));

			program.Type("#sendtowin {wbj pad} {wbj sent here}");
			Assert.True(WaitFor(() => Shows(Pad("wbj pad"), "wbj sent here")));
			program.Type("#clearwin {wbj pad}");
			// No line holding wbj remains after the clear, which covers both the routed line and
			// the sent line.
			Assert.True(WaitFor(() => !Shows(Pad("wbj pad"), "wbj")));
		}
		finally
		{
			program.Run(() => { program.WorkBench.DeletePadFilter("wbj pad"); program.WorkBench.DeleteWindowFilter("wbj tab"); });
		}
	}

	[Fact]
	public void PvarShowsVariableInStatusBar()
	{
		// Single throws unless the workbench holds exactly one status bar.
		StatusBar bar = program.Run(() => program.WorkBench.Controls.OfType<StatusBar>().Single());
		program.Type("#variable {wbjhp} {42}");
		program.Type("#pvar {1} {$wbjhp}");
		try
		{
			// Given only a panel number, #pvar answers with its usage text.
			Assert.Contains("#syntax: #pvar <panel number> <variable name>.\r\n", program.Type("#pvar {2}"));
			// Panel index 1 is the panel bound by #pvar {1} above.
			Assert.True(WaitFor(() => bar.Panels[1].Text == "42"));
			program.Type("#variable {wbjhp} {17}");
			// A new value reaches the panel without another #pvar.
			Assert.True(WaitFor(() => bar.Panels[1].Text == "17"));
		}
		finally
		{
			program.Type("#unpvar {1}");
			program.Type("#unvariable {wbjhp}");
		}
		// Once unbound, the panel's text is empty again.
		Assert.Equal("", program.Run(() => bar.Panels[1].Text));
	}

	[Fact]
	public void FillChangesTableCells()
	{
		program.Type("#htmlwindow {wbj html}");
		try
		{
			var browser = program.Run(() => (ManagedBrowser)Page("wbj html").Control);
			var view = program.Run(() => (AxSHDocVw.AxWebBrowser)browser.Controls[0]);
			// Gathers every table cell in the HTML document with its inner HTML trimmed, so cells
			// can be compared as plain strings.
			Func<string[]> cells = () => ((mshtml.IHTMLDocument2)view.Document).all.Cast<object>().OfType<mshtml.HTMLTableCellClass>().Select(c => c.innerHTML.Trim()).ToArray();

			program.Type("#sendtowin {wbj html} {#table 1 3}");
			Assert.True(WaitFor(() => cells().Length == 3));
			// Two values for three cells, so the third stays empty, as the check below shows.
			program.Type("#sendtowin {wbj html} {#fill {gold,silver}}");
			Assert.True(WaitFor(() => cells()[0] == "gold"));
			// Switching to the window and pumping once more before the final read.
			program.Run(() => program.WorkBench.MakeWindowCurrent("wbj html"));
			program.Pump();
			Assert.Equal(new[] { "gold", "silver", "" }, program.Run(cells));

			// An MXP SEND link with a quoted command keeps the command without its quotes.
			program.Type("#sendtowin {wbj html} {<SEND 'say wbj'>the gate</SEND>}");
			// Only elements that carry a SENDREF attribute are kept, and exactly one is expected.
			Assert.Equal(new object[] { "say wbj" }, program.Run(() => ((mshtml.IHTMLDocument2)view.Document).all.Cast<mshtml.IHTMLElement>()
				.Select(e => e.getAttribute("SENDREF", 0)).Where(a => a != null).ToArray()));
		}
		finally
		{
			// Puts the session's window back as current after the HTML window is removed.
			program.Run(() => { program.WorkBench.DeleteWindow("wbj html"); program.WorkBench.MakeWindowCurrent(program.Session); });
		}
	}

	[Fact]
	public void FindlastFindsLineOnScreen()
	{
		// Sent before the handler is attached; the wait below makes sure the orc line is already
		// on screen when #findlast runs.
		program.Mud.Send("wbj the orc hits you\r\nwbj the elf waves\r\n");
		var shown = new System.Collections.Generic.List<string>();
		InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
		var inter = program.Run(() => (Interpreter)ServiceManager.Services.GetService(typeof(Interpreter), program.Session));
		Assert.True(WaitFor(() => Shows((ManagedPuttyPanel)program.WorkBench.MasterPuttyControl.Parent, "wbj the elf waves")));
		// Attached on the UI thread and detached in finally, so later tests don't add to this
		// list.
		program.Run(() => inter.TextToDisplay += onShow);
		try
		{
			program.Type("#findlast orc hits");
		}
		finally
		{
			program.Run(() => inter.TextToDisplay -= onShow);
		}
		// The found line is displayed whole, with its line ending.
		Assert.Contains("wbj the orc hits you\r\n", shown);
	}

	[Fact]
	public void ToPromptLinkClickedInTerminalFillsInputLine()
	{
		var terminal = program.Run(() => program.WorkBench.MasterPuttyControl);
		Control textBox = program.Run(() => program.WorkBench.Controls.OfType<WintinInput.InputControl>().Single().Controls[0]);
		try
		{
			program.Run(() => terminal.MouseLabelEvent("to prompt:say wbj", "", true));
			// Read right after the call with no wait.
			Assert.Equal("say wbj", program.Run(() => textBox.Text));
		}
		finally
		{
			program.Run(() => textBox.Text = "");
		}
	}

	[Fact]
	public void DebugWindowTracesTextSentToMud()
	{
		program.Type("#debug on");
		try
		{
			program.Type("wbj ping");
			// Text sent to the MUD appears in the Debug pad prefixed with "to mud: ".
			Assert.True(WaitFor(() => Shows(Pad("Debug"), "to mud: wbj ping")));
		}
		finally
		{
			program.Type("#debug off");
		}
		// Turning debug off removes the pad.
		Assert.False(program.Run(() => program.WorkBench.PadExists("Debug")));
	}

	[Fact]
	public void LayoutSavedAndLoadedBackWithPopupAndFilter()
	{
		string file = Path.Combine(program.ConfigDirectory, "wbj.wnd");
		// Reads the private layout field through reflection; the value is handed back to
		// LoadWindowSettings in finally.
		string before = program.Run(() => (string)typeof(WorkBench).GetField("currentWindowSetting", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(program.WorkBench));
		program.Type("#popup {wbj saved} {wyvern}");
		program.Type("#window {wbj tab} {basilisk}");
		program.Run(() => program.WorkBench.SaveWindowSettings(file));
		// Removed before loading, so their presence afterwards can only come from the saved file.
		program.Run(() => { program.WorkBench.DeletePadFilter("wbj saved"); program.WorkBench.DeleteWindowFilter("wbj tab"); });
		Assert.False(program.Run(() => program.WorkBench.PadExists("wbj saved")));
		try
		{
			program.Run(() => program.WorkBench.LoadWindowSettings(file));

			Assert.Equal("wyvern", program.Run(() => program.WorkBench.GetPadFilter("wbj saved")));
			Assert.Equal("basilisk", program.Run(() => program.WorkBench.GetWindowFilter("wbj tab")));
			Assert.True(program.Run(() => program.WorkBench.IsMainWindowConnected(program.Session)));
			program.Mud.Send("wbj a wyvern dives\r\n");
			Assert.True(WaitFor(() => Shows(Pad("wbj saved"), "wbj a wyvern dives")));
		}
		finally
		{
			program.Run(() => program.WorkBench.LoadWindowSettings(before));
		}
		// Loading the earlier layout removes both the pad and the tab again.
		Assert.False(program.Run(() => program.WorkBench.PadExists("wbj saved")));
		Assert.False(program.Run(() => program.WorkBench.IsWindow("wbj tab")));

		// The program's data in a layout holding an element of another name is read on past it
		// (on a thread of its own, which is left behind if the read never ends).
		var data = new System.Xml.XmlTextReader(new StringReader("<WintinData><Notes>kept by hand</Notes></WintinData>"));
		// Moves the reader onto the WintinData element before the handler reads from it.
		data.MoveToContent();
		var read = new Thread(() => typeof(WorkBench).GetMethod("dockingManager_LoadCustomConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(program.WorkBench, new object[] { data }));
		// A background thread doesn't keep the process alive if the read never returns.
		read.IsBackground = true;
		read.Start();
		Assert.True(read.Join(5000));
	}
}
