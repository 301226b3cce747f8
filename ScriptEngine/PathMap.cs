/*
 * Records walked directions as a semicolon-separated path, and expands speedwalk strings such as
 * 3n2e into direction commands sent to the game. ProcessCommand routes the text verbs.
 * PostCommandCheck appends any command equal to a pathdirs value to currentPath and raises the
 * direction events, and ReturnCommand pops the last entry and interprets its opposite from
 * pathopps. pathdirs maps abbreviations to directions and pathopps maps directions to their
 * opposites. Both tables stay null until SetupPathdirs runs, and interpreter stays null until the
 * Initialize event fires, so both must happen before any command or check.
 */
using System;
using ICSharpCode.Core.Services;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace ScriptEngine
{
	public class PathMap : AbstractService, ICommand
	{
		//routines to handle the "path" command
		private string currentPath;
		/// <summary>
		/// Pause in milliseconds before each speedwalk step after the first, kept between 0 and
		/// 5000 by SpeedwalkDelayCommand.
		/// </summary>
		private int swDelay;
		private Queue delayPath;
		private Interpreter interpreter;
		private Hashtable pathdirs;
		/// <summary>
		/// Maps direction text to the command that undoes it, used by return and by reverse walks.
		/// </summary>
		private Hashtable pathopps;
		/// <summary>
		/// True only until the first step of the current speedwalk is sent, so that step goes out
		/// without swDelay.
		/// </summary>
		private bool firstcmd;

        //event to tell plugin about direction commands, must subscribe before Wintin.Setup()
        public delegate void DirectionCommandEventHandler(object sender, DirectionCommandEventArgs e);
		public delegate void PreDirectionCommandEventHandler(object sender, DirectionCommandEventArgs e);
		public delegate void PostDirectionCommandEventHandler(object sender, DirectionCommandEventArgs e);


		public PathMap() : base()
		{
			currentPath="";
			delayPath=new Queue();
			swDelay=0;

			// The interpreter lookup waits for the Initialize event, so interpreter is null until
			// then.
			this.Initialize += new EventHandler(Path_Initialize);
		}
		private void Path_Initialize(object sender, EventArgs e)
		{
			interpreter = (Interpreter)this.GetSessionService(typeof(Interpreter));
		}

		// ICommand methods
		public void ProcessCommand(string verb, string args, string session)
		{
			if (verb=="mark")
				MarkCommand();
			else if (verb=="map")
				MapCommand(args);
			else if (verb=="path")
				PathCommand(args);
			else if (verb=="pathdir")
				PathdirCommand(args);
			else if (verb=="return")
				ReturnCommand();
			else if (verb=="returnall")
				ReturnAllCommand();
			else if (verb=="savepath")
				SavePathCommand(args);
			else if (verb=="unpath")
				UnPathCommand();
			else if (verb=="swdelay")
				SpeedwalkDelayCommand(args);
		}

		// put direction script in currentPath
		private void AddPath(string cmd)
		{
			if (currentPath=="")
				currentPath=cmd;
			else
				currentPath=currentPath+";"+cmd;
		}

		private void MarkCommand()
		{
			currentPath="";
			interpreter.OptionalDisplay("Path cleared.\r\n");
		}
		private void MapCommand(string args)
		{
			AddPath(interpreter.GetArgInBraces(ref args, true));
		}
		private void PathCommand(string args)
		{
			interpreter.Display("Current path: "+currentPath+"\r\n");
		}
		/// <summary>
		/// Undoes the last step: for the path n;e;u, last is u and newpath is n;e, and pathopps[u]
		/// (d) is interpreted. An entry with no opposite is still dropped, with nothing sent.
		/// </summary>
		private void ReturnCommand()
		{
			string last, newpath;
			try
			{
				if (currentPath.Length==0)
					return;
				if (currentPath.IndexOf(';')==-1)
				{
					last = currentPath;
					newpath="";
				}
				else
				{
					last = currentPath.Substring(currentPath.LastIndexOf(';')+1);
					newpath = currentPath.Substring(0,currentPath.LastIndexOf(';'));
				}
			}
			catch
			{
				return;
			}
			string oppcommand = (string)this.pathopps[last.Trim()];
			if (oppcommand!=null)
				interpreter.Interpret(oppcommand, false);
			// This is assigned after the opposite is interpreted, so the path ends as newpath
			// whatever that interpretation did to currentPath.
			currentPath=newpath;
		}
		private void ReturnAllCommand()
		{
			// Each ReturnCommand call removes one entry, so this walks back the whole path, newest
			// step first.
			while (currentPath.Length>0)
				ReturnCommand();
		}
		void SavePathCommand(string arg)
		{
			// this came from zMUD, I didn't know about it when I created "path"
			if (currentPath=="")
				interpreter.Display("#no path to save.\r\n");
			else
			{
				string alias = interpreter.GetVArgInBraces(ref arg, true);
				if (alias==null || alias=="")
					interpreter.DisplayError("#syntax: #savepath <aliasname>\r\n");
				else if (alias[0]=='-')
				{
					// the new savepath also saves a reverse walk
					alias = alias.Substring(1);
					// A leading '-' saves the reverse walk: path n;e with alias -home defines home
					// as w;s. An entry with no opposite adds an empty element, because a null
					// lookup concatenates as empty text.
					string[] dirs = currentPath.Split(';');
					string reverse="";
					for (int i=dirs.Length-1; i>=0; )
						reverse = reverse + pathopps[dirs[i--].Trim()]+";";
					if (reverse.Length>0 && reverse[reverse.Length-1]==';')
						reverse=reverse.Substring(0,reverse.Length-1);
					interpreter.Interpret("#alias {"+alias+"} {"+reverse+"}", false);
				}
				else
					interpreter.Interpret("#alias {"+alias+"} {"+currentPath+"}", false);
			}
		}
		private void UnPathCommand()
		{
			// Drops the last entry without sending its opposite, so n;e becomes n. A path with no
			// ';', or one only at index 0, is emptied.
			int i=currentPath.LastIndexOf(";");
			if (i>0)
				currentPath=currentPath.Substring(0,i);
			else
				currentPath="";
			interpreter.OptionalDisplay("#Last path element removed.\r\n");
		}
		private void PathdirCommand(string args)
		{
			string abbrev = interpreter.GetArgInBraces(ref args, false);
			string dir = interpreter.GetArgInBraces(ref args, false);
			string opposite = interpreter.GetArgInBraces(ref args, true);
			if (abbrev==null || abbrev=="")
				interpreter.Display("#Syntax: #pathdir {abbreviation} {direction} [{opposite}]\r\n");
			else
			{
				// The abbreviation is removed first because Hashtable.Add throws on a key that
				// already exists.
				pathdirs.Remove(abbrev);
				pathopps.Remove(abbrev);
				if (dir==null || dir=="")
					interpreter.OptionalDisplay("OK, {"+abbrev+"} is no longer a speedwalk abbreviation.\r\n");
				else
				{
					pathdirs.Add(abbrev, dir);
					string message = "OK, {"+abbrev+"} is a speedwalk abbreviation for {"+dir+"}";
					if (opposite!="")
					{
						// Opposites are keyed by the full direction, because ReturnCommand looks
						// up recorded path entries, and those are direction values. A direction
						// given again, under this or another abbreviation, takes the new opposite.
						pathopps[dir] = opposite;
						message = message + " and {"+opposite+"} is its opposite.";
					}
					interpreter.OptionalDisplay(message+"\r\n");
				}
			}
		}
		private void SpeedwalkDelayCommand(string args)
		{
			int delay;
			try
			{
				delay = int.Parse(interpreter.GetVArgInBraces(ref args, false));
			}
			catch
			{
				interpreter.Display("#Syntax: #swdelay {<msecs>}\r\n");
				return;
			}
			if (delay<0 || delay>5000)
				interpreter.Display("#The delay must be between 0 and 5000 msec (that is 0 to 5 seconds).\r\n");
			else
				swDelay = delay;
		}
		public void KillPathDirs()
		{
			// Removes every user abbreviation, keeping only the keys n, s, e, w, u and d.
			foreach (DictionaryEntry entry in new Iterators.IterIsolate(pathdirs))
			{
				string abbrev = (string)entry.Key;
				if (abbrev.Length>1 || "nsewud".IndexOf(abbrev)<0)
					pathdirs.Remove(entry.Key);
			}
			// pathopps is keyed by direction, so user opposites are removed unless the direction
			// itself is one of n, s, e, w, u or d.
			foreach (DictionaryEntry entry in new Iterators.IterIsolate(pathopps))
			{
				string abbrev = (string)entry.Key;
				if (abbrev.Length>1 || "nsewud".IndexOf(abbrev)<0)
					pathopps.Remove(entry.Key);
			}
		}
		/// <summary>
		/// Writes user abbreviations as #pathdir lines in the form PathdirCommand accepts, looking
		/// up each opposite by direction, and then writes the current swdelay.
		/// </summary>
		public void SavePathDirs(StreamWriter sw)
		{
			foreach (DictionaryEntry entry in pathdirs)
			{
				string abbrev = (string)entry.Key;
				if (abbrev.Length>1 || "nsewud".IndexOf(abbrev)<0)
				{
					if (pathopps[entry.Value] !=null)
						sw.WriteLine("#pathdir {"+abbrev+"} {"+entry.Value+"} {"+pathopps[entry.Value]+"}");
					else
						sw.WriteLine("#pathdir {"+abbrev+"} {"+entry.Value+"}");
				}
			}
			sw.WriteLine("#swdelay {"+swDelay.ToString()+"}");
		}
		public void SetupPathdirs()
		{
			//init pathdirs table (also used by the pathdir command and SavePathDirs())
			pathdirs = new Hashtable();
			pathdirs.Add("n", "n");
			pathdirs.Add("s", "s");
			pathdirs.Add("e", "e");
			pathdirs.Add("w", "w");
			pathdirs.Add("u", "u");
			pathdirs.Add("d", "d");
			pathopps = new Hashtable();
			pathopps.Add("n", "s");
			pathopps.Add("s", "n");
			pathopps.Add("e", "w");
			pathopps.Add("w", "e");
			pathopps.Add("u", "d");
			pathopps.Add("d", "u");
		}
		/// <summary>
		/// Returns the longest key that cmd starts with, or empty text if there is none: with keys
		/// n and ne, nesw gives ne.
		/// </summary>
		private string MatchPath(string cmd)
		{
			string matched="";
			foreach (DictionaryEntry entry in pathdirs)
			{
				string abbrev=(string)entry.Key;
				if (cmd.IndexOf(abbrev)==0  && abbrev.Length>matched.Length)
					matched=abbrev;
			}
			return matched;
		}
		/// <summary>
		/// Accepts strings built only from digit counts and known abbreviations, such as 3n2e. Text
		/// ending in a digit (3n2) or with an unknown part (nx) fails, and an empty string passes.
		/// </summary>
		public bool IsSpeedwalkCommand(string cmd)
		{
			int i=0;

			//^&[0-9]*[nsew]([0-9]*[nsew])*$
			if (cmd.Length>0 && Char.IsNumber(cmd[cmd.Length-1]))
				return false;
			while (i<cmd.Length)
				if (Char.IsNumber(cmd[i]))
					i++;
				else
				{
					string abbrev = MatchPath(cmd.Substring(i));
					if (abbrev.Length==0)
						return false;
					i = i + abbrev.Length;
				}
			return true;
		}
		/// <summary>
		/// Sends one count and direction from the front of buf and removes them: 3n2e sends n three
		/// times and leaves 2e. It expects a string that IsSpeedwalkCommand accepted, so the text
		/// after the digits starts with a known abbreviation.
		/// </summary>
		private void DoNumberDir(ref string buf)
		{
			//&P^([0-9]*)([nsew] *)([nsew]$|([0-9].*)|.)(.*)
			int digitCount=0;
			int count=1;
			while (buf.Length>digitCount+1 && Char.IsNumber(buf[digitCount]))
				digitCount++;
			if (buf.Length<=digitCount)
			{
				interpreter.SendTextToMud(buf);
				buf="";
			}
			else
			{
				if (digitCount>0)
					count = Int32.Parse(buf.Substring(0,digitCount));
				string dir = MatchPath(buf.Substring(digitCount));
				string cmd = (string)pathdirs[dir];
				// Only the very first send of the walk is immediate; every later one, across all
				// calls, waits swDelay.
				for (int i=0; i<count; i++)
					if (firstcmd)
					{
						interpreter.SendTextToMud(cmd);
						firstcmd=false;
					}
					else
						interpreter.SendTextToMud(cmd, swDelay);
				buf=buf.Substring(digitCount+dir.Length, buf.Length-(digitCount+dir.Length));
			}
		}
		private bool IsDirectionCommand(string cmd)
		{
			// Compares against direction values, not abbreviation keys, so only the expanded text
			// sent to the game counts.
			foreach (DictionaryEntry entry in pathdirs)
				if (cmd==(string)entry.Value)
					return true;
			return false;
		}
		public void PreCommandCheck(string cmd)
		{
			if (IsDirectionCommand(cmd))
			{
				DirectionCommandEventArgs e = new DirectionCommandEventArgs(cmd);
				OnPreDirectionCommand(e);
			}
		}
		public void PostCommandCheck(string cmd)
		{
			if (IsDirectionCommand(cmd))
			{
				DirectionCommandEventArgs e = new DirectionCommandEventArgs(cmd);
				// The path is extended before the handlers run, and both events receive the same
				// args object.
				AddPath(cmd);
				OnDirectionCommand(e);
				OnPostDirectionCommand(e);
			}
		}
		public void DoSpeedwalkCommand(string cmd)
		{
			firstcmd=true;
			while (cmd!="")
				DoNumberDir(ref cmd);
		}

        //directioncommand event
        public event DirectionCommandEventHandler DirectionCommand;
        //ondirectioncommand Method
        public void OnDirectionCommand(DirectionCommandEventArgs e)
        {
            // Skipped when nothing is subscribed, since invoking a null delegate throws.
            if (DirectionCommand != null)
            {
                DirectionCommand(this, e);
            }
        }

		//predirectioncommand event
		public event PreDirectionCommandEventHandler PreDirectionCommand;
		//onpredirectioncommand Method
		public void OnPreDirectionCommand(DirectionCommandEventArgs e)
		{
			if (PreDirectionCommand != null)
			{
				PreDirectionCommand(this, e);
			}
		}

		//postdirectioncommand event
		public event PostDirectionCommandEventHandler PostDirectionCommand;
		//onpostdirectioncommand Method
		public void OnPostDirectionCommand(DirectionCommandEventArgs e)
		{
			if (PostDirectionCommand != null)
			{
				PostDirectionCommand(this, e);
			}
		}
	}
}
