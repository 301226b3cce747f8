using System;
using System.Windows.Forms;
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

	// The terminal of the shared session's main page.
	ManagedPuttyControl MainTerminal(Control parent)
	{
		foreach (Control c in parent.Controls)
		{
			if (c is ManagedPuttyPanel p && p.Main && p.Session == program.Session)
				return p.puttyControl;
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
				program.Service<Interpreter>().enableMXP = false;
				program.Service<ReceivedText>().OnReceivedText(null, "");
				program.Service<Interpreter>().enableMXP = true;
			});
		}
	}

	[Fact]
	public void BoldColouredLineIsShownWithAnsiCodes()
	{
		WithMxp(() =>
		{
			var shown = program.MudSends("\x1b[1z<B><COLOR red>mxpj red</COLOR></B> after\r\n", "after");

			Assert.Contains(shown, s => s.Contains("\x1b[1m\x1b[31mmxpj red") && s.Contains("\x1b[22m after"));
			Assert.DoesNotContain(shown, s => s.Contains("<"));
		});
	}

	[Fact]
	public void SendLinkBecomesALabelWhoseClickSendsItsCommand()
	{
		WithMxp(() =>
		{
			var shown = program.MudSends("\x1b[1z<SEND \"mxpj look\" hint=\"Look here\">the fountain</SEND>\r\n", "the fountain");

			Assert.Contains(shown, s => s.Contains("\x1b[90mmxpj look\x1b[91m\x1b[92mLook here\x1b[93m"));
			Assert.Contains(shown, s => s.Contains("the fountain\x1b[94m"));
			// The terminal reports a left click on the label with its command and hint.
			program.Run(() => MainTerminal(program.WorkBench).MouseLabelEvent("mxpj look", "Look here", true));
			Assert.Equal("mxpj look", program.MudReceives("mxpj look"));

			// A web address at the very start of a line becomes a label too.
			shown = program.MudSends("http://mxpj.example/map is the map\r\n", "is the map");
			Assert.Contains(shown, s => s.Contains("\x1b[90mhttp://mxpj.example/map\x1b[91m"));
		});
	}

	[Fact]
	public void VarSetsAVariable()
	{
		WithMxp(() =>
		{
			try
			{
				program.MudSends("\x1b[1z<VAR mxpjhp>42</VAR> mxpj hp\r\n", "mxpj hp");
				Assert.Equal("42", program.Run(() => program.Service<VarList>().SubstituteMyVars("$mxpjhp")));
			}
			finally
			{
				program.Run(() => program.Service<Interpreter>().Interpret("#unvariable {mxpjhp}", false));
			}
		});
	}

	[Fact]
	public void SupportQueryIsAnsweredToTheMud()
	{
		WithMxp(() =>
		{
			program.Mud.Send("\x1b[1z<SUPPORT b send>\r\n");
			Assert.Equal("\x1b[1z<SUPPORTS +b +send>", program.MudReceives("\x1b[1z<SUPPORTS +b +send>"));
		});
	}

	[Fact]
	public void TextBeforeAnyLineTagIsLeftAsIs()
	{
		var shown = program.MudSends("mxpj <B>plain</B> &amp; text\r\n", "mxpj");

		Assert.Contains(shown, s => s.Contains("mxpj <B>plain</B> &amp; text"));
	}
}
