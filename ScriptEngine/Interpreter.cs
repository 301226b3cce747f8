using System;
using System.Collections;
using System.IO;
using System.Text;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// The per-session command interpreter. It splits input lines into commands, runs '#' verbs
	/// through the registered ICommand services, expands aliases and speedwalks, sends the rest
	/// to the MUD through the MudQueue, and carries text to the screen. It also loads and saves
	/// the session's script (.ws) file.
	/// </summary>
	public class Interpreter : AbstractService, ICommand
	{
		public const string Version = "1.0";

		// Field initializers, so other services can read them before Initialize has run.
		public char escapeChar = '\\';
		public char openBrace = '{';
		public char closeBrace = '}';
		public bool enableMXP = true;

		public delegate void ListChangedEventHandler(object sender, EventArgs e);
		public delegate void ScriptNameEventHandler(object sender, string name);

		public event InterpreterEventHandler TextToDisplay;
		public event InterpreterEventHandler TextToMud;
		public event ListChangedEventHandler ListChanged;

		/// <summary>
		/// Shared by every session: the WorkBench subscribes on the "" instance only, yet the
		/// window title should follow whichever session loads a script.
		/// </summary>
		public event ScriptNameEventHandler ScriptChanged
		{
			add { scriptChanged += value; }
			remove { scriptChanged -= value; }
		}
		private static ScriptNameEventHandler scriptChanged;

		/// <summary>
		/// Verb -> command class. Commands are registered once, on the "" instance, and every
		/// session dispatches through the same table. The built-in verbs are this class's own.
		/// </summary>
		private static Hashtable commands = new Hashtable();

		static Interpreter()
		{
			commands["nop"] = typeof(Interpreter);
			commands["defgroup"] = typeof(Interpreter);
		}

		private const int MaxAliasDepth = 64;

		private bool verbose;
		private string scriptFile;
		private WorkBench workBench;

		public Interpreter()
		{
			verbose = false;
			scriptFile = null;
			Initialize += new EventHandler(Interpreter_Initialize);
			Unload += new EventHandler(Interpreter_Unload);
		}

		private void Interpreter_Initialize(object sender, EventArgs e)
		{
			HookWorkBench();
			((PathMap)GetSessionService(typeof(PathMap))).SetupPathdirs();
		}

		private void Interpreter_Unload(object sender, EventArgs e)
		{
			SaveScripts();
		}

		/// <summary>
		/// The WorkBench shows display text and hands MUD text to the terminal. It is hooked once,
		/// as soon as it can be looked up.
		/// </summary>
		private void HookWorkBench()
		{
			if (workBench != null)
				return;
			workBench = (WorkBench)GetSessionService(typeof(WorkBench));
			if (workBench == null)
				return;
			TextToDisplay += new InterpreterEventHandler(workBench.OnTextToDisplay);
			TextToMud += new InterpreterEventHandler(workBench.OnTextToMud);
		}

		#region Commands

		public void RegisterCommand(Type commandType, string id)
		{
			commands[id] = commandType;
		}

		/// <summary>
		/// "nop" is a comment (new script files start with "#nop <file>"). "defgroup name" sets the
		/// group for items added without one; exported group files start with it.
		/// </summary>
		public void ProcessCommand(string verb, string args, string session)
		{
			if (verb == "defgroup")
				((GroupManager)GetSessionService(typeof(GroupManager))).DefaultGroup = GetArgInBraces(ref args, true);
		}

		/// <summary>
		/// An exact verb wins; otherwise the verb must be the prefix of exactly one registered
		/// verb, so "#var" runs "variable". Returns null, with a message, for no or several
		/// matches.
		/// </summary>
		private string FindVerb(string verb)
		{
			if (commands.ContainsKey(verb))
				return verb;

			ArrayList found = new ArrayList();
			if (verb != "")
				foreach (string id in commands.Keys)
					if (id.StartsWith(verb))
						found.Add(id);

			if (found.Count == 1)
				return (string)found[0];

			if (found.Count == 0)
				DisplayError("#Unknown command: #" + verb);
			else
			{
				found.Sort();
				DisplayError("#Ambiguous command: #" + verb + " (" + String.Join(", ", (string[])found.ToArray(typeof(string))) + ")");
			}
			return null;
		}

		/// <summary>
		/// line is a command without its '#'. The verb ends at white space or an open brace, and
		/// the handler gets the registered verb and the rest of the line.
		/// </summary>
		private void DoCommand(string line)
		{
			int pos = 0;
			while (pos < line.Length && !Char.IsWhiteSpace(line[pos]) && line[pos] != openBrace)
				pos++;

			string verb = FindVerb(line.Substring(0, pos).ToLower());
			if (verb == null)
				return;

			ICommand command = (ICommand)GetSessionService((Type)commands[verb]);
			command.ProcessCommand(verb, line.Substring(pos).TrimStart(), ServiceInstance);
		}

		#endregion

		#region Input

		/// <summary>
		/// Runs a line of input. fromUser is true only for a line typed by the user; confirmations
		/// (OptionalDisplay) are shown only while such a line runs.
		/// </summary>
		public void Interpret(string text, bool fromUser)
		{
			bool oldVerbose = verbose;
			if (fromUser)
				verbose = true;
			try
			{
				// Enter on an empty line sends an empty line.
				if (fromUser && text.Trim() == "")
					SendTextToMud("");
				else
					Run(text, fromUser, 0);
			}
			finally
			{
				verbose = oldVerbose;
			}
		}

		private void Run(string text, bool fromUser, int depth)
		{
			foreach (string piece in SplitCommands(text))
			{
				try
				{
					Execute(piece, fromUser, depth);
				}
				catch (Exception ex)
				{
					DisplayError("#Error in '" + piece + "': " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Splits at ';' and line breaks outside braces. Escaped characters are kept with their
		/// escape; pieces are trimmed and empty ones dropped.
		/// </summary>
		private ArrayList SplitCommands(string text)
		{
			ArrayList pieces = new ArrayList();
			StringBuilder piece = new StringBuilder();
			int depth = 0;

			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == escapeChar && i + 1 < text.Length)
				{
					piece.Append(c);
					piece.Append(text[++i]);
					continue;
				}
				if (c == openBrace)
					depth++;
				else if (c == closeBrace && depth > 0)
					depth--;
				else if (depth == 0 && (c == ';' || c == '\n' || c == '\r'))
				{
					AddPiece(pieces, piece);
					continue;
				}
				piece.Append(c);
			}
			AddPiece(pieces, piece);
			return pieces;
		}

		private void AddPiece(ArrayList pieces, StringBuilder piece)
		{
			string command = piece.ToString().Trim();
			if (command != "")
				pieces.Add(command);
			piece.Length = 0;
		}

		/// <summary>
		/// One command: a '#' verb, else an alias, else text for the MUD (variables substituted,
		/// escapes removed, speedwalks expanded).
		/// </summary>
		private void Execute(string piece, bool fromUser, int depth)
		{
			DebugWindow debugWindow = (DebugWindow)GetSessionService(typeof(DebugWindow));
			debugWindow.DebugTraceCommand(piece + "\r\n");

			if (piece[0] == '#')
			{
				DoCommand(piece.Substring(1));
				return;
			}

			string expanded = ((AliasList)GetSessionService(typeof(AliasList))).Apply(piece);
			if (expanded != null)
			{
				if (expanded == "")
					return;
				if (depth >= MaxAliasDepth)
					DisplayError("#Too many nested aliases at '" + piece + "'");
				else
					Run(expanded, fromUser, depth + 1);
				return;
			}

			piece = ((VarList)GetSessionService(typeof(VarList))).SubstituteMyVars(piece);
			piece = Unescape(piece);

			PathMap pathMap = (PathMap)GetSessionService(typeof(PathMap));
			if (piece != "" && pathMap.IsSpeedwalkCommand(piece))
				pathMap.DoSpeedwalkCommand(piece);
			else
				SendTextToMud(piece);
		}

		/// <summary>
		/// Drops the escape in front of the characters that have a meaning here, so "\;" sends ";".
		/// </summary>
		private string Unescape(string text)
		{
			if (text.IndexOf(escapeChar) < 0)
				return text;

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == escapeChar && i + 1 < text.Length
					&& (text[i+1] == ';' || text[i+1] == '$' || text[i+1] == '%' || text[i+1] == openBrace
						|| text[i+1] == closeBrace || text[i+1] == escapeChar))
					i++;
				sb.Append(text[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// A soft key (an InputControl key name such as "VK_F1") is bound by an alias of that
		/// name. Returns false when no enabled alias has the name.
		/// </summary>
		public bool InterpretSoftkey(string keyName)
		{
			string expanded = ((AliasList)GetSessionService(typeof(AliasList))).Apply(keyName);
			if (expanded == null)
				return false;
			if (expanded != "")
				Interpret(expanded, true);
			return true;
		}

		/// <summary>
		/// Takes the next argument off args. A braced argument is returned without its outer
		/// braces (nested braces and escapes are kept, an unclosed one runs to the end); otherwise
		/// the next word, or with toEnd the trimmed rest. Returns "" when nothing is left.
		/// </summary>
		public string GetArgInBraces(ref string args, bool toEnd)
		{
			int pos = 0;
			while (pos < args.Length && Char.IsWhiteSpace(args[pos]))
				pos++;
			if (pos == args.Length)
			{
				args = "";
				return "";
			}

			string arg;
			int start;
			if (args[pos] == openBrace)
			{
				int depth = 1;
				start = ++pos;
				for ( ; pos < args.Length; pos++)
				{
					if (args[pos] == escapeChar)
						pos++;
					else if (args[pos] == openBrace)
						depth++;
					else if (args[pos] == closeBrace && --depth == 0)
						break;
				}
				if (pos >= args.Length)
				{
					arg = args.Substring(start);
					args = "";
				}
				else
				{
					arg = args.Substring(start, pos - start);
					args = args.Substring(pos + 1);
				}
				return arg;
			}

			if (toEnd)
			{
				arg = args.Substring(pos).Trim();
				args = "";
				return arg;
			}

			start = pos;
			while (pos < args.Length && !Char.IsWhiteSpace(args[pos]))
				pos++;
			arg = args.Substring(start, pos - start);
			args = args.Substring(pos);
			return arg;
		}

		/// <summary>
		/// GetArgInBraces with the session's $variables substituted in the result.
		/// </summary>
		public string GetVArgInBraces(ref string args, bool toEnd)
		{
			string arg = GetArgInBraces(ref args, toEnd);
			return ((VarList)GetSessionService(typeof(VarList))).SubstituteMyVars(arg);
		}

		#endregion

		#region Output

		/// <summary>
		/// Shows text as it is (no newline added, no actions or substitutions).
		/// </summary>
		public void Display(string text)
		{
			RawDisplay(text, false);
		}

		public void RawDisplay(string text, bool omitMainWindow)
		{
			HookWorkBench();
			if (TextToDisplay != null)
				TextToDisplay(this, new InterpreterEventArgs(text, ServiceInstance, omitMainWindow));
		}

		/// <summary>
		/// A confirmation: shown only while a line typed by the user runs.
		/// </summary>
		public void OptionalDisplay(string text)
		{
			if (verbose)
				Display(text);
		}

		/// <summary>
		/// Always shown; line breaks become "\r\n" and the text ends with one.
		/// </summary>
		public void DisplayError(string text)
		{
			text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
			if (!text.EndsWith("\r\n"))
				text += "\r\n";
			Display(text);
		}

		/// <summary>
		/// Literal text for the MUD (no aliases, variables or separators), queued behind any
		/// delayed speedwalk step.
		/// </summary>
		public void SendTextToMud(string text)
		{
			SendTextToMud(text, 0);
		}

		public void SendTextToMud(string text, int delayMs)
		{
			((MudQueue)GetSessionService(typeof(MudQueue))).Add(text, delayMs);
		}

		/// <summary>
		/// Called by the MudQueue, possibly on its timer thread; the event is then raised on the
		/// UI thread, where the terminal lives.
		/// </summary>
		public void RawTextToMud(string text)
		{
			HookWorkBench();
			InterpreterEventArgs e = new InterpreterEventArgs(text, ServiceInstance);
			if (workBench != null && workBench.InvokeRequired)
				workBench.BeginInvoke(new InterpreterEventHandler(RaiseTextToMud), new object[] { this, e });
			else
				RaiseTextToMud(this, e);
		}

		private void RaiseTextToMud(object sender, InterpreterEventArgs e)
		{
			if (TextToMud != null)
				TextToMud(sender, e);
		}

		public void OnListChanged()
		{
			if (ListChanged != null)
				ListChanged(this, EventArgs.Empty);
		}

		#endregion

		#region Script files

		/// <summary>
		/// Loads the script file the connection handler names for this mud and character, after
		/// saving and clearing the current one. Nothing happens when the same file is loaded
		/// already; a file not yet there is only remembered, for SaveScripts to write. The
		/// file's #defgroup does not outlast the reading.
		/// </summary>
		public void LoadInitialScript(string mudName, string charName)
		{
			if (mudName == null || mudName == "")
				return;

			string address, file;
			int port;
			IConnectionHandler handler = (IConnectionHandler)ServiceManager.Services.GetService(typeof(IConnectionHandler));
			if (handler == null || !handler.Lookup(mudName, charName == null ? "" : charName, out address, out port, out file))
				return;
			if (file == null || file == "" || file == scriptFile)
				return;

			SaveScripts();
			((ScriptListManager)GetSessionService(typeof(ScriptListManager))).KillScripts();
			((PathMap)GetSessionService(typeof(PathMap))).KillPathDirs();
			scriptFile = file;

			bool oldVerbose = verbose;
			GroupManager groupManager = (GroupManager)GetSessionService(typeof(GroupManager));
			string oldGroup = groupManager.DefaultGroup;
			verbose = false;
			try
			{
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
						if (line.Trim() != "")
							Interpret(line, false);
			}
			finally
			{
				verbose = oldVerbose;
				groupManager.DefaultGroup = oldGroup;
			}

			if (scriptChanged != null)
				scriptChanged(this, file);
		}

		/// <summary>
		/// Writes the session's scripts back to the loaded script file, as commands that rebuild
		/// them when read: the lists (ungrouped items first, then each group), speedwalk
		/// directions, status panels, debug and log state.
		/// </summary>
		public void SaveScripts()
		{
			if (scriptFile == null)
				return;
			try
			{
				using (StreamWriter sw = new StreamWriter(scriptFile))
				{
					sw.NewLine = "\r\n";
					ScriptListManager scriptListManager = (ScriptListManager)GetSessionService(typeof(ScriptListManager));
					scriptListManager.SaveScripts("", sw);
					foreach (string group in scriptListManager.CollectGroups().Keys)
						scriptListManager.SaveScripts(group, sw);
					((PathMap)GetSessionService(typeof(PathMap))).SavePathDirs(sw);
					((WorkBench)GetSessionService(typeof(WorkBench))).SavePanels(sw);
					((DebugWindow)GetSessionService(typeof(DebugWindow))).SaveContext(sw);
					((Log)GetSessionService(typeof(Log))).SaveContext(sw);
				}
			}
			catch (Exception ex)
			{
				DisplayError("#Could not save scripts to '" + scriptFile + "': " + ex.Message);
			}
		}

		#endregion
	}
}
