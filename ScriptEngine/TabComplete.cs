/*
 * Keeps a per-session list of tab-completion strings, read from tab.txt in the config folder on
 * Initialize and written back on Unload. The "tabadd", "tabdelete" and "tablist" commands edit and
 * show the list through the interpreter of the workbench's current instance. Complete answers
 * lookups by returning the first stored entry that starts with a given prefix.
 */
using System;
using System.Collections;
using System.IO;
using System.Resources;
using ICSharpCode.Core.Services;
using TabCompleteNS;

namespace ScriptEngine
{
	public class TabComplete : AbstractService, ICommand, ITabComplete
	{
		ArrayList		tablist;
		WorkBench		workbench;

		public TabComplete()
		{
			Initialize += new EventHandler(TabComplete_Initialize);
			Unload += new EventHandler(TabComplete_Unload);
		}

		// Reads the completion list of this service instance from tab.txt in the config
		// folder.

		void TabComplete_Initialize(object sender, EventArgs e)
		{
			PropertyService propertyService = (PropertyService)GetSessionService(typeof(PropertyService));
			workbench = (WorkBench)GetSessionService(typeof(WorkBench));

			tablist = new ArrayList();

			// A missing or unreadable file is ignored, which leaves the list empty or holding the
			// lines read before the failure.
			try 
			{
				StreamReader sr = new StreamReader(PropertyService.ConfigDirectory + "tab.txt");
				string line;

				while ((line = sr.ReadLine()) != null) 
					tablist.Add(line);

				sr.Close();
			}
			catch {}
		}

		void TabComplete_Unload(object sender, EventArgs e)
		{
			// An empty list is written only over an existing file, so deleting every entry empties
			// it and no empty file is made where there was none.
			if( tablist.Count > 0 || File.Exists(PropertyService.ConfigDirectory + "tab.txt") )
			{
				PropertyService propertyService = (PropertyService)GetSessionService(typeof(PropertyService));

				try
				{
					// Passing false overwrites the file, so it holds exactly the current list.
					StreamWriter sw = new StreamWriter(PropertyService.ConfigDirectory + "tab.txt", false);

					foreach(string line in tablist)
						sw.WriteLine(line);
		
					sw.Close();
				}
				catch {}
			}
		}

		public void ProcessCommand(string verb, string args, string session)
		{
			if( verb == "tabadd" ) TabAddCommand(args); 
			else if( verb == "tabdelete" ) TabDeleteCommand(args); 
			else if( verb == "tablist" ) TabListCommand(args); 
		}

		void TabAddCommand(string args)
		{
			Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(
				typeof(Interpreter), workbench.CurrentInstance() );

			string add = interpreter.GetVArgInBraces(ref args, false);

			// An exact, case-sensitive match blocks the add, so tabadd never stores a duplicate.
			foreach(string entry in tablist)
			{
				if( entry == add )
				{
					interpreter.Display("#You already have that in your tab completion list.\r\n");
					return;
				}
			}

			tablist.Add(add);

			interpreter.OptionalDisplay("#OK. {" + add + "} added to tab completion list.\r\n");
		}

		void TabDeleteCommand(string args)
		{
			Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(
				typeof(Interpreter), workbench.CurrentInstance() );

			string delete = interpreter.GetVArgInBraces(ref args, false);

			foreach(string entry in tablist)
			{
				if( entry == delete )
				{
					// Returning at once matters, because continuing the foreach after changing the
					// ArrayList would make the enumerator throw.
					tablist.Remove(entry);
					interpreter.OptionalDisplay("#OK. {" + delete + "} removed from tab completion list.\r\n");
					return;
				}
			}

			interpreter.Display("# {" + delete + "} wasn't in the tab completion list.\r\n");
		}

		void TabListCommand(string args)
		{
			Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(
				typeof(Interpreter), workbench.CurrentInstance() );

			string pattern = interpreter.GetArgInBraces(ref args, false);

			if( pattern != "" )
				interpreter.Display("#Tab completion items matching {" + pattern + "}:\r\n");
			else
				interpreter.Display("#Tab completion items:\r\n");

			// Matches the pattern anywhere in an entry, so "ell" lists "hello". An empty pattern
			// lists every entry.
			foreach (string entry in tablist)
				if( pattern == "" || entry.IndexOf(pattern) >= 0 )
					interpreter.Display("   " + entry + "\r\n");

			interpreter.Display("\r\n");
		}

		/// <summary>
		/// List order decides the result: with "north" stored before "northeast", the prefix "nor"
		/// gives "north". An empty prefix returns the first entry, and no match, or an empty list,
		/// returns "".
		/// </summary>
		public string Complete(string prefix)
		{
			foreach(string entry in tablist)
				if( entry.IndexOf(prefix) == 0)
					return entry;

			return "";
		}
	}
}
