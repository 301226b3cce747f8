/*
 * Tests that drive the Mxp parser directly, without the running program. Each test builds a
 * session with white-on-black default text and feeds it strings that begin with MXP line-mode
 * escapes. After every chunk it drains the queued results and turns each one into a one-line
 * description to compare. The mode, defined elements and entities persist on one Mxp object across
 * Process calls, so later calls depend on earlier ones. The last test shows that separate Mxp
 * objects keep their own entities, even after the library is terminated.
 */
using System.Collections.Generic;
using System.Linq;
using mxpdll;
using Xunit;

public class MxpTests
{
	// A session's Mxp as ReceivedText sets it up on Initialize and on connect.
	static Mxp NewSession()
	{
		Mxp mxp = new Mxp();
		// The foreground white set here is the colour that every "fg 255,255,255" in the
		// expectations returns to when a COLOR tag closes.
		mxp.setDefaultText("normal", 1, false, false, false, false, new Rgb(0xff, 0xff, 0xff), new Rgb(0x00, 0x00, 0x00));
		return mxp;
	}

	// Feeds each chunk as received text and drains the results, as ReceivedText.OnReceivedText does.
	static string[] Process(Mxp mxp, params string[] chunks)
	{
		// One list spans all chunks, so a tag split over several chunks yields its results in
		// order once its last piece arrives.
		List<string> got = new List<string>();
		foreach (string chunk in chunks)
		{
			mxp.processText(chunk);
			// Results are drained after each chunk, not once at the end, so each result is listed
			// right after the chunk that completed it.
			while (mxp.hasResults())
				got.Add(Describe(mxp.nextResult()));
		}
		return got.ToArray();
	}

	static string Describe(object r)
	{
		if (r is disptext) return "text " + ((disptext)r).text;
		if (r is format)
		{
			format f = (format)r;
			// The expectations show that usemask names the attribute that changed (1 bold, 2
			// italic, 16 colour) and attributes holds the whole current set. For example, <B><I>
			// gives mask 2 with attributes 3, which is bold 1 plus italic 2.
			return string.Format("format {0} {1} fg {2},{3},{4}", f.usemask, f.attributes, f.fg.red, f.fg.green, f.fg.blue);
		}
		if (r is send)
		{
			send s = (send)r;
			return string.Format("send {0} [{1}] [{2}] prompt={3} menu={4}", s.command, s.hint, s.text, s.toprompt, s.ismenu);
		}
		if (r is link) return string.Format("link {0} [{1}] [{2}]", ((link)r).url, ((link)r).hint, ((link)r).text);
		if (r is var) return string.Format("var {0}={1} erase={2}", ((var)r).name, ((var)r).value, ((var)r).erase);
		if (r is flag) return string.Format("flag {0} {1}", ((flag)r).name, ((flag)r).begin);
		if (r is sendtomud) return "mud " + ((sendtomud)r).text;
		if (r is line) return "line " + ((line)r).tag;
		// Results with no case above are reduced to their class name; the "warning" and "error"
		// entries in the expectations come from here.
		return r.GetType().Name;
	}

	[Fact]
	public void FormatTagsAreRestoredOnClosingAndAnsiPassesThrough()
	{
		Mxp mxp = NewSession();
		// The ANSI sequences sit inside a plain text result unchanged, so ANSI and MXP formatting
		// coexist in one line.
		Assert.Equal(new[] {
			"format 1 1 fg 255,255,255", "text bold", "format 1 0 fg 255,255,255",
			"text  \x1B[31mansi\x1B[0m ",
			"format 16 0 fg 255,0,0", "text red", "format 16 0 fg 255,255,255", "text \n" },
			Process(mxp, "\x1B[1z<B>bold</B> \x1B[31mansi\x1B[0m <COLOR red>red</COLOR>\n"));

		// closing an outer tag closes the tags opened inside it
		Assert.Equal(new[] {
			"format 1 1 fg 255,255,255", "format 2 3 fg 255,255,255", "text x",
			"format 2 1 fg 255,255,255", "format 1 0 fg 255,255,255", "text y\n" },
			Process(mxp, "\x1B[1z<B><I>x</B>y\n"));
	}

	[Fact]
	public void SendAndLinkTagsBecomeClickableResults()
	{
		// Pipes in href mark a menu; the hint keeps all its pipes. With no href the command is the
		// link text, and &text; inside a command is replaced by that text ("buy sword").
		Assert.Equal(new[] {
			"send look|smell [Look here|Look|Smell] [chest] prompt=False menu=True", "text  ",
			"send say hi [say hi] [say hi] prompt=True menu=False", "text  ",
			"send buy sword [buy sword] [sword] prompt=False menu=False", "text  ",
			"link http://example.com [site] [home]", "text \n" },
			Process(NewSession(), "\x1B[1z<SEND href=\"look|smell\" hint=\"Look here|Look|Smell\">chest</SEND> "
				+ "<SEND PROMPT>say hi</SEND> <SEND \"buy &text;\">sword</SEND> <A href=\"http://example.com\" hint=site>home</A>\n"));
	}

	[Fact]
	public void VarAndEntitySetVariablesUsedByLaterText()
	{
		Mxp mxp = NewSession();
		// The var result follows the text it wraps, and the new value is expanded by &hp; later on
		// the same line.
		Assert.Equal(new[] { "text 100", "var hp=100 erase=False", "text  HP 100\n" },
			Process(mxp, "\x1B[1z<VAR hp>100</VAR> HP &hp;\n"));
		// Deleting the entity yields an erase result; the now unknown &hp; gives a warning and
		// stays literal.
		Assert.Equal(new[] { "var hp= erase=True", "warning", "text &hp;\n" },
			Process(mxp, "\x1B[1z<!ENTITY hp DELETE>&hp;\n"));
	}

	[Fact]
	public void SupportAndVersionQueriesAreAnsweredToTheMud()
	{
		Mxp mxp = NewSession();
		string[] all = Process(mxp, "\x1B[1z<SUPPORT>");
		Assert.Single(all);
		// A bare SUPPORT lists every supported tag with '+'; images are not listed by default.
		Assert.StartsWith("mud \x1B[1z<SUPPORTS +b ", all[0]);
		Assert.Contains(" +send", all[0]);
		Assert.DoesNotContain("image", all[0]);

		// A tag asked for by name but not supported comes back with '-'.
		Assert.Equal(new[] { "mud \x1B[1z<SUPPORTS +send -image>" }, Process(mxp, "\x1B[1z<SUPPORT send image>"));
		mxp.supportsImage(true);
		mxp.supportsLink(false);
		Assert.Equal(new[] { "mud \x1B[1z<SUPPORTS -send +image>" }, Process(mxp, "\x1B[1z<SUPPORT send image>"));
		// a client without links shows a link's text as plain text
		Assert.Equal(new[] { "text north" }, Process(mxp, "\x1B[1z<SEND>north</SEND>"));

		mxp.setClient("Wintin", "1.0");
		// The reply's CLIENT and VERSION come from setClient.
		Assert.Equal(new[] { "mud \x1B[1z<VERSION MXP=1.0 CLIENT=Wintin VERSION=1.0>" }, Process(mxp, "\x1B[1z<VERSION>"));
	}

	[Fact]
	public void TagEntityAndEscapeSplitAcrossCallsWaitForTheRest()
	{
		Mxp mxp = NewSession();
		// A partial escape and a partial tag produce nothing yet; they are held until the rest
		// arrives.
		Assert.Empty(Process(mxp, "\x1B[", "1z<SE"));
		Assert.Equal(new[] { "send go [go] [go] prompt=False menu=False", "text  ", "text <\n" },
			Process(mxp, "ND>go</SE", "ND> &l", "t;\n"));
	}

	[Fact]
	public void UnknownTagGivesWarningAndItsTextStays()
	{
		Assert.Equal(new[] { "warning", "text x\n" }, Process(NewSession(), "\x1B[1z<FOO bar=1>x\n"));
		// An unclosed tag reaching the newline gives an error, and its raw text is kept.
		Assert.Equal(new[] { "error", "text <B x\n" }, Process(NewSession(), "\x1B[1z<B x\n"));
	}

	[Fact]
	public void LineModesDecideWhichTagsAreRead()
	{
		// One Mxp is shared by the four cases below, so modes carry over: the last case's <B> is
		// read only because the locked secure mode from the previous case is still on.
		Mxp mxp = NewSession();
		// open line: secure tags are refused
		Assert.Equal(new[] { "warning", "text x", "warning", "text \n" }, Process(mxp, "\x1B[0z<SEND>x</SEND>\n"));
		// locked line: tags and entities are plain text, and the default (open) mode returns after the newline
		Assert.Equal(new[] { "text <B>&amp;</B>\n", "format 1 1 fg 255,255,255", "text y", "format 1 0 fg 255,255,255", "text \n" },
			Process(mxp, "\x1B[2z<B>&amp;</B>\n<B>y</B>\n"));
		// locked secure mode lasts over newlines; line tags 10-99 are reported
		Assert.Equal(new[] { "text \n", "send z [z] [z] prompt=False menu=False", "line 10" },
			Process(mxp, "\x1B[6z\n<SEND>z</SEND>\x1B[10z"));
		// reset closes open tags and makes open mode the default again
		Assert.Equal(new[] { "format 1 1 fg 255,255,255", "text a", "format 1 0 fg 255,255,255", "text \n", "warning", "text b" },
			Process(mxp, "<B>a\x1B[3z\n<SEND>b"));
	}

	[Fact]
	public void DefinedElementsExpandAndFlagTheirText()
	{
		Mxp mxp = NewSession();
		// The element expands to its tags, and they close in reverse order; its FLAG results
		// bracket the whole element.
		Assert.Equal(new[] {
			"flag RoomName True", "format 16 0 fg 255,0,0", "format 1 1 fg 255,0,0", "text Hall",
			"format 1 0 fg 255,0,0", "format 16 0 fg 255,255,255", "flag RoomName False", "text \n" },
			Process(mxp, "\x1B[1z<!ELEMENT RName '<COLOR red><B>' FLAG=\"RoomName\"><RName>Hall</RName>\n"));
		// The !EL abbreviation defines Ex. ATT gives dir the default north, a bare value fills dir
		// by position, and &dir; in href takes it.
		Assert.Equal(new[] { "send go north [go north] [n] prompt=False menu=False", "send go south [go south] [s] prompt=False menu=False" },
			Process(mxp, "\x1B[1z<!EL Ex \"<SEND href='go &dir;'>\" ATT='dir=north'><Ex>n</Ex><Ex south>s</Ex>"));
	}

	[Fact]
	public void SessionsKeepTheirOwnStateAndOutliveAnotherSessionsTerminate()
	{
		Assert.Equal(0, ManagedWrapper.minitialize());
		Mxp first = NewSession();
		Mxp second = NewSession();
		Process(first, "\x1B[1z<!ENTITY where Hall>");
		// one session unloading terminates the library; the other sessions go on
		Assert.Equal(0, ManagedWrapper.mterminate());
		Assert.Equal(new[] { "text Hall" }, Process(first, "&where;"));
		Assert.Equal(new[] { "warning", "text &where;" }, Process(second, "\x1B[1z&where;"));
	}
}
