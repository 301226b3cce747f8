using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;

// MXP from the MUD (issue 18): the fake MUD sends MXP lines to the main page's terminal, which
// feeds them to the session's ReceivedText; its results become ANSI text, clickable labels,
// variables and replies to the MUD.
[Collection("Program")]
public class MxpJobTests
{
	readonly ProgramFixture program;

	public MxpJobTests(ProgramFixture program)
	{
		this.program = program;
	}

	T Service<T>()
	{
		return (T)ServiceManager.Services.GetService(typeof(T), program.Session);
	}

	// The MUD sends the text; returns what was displayed until a display holding last.
	List<string> MudSends(string text, string last)
	{
		var shown = new List<string>();
		InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
		program.Run(() => Service<Interpreter>().TextToDisplay += onShow);
		try
		{
			program.Mud.Send(text);
			for (int i = 0; i < 100 && !program.Run(() => shown.Exists(s => s.Contains(last))); i++)
				Thread.Sleep(50);
		}
		finally
		{
			program.Run(() => Service<Interpreter>().TextToDisplay -= onShow);
		}
		Assert.Contains(shown, s => s.Contains(last));
		return shown;
	}

	// Skips lines that earlier tests sent; null if the line does not come.
	string MudReceives(string line)
	{
		string got;
		while ((got = program.Mud.NextLine()) != null && got != line) { }
		return got;
	}

	// The terminal of the shared session's main page.
	ManagedPuttyControl MainTerminal(Control parent)
	{
		foreach (Control c in parent.Controls)
		{
			if (c is ManagedPuttyPanel p && p.Main && p.Session == program.Session)
				return p.pc;
			ManagedPuttyControl found = MainTerminal(c);
			if (found != null)
				return found;
		}
		return null;
	}

	// Runs the MXP exchange, then turns MXP off again for the shared session the way the
	// setting does (the next text with enableMXP off ends MXP mode).
	void WithMxp(Action exchange)
	{
		try
		{
			exchange();
		}
		finally
		{
			program.Run(() =>
			{
				Service<Interpreter>().enableMXP = false;
				Service<ReceivedText>().OnReceivedText(null, "");
				Service<Interpreter>().enableMXP = true;
			});
		}
	}

	[Fact]
	public void BoldColouredLineIsShownWithAnsiCodes()
	{
		WithMxp(() =>
		{
			var shown = MudSends("\x1b[1z<B><COLOR red>mxpj red</COLOR></B> after\r\n", "after");

			Assert.Contains(shown, s => s.Contains("\x1b[1m\x1b[31mmxpj red") && s.Contains("\x1b[22m after"));
			Assert.DoesNotContain(shown, s => s.Contains("<"));
		});
	}

	[Fact]
	public void SendLinkBecomesALabelWhoseClickSendsItsCommand()
	{
		WithMxp(() =>
		{
			var shown = MudSends("\x1b[1z<SEND \"mxpj look\" hint=\"Look here\">the fountain</SEND>\r\n", "the fountain");

			Assert.Contains(shown, s => s.Contains("\x1b[90mmxpj look\x1b[91m\x1b[92mLook here\x1b[93m"));
			Assert.Contains(shown, s => s.Contains("the fountain\x1b[94m"));
			// The terminal reports a left click on the label with its command and hint.
			program.Run(() => MainTerminal(program.WorkBench).MouseLabelEvent("mxpj look", "Look here", true));
			Assert.Equal("mxpj look", MudReceives("mxpj look"));
		});
	}

	[Fact]
	public void VarSetsAVariable()
	{
		WithMxp(() =>
		{
			try
			{
				MudSends("\x1b[1z<VAR mxpjhp>42</VAR> mxpj hp\r\n", "mxpj hp");
				Assert.Equal("42", program.Run(() => Service<VarList>().SubstituteMyVars("$mxpjhp")));
			}
			finally
			{
				program.Run(() => Service<Interpreter>().Interpret("#unvariable {mxpjhp}", false));
			}
		});
	}

	[Fact]
	public void SupportQueryIsAnsweredToTheMud()
	{
		WithMxp(() =>
		{
			program.Mud.Send("\x1b[1z<SUPPORT b send>\r\n");
			Assert.Equal("\x1b[1z<SUPPORTS +b +send>", MudReceives("\x1b[1z<SUPPORTS +b +send>"));
		});
	}

	[Fact]
	public void TextBeforeAnyLineTagIsLeftAsIs()
	{
		var shown = MudSends("mxpj <B>plain</B> &amp; text\r\n", "mxpj");

		Assert.Contains(shown, s => s.Contains("mxpj <B>plain</B> &amp; text"));
	}
}
