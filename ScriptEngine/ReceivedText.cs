/*
 * Takes raw text from the connection, optionally runs it through the MXP parser, and turns the
 * parse results into display text with embedded marker escape sequences, into variables, or into
 * commands. HandleReceivedText splits the stream into lines. A partial line is held in remainder
 * until the rest arrives, or until the 100 ms timer flushes it on its own. Each line gets its URLs
 * decorated and then raises ReceivedLine. The standard handler for that event, OnReceivedLine,
 * runs triggers, antisubs or subs, highlights and gags, and then displays the line. Session
 * services are looked up in ReceivedText_Initialize and must exist before any text arrives. The
 * mouse label and tooltip handlers read the pipe-separated commands and hints carried by hot
 * links, then send a command, insert it at the prompt, or start a process.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using ICSharpCode.Core.Services;
using ICSharpCode.Core;
using PuttyControl;
using mxpdll;

namespace ScriptEngine
{
	// Class to handle received data (e.g. from mud):
	// * Handles delay in receiving a partial line.
	// * Non-line data are reported when a timeout occurs or when the line is completed.
	// * Provides events with received line text as argument.
	//

	public class ReceivedText : AbstractService, ICommand
	{
		/// <summary>
		/// These session services stay null until ReceivedText_Initialize looks them up, so no text
		/// or command handler may run before Initialize has fired.
		/// </summary>
		private Interpreter interpreter;
		private SubstList substList;
		private AntisubList antisubList;
		private HighList highList;
		private GagList gagList;

		// track colour state
		ColourState colourState;

		// track carried over text from previous part of line
		private string remainder;

		// timeout delay for part-line text
		private System.Windows.Forms.Timer lineTimer;

		// presub mode?
		public bool presub;

		// MXP-related /////////////////////////

		// link to mxpdll library
		Mxp mxp;

		// track colour state of just text from the mud (i.e. not client)
		ColourState handledTextColourState;

		// debug window
		DebugWindow debugWindow;

		// variable collection
		VarList varList;

		// mxp support?
		bool mxpEnabled;

		// detect new line tag to trigger enabling MXP
		Regex mxpLineTag;

		// text collected for the current mxp flag
		string flagText;
		/// <summary>
		/// True between the begin and end results of an MXP flag; while it is set,
		/// HandleMxpDispText appends every piece of display text to flagText.
		/// </summary>
		bool collectingFlag;
		/// <summary>
		/// Set to true by ConnectEvent and back to false by DisconnectEvent.
		/// </summary>
		public bool connected;
		/// <summary>
		/// Filled by SendLabelEvent and ToolTipEvent from the most recent label, and read later by
		/// sendMenuItem_Click, so each new label replaces what an open menu will match against.
		/// </summary>
		string[] mouseLabelCommands;
		string[] mouseLabelHints;

		/// <summary>
		/// Only local state is built here; services, the MXP library and the ReceivedLine handler
		/// are set up once Initialize fires.
		/// </summary>
		public ReceivedText()
		{
			Initialize += new EventHandler(ReceivedText_Initialize);
			Unload += new EventHandler(ReceivedText_Unload);
			colourState = new ColourState();
			remainder = "";
			lineTimer = new System.Windows.Forms.Timer();
			lineTimer.Tick += new System.EventHandler(LineTimer_Tick);
			// A partial line that gets no continuation within this interval is raised on its own
			// as an unterminated line.
			lineTimer.Interval = 100;			// (ms)
			handledTextColourState = new ColourState();
			flagText = "";
			collectingFlag = false;
			mxpEnabled = false;

			// see MXP reference manual section on interaction with telnet start.
			mxpLineTag = new Regex("\x001B\\[[0-9]z");

			connected=false;
		}

		private void ReceivedText_Initialize(object sender, EventArgs e)
		{
			// The casts assume each session service is registered with this exact type.
			interpreter = (Interpreter)GetSessionService(typeof(Interpreter)); 
			substList = (SubstList)GetSessionService(typeof(SubstList));
			antisubList = (AntisubList)GetSessionService(typeof(AntisubList));
			highList = (HighList)GetSessionService(typeof(HighList));
			gagList = (GagList)GetSessionService(typeof(GagList));
			debugWindow = (DebugWindow)GetSessionService(typeof(DebugWindow));
			varList = (VarList)GetSessionService(typeof(VarList));

			// standard handlers for received lines
			ReceivedLine += new ReceivedTextEventHandler(OnReceivedLine);

			// initalise MXP library
			mxpdll.ManagedWrapper.minitialize();

			// create MXP context
			mxp = new Mxp();
			// The default MXP text is white on black, at size 1, with no styles set.
			mxp.setDefaultText("normal",								//font
								1,										//size
								false,									//bold
								false,									//underline
								false,									//italic
								false,									//strikeout
								new mxpdll.Rgb(0xff, 0xff, 0xff),		//fg colour
								new mxpdll.Rgb(0x00, 0x00, 0x00));		//bg colour
		}

		private void ReceivedText_Unload(object sender, EventArgs e)
		{
			// shutdown MXP library
			mxpdll.ManagedWrapper.mterminate();
		}

		// MxpText handling

		public void OnReceivedText(object sender, string text)
		{
			// detect pre mxp state
			OnPreMXPText(text);

			// turn MXP on/off based on setting & new line tag
			if (interpreter.enableMXP)
			{
				// The line tag can only switch MXP on; once on, it stays on until the enableMXP
				// setting is cleared or ConnectEvent resets the context.
				if (!mxpEnabled)
					mxpEnabled = mxpLineTag.IsMatch(text);
			}
			else
				mxpEnabled = false;

			// handle passthru text
			if (!mxpEnabled)
				HandleReceivedText(text);

			// handle text with mxp preprocessing
			else
			{
				// processText queues results, and the loop below drains them in order, so display
				// text and formatting reach HandleReceivedText in stream order.
				mxp.processText(text);

				while (mxp.hasResults())
				{
					// Errors and warnings go to the debug window here and also reach their own
					// debug-output branches further down the chain.
					object result = mxp.nextResult();

					// Handle messages to debug window
					//
					if (result is mxpdll.error || result is mxpdll.warning)
						debugWindow.DebugTrace("mxp: " + result.ToString() + "\r\n");

					// Handle result elements
					//
					if (result is mxpdll.disptext)
						HandleMxpDispText((mxpdll.disptext)result);

					else if (result is mxpdll.line)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					else if (result is mxpdll.flag)
						HandleMxpFlag((mxpdll.flag)result);

					else if (result is mxpdll.var)
						HandleMxpVar((mxpdll.var)result);

					else if (result is mxpdll.format)
						HandleMxpFormat((mxpdll.format)result);

					else if (result is mxpdll.link)
						HandleMxpLink((mxpdll.link)result);

					else if (result is mxpdll.send)
						HandleMxpSend((mxpdll.send)result);

					else if (result is mxpdll.expire)
						HandleMxpExpire((mxpdll.expire)result);

					else if (result is mxpdll.sendtomud)
						interpreter.SendTextToMud(((mxpdll.sendtomud)result).text);

					else if (result is mxpdll.horizontal)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					// audio tags
					else if (result is mxpdll.sound)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					// window tags
					else if (result is mxpdll.window)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					// floating window tags
					else if (result is mxpdll.internalWindow)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					else if (result is mxpdll.closewindow)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					else if (result is mxpdll.activewindow)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					// window scaling tags
					//
					else if (result is mxpdll.move)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					else if (result is mxpdll.erasetext)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					else if (result is mxpdll.relocate)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());
					
					// password tags
					//
					else if (result is mxpdll.sendcred)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());

					// picture tags
					//
					else if (result is mxpdll.image)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());
					
					else if (result is mxpdll.gauge)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());
					
					else if (result is mxpdll.statbar)
						System.Diagnostics.Debug.WriteLine("Unimplemented mxp tag: " + result.ToString());
					
					else if (result is mxpdll.warning)
						System.Diagnostics.Debug.WriteLine("Mxp warning: " + result.ToString());

					else if (result is mxpdll.error)
						System.Diagnostics.Debug.WriteLine("Mxp error: " + result.ToString());
				}
			}
		}

		// Result handlers for different tags

		private void HandleMxpExpire(mxpdll.expire expire)
		{
			// "Tags that are available to be expired and redefined should be
			// displayed in light-magenta." (MXP ref manual)
			//
			// note: this technique has a problem that the expirable tag highlighting
			// will override a script highlight if the text is updated with the tag
			// in the mud output stream.
			const string expirable = "\x1B[95m";

			// reset back to standard cyan foreground after text
			const string expired = "\x1B[96m";

			// The wrapped text goes through HandleReceivedText, so it is split into lines and
			// decorated exactly like text from the mud.
			HandleReceivedText(expirable + expire.text + expired);
		}

		// string substitution
		private string Substitute(int from, string str, string old, string subst)
		{
			int start = str.IndexOf(old, from);
			if (start < 0)
				return str;
			else
				return str.Substring(0, start)
					+ subst
					+ str.Substring(start + old.Length, str.Length - start - old.Length);
		}

		private int FindAndStandardiseUrl(int pos, ref string str)
		{
			int posHttp = str.IndexOf("http://", pos);
			int posWww = str.IndexOf("www.", pos);

			if (posHttp < 0 && posWww < 0)
				return -1;
			else if (posHttp >= 0 && posWww < 0)
				return posHttp;
			else if (posHttp < 0 && posWww >= 0 || posWww < posHttp)
			{
				str = Substitute(pos, str, "www.", "http://www.");
				return posWww;
			}
			else
				return posHttp;
		}

		private string ExtractUrl(int pos, string str)
		{
			// get text following (and including) http:

			EncodedString encoded = new EncodedString(str.Substring(pos));
			// The scan runs over ClearText of the substring starting at pos, not over the encoded
			// text.
			string text = encoded.ClearText;

			int start = text.IndexOf("http://");
			if (start < 0) return null;

			// end moves forward over every character in the accepted URL set and stops at the
			// first one outside it.
			int end = start;

			// extend until non-url character
			while (end < text.Length &&
				(
				char.IsLetterOrDigit(text[end])
				|| text[end] == '+'
				|| text[end] == '-'
				|| text[end] == '='
				|| text[end] == '.'
				|| text[end] == '_'
				|| text[end] == '/'
				|| text[end] == '*'
				|| text[end] == '('
				|| text[end] == ')'
				|| text[end] == ','
				|| text[end] == '@'
				|| text[end] == '\''
				|| text[end] == '$'
				|| text[end] == ':'
				|| text[end] == ';'
				|| text[end] == '&'
				|| text[end] == '!'
				|| text[end] == '?'
				|| text[end] == '%'
				))
				end++;

			end--;
			if (end <= start) return null;

			return text.Substring(start, end - start + 1);
		}

		private void DecorateUrls(ref string str)
		{
			int posHttp;
			for (posHttp = FindAndStandardiseUrl(0, ref str);
				posHttp >= 0 && posHttp < str.Length;
				posHttp = FindAndStandardiseUrl(posHttp, ref str))
			{
				string url = ExtractUrl(posHttp, str);

				// If the extracted URL cannot be found in the raw string from posHttp onward,
				// decoration stops for the rest of the line.
				if (str.IndexOf(url, posHttp) < 0)
					break;

				WorkBench			workbench = (WorkBench)GetSessionService(typeof(WorkBench));
				HighList			highlights = (HighList)GetSessionService(typeof(HighList));

				// The hot link is built from marker sequences around the target URL, the hint
				// text, the workbench hot link style and the URL again as visible text;
				// handledTextColourState codes then restore the colours in force.
				string newUrl = "\x1B[90m"
						+ url
						+ "\x1B[91m\x1B[4;92mclick to browse to this address\x1B[93m"
						+ highlights.ConvertHighlightCode(workbench.HotLinkStyle)
						+ url
						+ "\x1B[94m"
						+ handledTextColourState.Codes();

				str = Substitute(posHttp, str, url, newUrl);
				// newUrl contains the URL twice, so the search resumes after it; otherwise the
				// same address would be found and wrapped again.
				posHttp += newUrl.Length;
			}
		}

		private void HandleMxpDispText(mxpdll.disptext display)
		{
			// Display text is shown first and then, while a flag is open, collected into flagText
			// as well.
			HandleReceivedText(display.text);

			// collect text for current flag
			if (collectingFlag)
				flagText += display.text;
		}

		private void HandleMxpSend(mxpdll.send send)
		{
			string str;
			WorkBench			workbench = (WorkBench)GetSessionService(typeof(WorkBench));
			HighList			highlights = (HighList)GetSessionService(typeof(HighList));

			if (send.toprompt)
			{
				// mark each command for insertion at the prompt
				string[] commands = send.command.Split('|');
				// Each pipe-separated command gets the "to prompt:" prefix, for example "n|s"
				// becomes "to prompt:n|to prompt:s", and HandleSendCommand later picks out that
				// prefix.
				string promptCommands = "";
				foreach (string command in commands)
				{
					if (promptCommands != "")
						promptCommands += "|";
					promptCommands = promptCommands + "to prompt:" + command;
				}

				// Uses the same field layout as links; the pipe-separated commands and hints are
				// split again by SendLabelEvent and ToolTipEvent when the mouse is used.
				str = "\x1B[90m"
					+ promptCommands
					+ "\x1B[91m"
					+ send.name
					+ "\x1B[92m"
					+ send.hint
					+ "\x1B[93m"
					+ highlights.ConvertHighlightCode(workbench.HotLinkStyle)
					+ send.text
					+ "\x1B[94m"
					+ handledTextColourState.Codes();
			}
			else
			{
				str = "\x1B[90m"
					+ send.command
					+ "\x1B[91m"
					+ send.name
					+ "\x1B[92m"
					+ send.hint
					+ "\x1B[93m"
					+ highlights.ConvertHighlightCode(workbench.HotLinkStyle)
					+ send.text
					+ "\x1B[94m"
					+ handledTextColourState.Codes();
			}

			HandleReceivedText(str);
		}

		private void HandleMxpLink(mxpdll.link link)
		{
			WorkBench			workbench = (WorkBench)GetSessionService(typeof(WorkBench));
			HighList			highlights = (HighList)GetSessionService(typeof(HighList));

			string str = "\x1B[90m"
				+ link.url
				+ "\x1B[91m"
				+ link.name
				+ "\x1B[92m"
				+ link.hint
				+ "\x1B[93m"
				+ highlights.ConvertHighlightCode(workbench.HotLinkStyle)
				+ link.text
				+ "\x1B[94m"
				+ handledTextColourState.Codes();

			HandleReceivedText(str);
		}

		private void HandleMxpFormat(mxpdll.format format)
		{
			// Only attributes whose bit is set in usemask produce codes, and the rest are left as
			// they are; with no bits set, an empty string is passed on.
			string str = "";

			// background colour
			if ((format.usemask & (int)format_use.F_USE_BG) != 0)
				str += ColourState.RGBToAnsi(format.bg.red, format.bg.green, format.bg.blue, false);

			// bold
			if ((format.usemask & (int)format_use.F_USE_BOLD) != 0)
			{
				// Code 1 turns bold on and code 22 turns it off, according to the attribute bit.
				if ((format.attributes & (int)attribs.BOLD) != 0)
					str += "\x1B[1m";
				else
					str += "\x1B[22m";
			}

			// foreground colour
			if ((format.usemask & (int)format_use.F_USE_FG) != 0)
				str += ColourState.RGBToAnsi(format.fg.red, format.fg.green, format.fg.blue, true);

			if ((format.usemask & (int)format_use.F_USE_FONT) != 0)
				System.Diagnostics.Debug.WriteLine("Unimplemented mxp format tag: font");

			if ((format.usemask & (int)format_use.F_USE_ITALICS) != 0)
				System.Diagnostics.Debug.WriteLine("Unimplemented mxp format tag: italics");

			if ((format.usemask & (int)format_use.F_USE_SIZE) != 0)
				System.Diagnostics.Debug.WriteLine("Unimplemented mxp format tag: size");

			if ((format.usemask & (int)format_use.F_USE_STRIKEOUT) != 0)
				System.Diagnostics.Debug.WriteLine("Unimplemented mxp format tag: strikeout");

			// underline
			if ((format.usemask & (int)format_use.F_USE_UNDERLINE) != 0)
			{
				if ((format.attributes & (int)attribs.UNDERLINE) != 0)
					str += "\x1B[4m";
				else
					str += "\x1B[24m";
			}

			// The codes travel through the line splitter like text, so colourState and
			// handledTextColourState both track them.
			HandleReceivedText(str);
		}

		private void HandleMxpVar(mxpdll.var variable)
		{
			// For example "a\nb\n" becomes "a\\nb": one trailing newline is dropped and the rest
			// become a literal backslash-n, which keeps the variable on one line.
			string value = variable.value;

			// drop ending newline
			if (value.Length > 0 && value[value.Length - 1] == '\n')
				value = value.Substring(0, value.Length - 1);

			value = value.Replace("\n", "\\n");

			// An erase result removes the named variable instead of setting it.
			if (!variable.erase)
				varList.AddVariable(variable.name, value, "mxp");
			else
				varList.UnaddCommand(variable.name, "");
		}

		private void HandleMxpFlag(mxpdll.flag flag)
		{
			// A begin result clears any earlier text, so flags do not nest; a second begin
			// restarts collection.
			if (flag.begin)
			{
				// start collecting text for flag
				flagText = "";
				collectingFlag = true;
			}
			else
			{
				collectingFlag = false;

				// drop ending newline
				if (flagText.Length >= 1)
				{
					if (flagText[flagText.Length - 1] == '\n')
						flagText = flagText.Substring(0, flagText.Length - 1);
					flagText = flagText.Replace("\n", "\\n");
				}

				// The collected text is stored under "mxptag" plus the flag name, with the same
				// newline handling as HandleMxpVar.
				varList.AddVariable("mxptag" + flag.name, flagText, "mxp");
			}
		}

		public void MouseLabelEvent(object sender, PuttyControl.PuttyControl.LabelEventArgs e)
		{
			if (e.Text.IndexOf("http://") == 0 ||
				e.Text.IndexOf("mailto:") == 0)
				LinkLabelEvent(sender, e);
			else
				SendLabelEvent(sender, e);
		}

		private void LinkLabelEvent(object sender, PuttyControl.PuttyControl.LabelEventArgs e)
		{
			if (e.Leftbutton)
				Exec(e.Text, "");
			else
			{
				System.Windows.Forms.ContextMenu contextMenu = new ContextMenu();

				// The target is kept in a field because the menu Click handler receives only the
				// MenuItem.
				linkTarget = e.Text;

				MenuItem menuItem = new MenuItem("Navigate to " + e.Text);
				menuItem.Click += new System.EventHandler(linkMenuItem_Click);
				menuItem.DefaultItem = true;
				contextMenu.MenuItems.Add(menuItem);

				((Control)sender).ContextMenu = contextMenu;

				IViewManager viewManager = (IViewManager)GetSessionService(typeof(IViewManager));
				viewManager.ShowContextMenu(contextMenu);
			}
		}

		string linkTarget;

		private void linkMenuItem_Click(object sender, EventArgs e)
		{
			Exec(this.linkTarget, "");
		}

		/// <summary>
		/// The URL is used as the process FileName, so the system opens it with its associated
		/// handler; a Win32Exception is shown to the user as a message instead of being thrown.
		/// </summary>
		private void Exec(string command, string args)
		{
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.EnableRaisingEvents=false;
			process.StartInfo.FileName=command;
			
			process.StartInfo.Arguments=args;
			try
			{
				process.Start();
			}
			catch(Win32Exception ex)
			{
				Interpreter interpreter = (Interpreter)GetSessionService(typeof(Interpreter)); 
				interpreter.Display(ex.Message + "\r\n");
			}
		}

		private void SendLabelEvent(object sender, PuttyControl.PuttyControl.LabelEventArgs e)
		{
			// The commands and hints are stored in fields because sendMenuItem_Click matches the
			// chosen item against them later.
			mouseLabelCommands = e.Text.Split('|');
			mouseLabelHints = e.Hint.Split('|');

			if (e.Leftbutton)
				HandleSendCommand(mouseLabelCommands[0]);
			else
			{
				ContextMenu contextMenu = new ContextMenu();
				((Control)sender).ContextMenu = contextMenu;

				MenuItem menuItem;

				// When there are more hints than commands, the first hint is the tooltip and menu
				// hints shift by one; commands "n|s" with hints "Go|north|south" give the items
				// "north" and "south".
				int offset = (mouseLabelCommands.Length < mouseLabelHints.Length) ? 1 : 0;

				for (int i = 0; i < mouseLabelCommands.Length; i++)
				{
					if (mouseLabelHints.Length > (i+offset)
						&& mouseLabelHints[i+offset]!="")
						menuItem = new MenuItem(mouseLabelHints[i+offset]);
					else
					menuItem = new MenuItem(mouseLabelCommands[i]);

					// The first command is the default item, which is the same one a left click
					// sends.
					if (i==0)
						menuItem.DefaultItem = true;

					menuItem.Click += new System.EventHandler(sendMenuItem_Click);
					contextMenu.MenuItems.Add(menuItem);

				}

				IViewManager viewManager = (IViewManager)GetSessionService(typeof(IViewManager));
				viewManager.ShowContextMenu(contextMenu);
			}
		}

		/// Context menu item selected: send command.
		private void sendMenuItem_Click(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem) sender;
			// The menu item is matched by recomputing each label exactly as SendLabelEvent did; if
			// two labels are equal, the first command wins.
			int offset = (mouseLabelCommands.Length < mouseLabelHints.Length) ? 1 : 0;

			for (int i = 0; i < mouseLabelCommands.Length; i++)
			{
				string hint;
				if (mouseLabelHints.Length > (i+offset)
					&& mouseLabelHints[i+offset] != "")
						hint = mouseLabelHints[i+offset];
					else
						hint = mouseLabelCommands[i];

				if (menuItem.Text == hint)
				{
					HandleSendCommand(mouseLabelCommands[i]);
					break;
				}
			}
		}

		/// <summary>
		/// Commands that start with "to prompt:" are inserted at the prompt, and all others go
		/// straight to the mud.
		/// </summary>
		private void HandleSendCommand(string cmd)
		{
			// is it a command insertion? (with original syntax for upwards compatibility)
			if (cmd.IndexOf("to prompt:") != 0)
				interpreter.SendTextToMud(cmd);
			else
			{
				IViewManager viewManager = (IViewManager)GetSessionService(typeof(IViewManager));
				// Replace removes every "to prompt:" in the command, not only the leading one.
				viewManager.InsertCommand(cmd.Replace("to prompt:", ""));
			}
		}

		/// <summary>
		/// Clearing the ContextMenu stops a menu from an earlier label showing for this one.
		/// </summary>
		public void ToolTipEvent(object sender, PuttyControl.PuttyControl.LabelEventArgs e)
		{
			((Control)sender).ContextMenu = null;

			// handle function being invoked from PuttyWithMXP
			WorkBench workbench = (WorkBench)GetSessionService(typeof(WorkBench));
			// A missing workbench service means there is no tooltip support, so nothing is shown.
			if (workbench == null)
				return;

			mouseLabelCommands = e.Text.Split('|');
			mouseLabelHints = e.Hint.Split('|');
			
			if (e.Text!="")
			{
				// note: HOTLINKS don't copy MXP hints to tooltips, links have hints
				// which only define what the context menu will display
				if (mouseLabelCommands.Length<mouseLabelHints.Length || mouseLabelHints.Length==1)
				{
					// hints[0] is the tooltip only when it is an extra leading hint or the only
					// hint; any other layout hides the tooltip.
					workbench.ControlToolTip(true, mouseLabelHints[0], (Control)sender);
					return;
				}
			}
			
			workbench.ControlToolTip(false, "", (Control)sender);
		}

		/// <summary>
		/// For example, with remainder "abc" and buf "de\nfg", pieces are "de" and "fg": "abcde" is
		/// raised as a terminated line, "fg" goes into remainder, and the timer starts.
		/// </summary>
		public void HandleReceivedText(string buf)
		{
			// lock access for each complete receipt of text
			lock (this)
			{
				// keep track of state of raw (ANSI-annotated) text as received
				handledTextColourState.Track(buf);

				//process received text, separating out complete lines
				bool endsWithNewline = (buf.Length>0 && buf[buf.Length-1]=='\n');
				// When buf ends in '\n', Split leaves a trailing empty piece, which the loop
				// skips.
				string[] pieces = buf.Split('\n');

				for (int i = 0; i < pieces.Length; i++)
				{
					// for split string, omit final empty piece caused by ending '\n'
					if (endsWithNewline && i == pieces.Length - 1) break;

					// raise event for completed lines
					if (i < pieces.Length - 1  ||  endsWithNewline)
					{
						// Only the first piece continues the held partial line; later pieces are
						// whole lines by themselves.
						if (i == 0)
						{
							// In this branch the terminated argument always comes out true.
							RaiseReceivedLineEvent(remainder + pieces[i],
								(i<pieces.Length-1 ? true : endsWithNewline));
							remainder = "";
						}
						else
							RaiseReceivedLineEvent(pieces[i], true);
					}

					// add incomplete lines to remainder
					else
					{
						// Several partial pieces in a row are joined until a newline or the timer
						// completes them.
						remainder += pieces[i];
						lineTimer.Start();
					}
				}
			}
		}

		/// <summary>
		/// Takes the same lock as HandleReceivedText, so a flush cannot interleave with text being
		/// split.
		/// </summary>
		private void LineTimer_Tick(object sender, EventArgs e)
		{
			// lock access for each complete receipt of text
			lock (this)
			{
				// process remaining partial line
				if (remainder != "")
				{
					// The partial line is raised as unterminated, so text arriving after the flush
					// begins a new line.
					RaiseReceivedLineEvent(remainder, false);
					remainder = "";
				}

				// stop until more text incomes
				lineTimer.Stop();
			}
		}

		/// <summary>
		/// Trimming '\r' only from terminated lines keeps a partial line exactly as received.
		/// </summary>
		private void RaiseReceivedLineEvent(string line, bool terminated)
		{
			// a terminated line ends at its '\r\n', which is not part of the line
			if (terminated)
				line = line.TrimEnd('\r');

			// decorate urls with codes to give colouring and mouse actions
			DecorateUrls(ref line);

			// raise event for received line
			if (ReceivedLine != null)
			{
				// The string is converted through the string constructor of ReceivedTextEventArgs.
				ReceivedTextEventArgs args = new ReceivedTextEventArgs(line, terminated);
				ReceivedLine(this, args);
			}
		}

		// Received Line Event

		public event ReceivedTextEventHandler ReceivedLine;

		/// <summary>
		/// The steps run in this order: triggers (unless presub is on), antisubs, otherwise subs,
		/// highlights, colour tracking, gag check, triggers (if presub is on), then display.
		/// </summary>
		public void OnReceivedLine(object sender, ReceivedTextEventArgs e)
		{
			// pass through substitution processor after action processing	
			EncodedString terminatedAndDecorated = e.Text;

			// process ActionText event handlers before substituitions, if presub is off
			long start = DebugWindow.Counter();
			// With presub off, triggers see the line before any substitution.
			if (!presub)
				OnActionText(e);
			long extra = DebugWindow.Counter() - start;

			// apply antisubs first, since ending with reversal will invalidate
			bool antiApplied = antisubList.Apply(terminatedAndDecorated);

			// otherwise apply regular subs
			if (!antiApplied)
				terminatedAndDecorated = substList.Apply(e.Text);

			// apply highlights
			terminatedAndDecorated = highList.Apply(terminatedAndDecorated, colourState);

			// track output state
			colourState.Track(terminatedAndDecorated.EncodedText);

			// check for gags
			int gaginfo = gagList.Check(terminatedAndDecorated);

			// display the received text.  Include gag check even if antisub applied,
			// since ending with reversal will invalidate the gag
			if (antiApplied || gaginfo != 2)
			{
				// was ActionText move occurring after substitutions?
				if (presub)
					OnActionText(new ReceivedTextEventArgs(terminatedAndDecorated));

				// Only terminated lines get "\r\n" back, so a partial prompt stays on the same
				// screen line as what follows.
				string str = terminatedAndDecorated.EncodedText
					
							// add newline at end if needed
							+ (e.Terminated ? "\r\n" : "");

				// gag line?
				interpreter.RawDisplay(str, (gaginfo==1));
			}
		}

		// Connect event

		public event ConnectEventHandler Connected;

		public delegate void ConnectEventHandler(object sender);

		protected virtual void OnConnect()
		{
			if (Connected != null)
				Connected (this);
		}

		/// <summary>
		/// A fresh context is made on every connect, so MXP state from an earlier session is
		/// dropped and the line tag must be seen again before MXP is enabled.
		/// </summary>
		public void ConnectEvent(object sender)
		{
			// create MXP object at session startup
			// (loading MXP default states
			mxp = new Mxp();

			// reset state of MXP module, ready to detect new line tag
			mxpEnabled = false;
			mxp.setDefaultText("normal",								//font
				1,										//size
				false,									//bold
				false,									//underline
				false,									//italic
				false,									//strikeout
				new mxpdll.Rgb(0xff, 0xff, 0xff),		//fg colour
				new mxpdll.Rgb(0x00, 0x00, 0x00));		//bg colour

			// display connect message
			interpreter.Display("\r\n#CONNECTED.\r\n");
			// connected is set before Connected is raised, so handlers see the new state.
			connected = true;
			OnConnect();
		}

		// Disconnect event

		public event DisconnectEventHandler Disconnected;

		public delegate void DisconnectEventHandler(object sender);

		protected virtual void OnDisconnect()
		{
			if (Disconnected != null)
				Disconnected (this);
		}

		/// <summary>
		/// The message is displayed before connected is cleared and Disconnected is raised.
		/// </summary>
		public void DisconnectEvent(object sender)
		{
			// display disconnect message
			interpreter.Display("\r\n#SESSION CLOSED.\r\n");
			connected = false;
			OnDisconnect();
		}

		// ActionText event

		// Event that's raised when text received that may need triggering
		public event ActionTextEventHandler ActionText;

		// Delegate for the event handler
		public delegate void ActionTextEventHandler(object sender, ReceivedTextEventArgs args);

		/// <summary>
		/// Invoked from OnReceivedLine before or after substitution, depending on presub.
		/// </summary>
		protected virtual void OnActionText(ReceivedTextEventArgs args)
		{
			if (ActionText != null)
				ActionText (this, args);
		}

		// PreMXPText event

		// Event that's raised when text received but before MXP processing
		public event PreMXPTextEventHandler PreMXPText;

		// Delegate for the event handler
		public delegate void PreMXPTextEventHandler(object sender, string text);

		/// <summary>
		/// Raised for every received block before the MXP state is checked, whether or not MXP is
		/// enabled.
		/// </summary>
		protected virtual void OnPreMXPText(string text)
		{
			if (PreMXPText != null)
				PreMXPText (this, text);
		}

		// Handle commands from within application

		public void ProcessCommand(string verb, string args, string session)
		{
			// Other verbs are ignored.
			if (verb == "presub")
				PresubCommand(args);
		}


		/// 'Presub' command handler.  Toggles prefix mode for action trigger processing.
		/// Arguments:
		///	on | off		force mode
		///	* none *		toggle mode
		///
		private void PresubCommand(string args)
		{
			// "on" and "off" set the mode, while an empty argument or any other value toggles it.
			switch(interpreter.GetArgInBraces(ref args, /*stripBraces=*/false))
			{
				case "on":
					presub = true;
					break;

				case "off":
					presub = false;
					break;

				case "":
					presub = !presub;
					break;

				default:
					presub = !presub;
					break;
			}

			// The resulting mode is always reported, even when it has not changed.
			interpreter.OptionalDisplay("#OK, presub is now " + (presub ? "on" : "off")
				+ ".\r\n");
		}
	}
}
