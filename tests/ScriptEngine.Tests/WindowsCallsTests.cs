using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ScriptEngine;
using WintinInput;
using Xunit;

// Windows-only calls the program made, now done with the framework (issue 12): the keyboard
// hook that sends keys typed in the terminal to the input line, and #sound. The received-line
// timing (DebugWindow.Counter in ReceivedText.OnReceivedLine) runs for every line shown in
// MxpJobTests.TextBeforeAnyLineTagIsLeftAsIs.
[Collection("Program")]
public class WindowsCallsTests
{
	readonly ProgramFixture program;

	public WindowsCallsTests(ProgramFixture program)
	{
		this.program = program;
	}

	// Real X key events through xdotool, as a user types them into the focused window.
	void Xdotool(string args)
	{
		var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false });
		p.WaitForExit();
		for (int i = 0; i < 10; i++) { program.Pump(); Thread.Sleep(20); }
	}

	[Fact]
	public void KeyTypedInTheTerminalReachesTheInputLine()
	{
		InputControl input = program.Run(() => program.Find<InputControl>(program.WorkBench, c => true));
		Control textBox = program.Run(() => input.Controls[0]);
		Xdotool("search --name ^Wintin.Net windowfocus --sync");
		try
		{
			Assert.True(program.Run(() => program.Find<ManagedPuttyPanel>(program.WorkBench, p => p.Main && p.Session == program.Session).puttyControl.Focus()));
			Assert.False(program.Run(() => textBox.Focused));

			// A key event only peeked at, or with a negative hook code, is passed straight on.
			var hook = (KeyboardHook)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(KeyboardHook));
			program.Run(() => { hook.KeyboardProc(3, (IntPtr)'J', IntPtr.Zero); hook.KeyboardProc(-1, (IntPtr)'J', IntPtr.Zero); });
			Assert.False(program.Run(() => textBox.Focused));

			Xdotool("key k");

			Assert.True(program.Run(() => textBox.Focused));
			Assert.Equal("k", program.Run(() => textBox.Text));
		}
		finally
		{
			program.Run(() => { textBox.Text = ""; program.WorkBench.SetFocusToInput(); });
		}
	}

	[Fact]
	public void SoundWithAMissingFileReportsIt()
	{
		string missing = "wct-no-such-sound";
		Assert.False(File.Exists(missing + ".wav"));

		// #sound asks Play to ignore errors: the command returns and shows nothing.
		var shown = new System.Collections.Generic.List<string>();
		InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
		program.Run(() =>
		{
			program.Service<Interpreter>().TextToDisplay += onShow;
			try { program.Service<Interpreter>().Interpret("#sound {" + missing + "}", false); }
			finally { program.Service<Interpreter>().TextToDisplay -= onShow; }
		});
		Assert.Empty(shown);

		// Without ignoring errors the search of the sound folders reports the missing file.
		var e = Assert.Throws<FileNotFoundException>(() => Sound.PlaySound(missing, true, false));
		Assert.Equal("Sound file doesn't exist.", e.Message);
		Assert.Equal(0, Sound.PlaySound(missing, true, true));
	}
}
