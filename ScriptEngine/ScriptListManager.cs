using System;
using System.IO;
using System.Collections;
using System.Resources;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	public class ScriptNode : System.Windows.Forms.TreeNode
	{
		public AbstractScriptItem item;
		public ScriptNode (string text, AbstractScriptItem _item) : base(text) { item = _item; }
	}


	// ScriptListNode
	// A class to bind a script list to a printable name,
	// both to manage and to sort the scriptlist array.

	public class ScriptListNode : System.IComparable
	{
		public IScriptList list;
		public string listName;

		public ScriptListNode(IScriptList _list, string _listName) { list = _list; listName = _listName; }
		/// <summary>
		/// Sorting by listName keeps Register's list in name order, which also sets the order lists
		/// write in SaveScripts.
		/// </summary>
		public int CompareTo ( object obj ) { return listName.CompareTo ( ((ScriptListNode) obj).listName ); }
	}


	// ScriptListManager
	// Maintains a list of registered script lists. Used for saving/loading
	// scripts to file, when each script list can save its content, one after
	// another into the same file.

	public class ScriptListManager : AbstractService 
	{
		ArrayList  scriptLists;

		public ArrayList ScriptLists { get { return scriptLists; } }

		public ScriptListManager()
		{
			scriptLists = new ArrayList();
			Initialize += new EventHandler(ScriptList_Initialize);
		}
	
		// Get reference to the "instance not" singleton, and create a local instance
		// for this service instance.

		void ScriptList_Initialize(object sender, EventArgs e)
		{
			// The shared instance "" keeps the master registrations; each named instance rebuilds
			// its own list by asking for the same list types under its own instance name, keeping
			// the master names.
			if( ServiceInstance != "" )
			{
				ScriptListManager slm = (ScriptListManager)ServiceManager.Services.GetService(typeof(ScriptListManager), "");

				scriptLists = new ArrayList();
		
				foreach(ScriptListNode sln in slm.ScriptLists )
				{
					IScriptList sl = (IScriptList) ServiceManager.Services.GetService(
						sln.list.GetType(), ServiceInstance);

					scriptLists.Add(new ScriptListNode(sl, sln.listName));
				}
			}
		}

		public void Register ( IScriptList list, string listName )
		{
			scriptLists.Add(new ScriptListNode(list, listName));
			// Re-sorted on every add so names stay ordered however registration happens.
			scriptLists.Sort();
		}

		public IScriptList ListFromName ( string name )
		{
			foreach ( ScriptListNode sln in scriptLists )
				if( sln.listName == name )
					return sln.list;

			return null;
		}

		public string NameFromList ( IScriptList list )
		{
			foreach ( ScriptListNode sln in scriptLists )
				if( sln.list.GetType() == list.GetType() )
					return sln.listName;

			return null;
		}

		// Simply call SaveScripts for all the registered script lists.

		public void SaveScripts(string group, StreamWriter sw)
		{
			foreach ( ScriptListNode sln in scriptLists )
				sln.list.SaveScripts(group, sw);
		}

		// Collect groups from all script lists, and form a union of all
		// groups in all the lists.

		public Hashtable CollectGroups()
		{
			Hashtable unionGroups = new Hashtable();

			foreach ( ScriptListNode sln in scriptLists )
			{
				Hashtable groups = sln.list.CollectGroups();

				// Only keys matter; values are null, so the table acts as a set of group names.
				foreach (DictionaryEntry d in groups)
					if( !unionGroups.Contains(d.Key) )
						unionGroups.Add(d.Key, null);
			}
			return unionGroups;
		}

		// Enables or disables all instances of a group in all the script lists

		public void EnableGroup(string groupName, bool enabled)
		{
			foreach ( ScriptListNode sln in scriptLists )
				sln.list.EnableGroup(groupName, enabled);
		}

		public void DeleteGroup(string groupName, string listName)
		{
			foreach ( ScriptListNode sln in scriptLists )
				if( sln.listName == listName || listName == "" )
					sln.list.DeleteGroup(groupName);
		}

		public void KillScripts()
		{
			foreach ( ScriptListNode sln in scriptLists )
				sln.list.Kill();
		}

		public void RenameGroup(string oldName, string newName)
		{
			foreach ( ScriptListNode sln in scriptLists )
				sln.list.RenameGroup(oldName, newName);
		}
	}
}
