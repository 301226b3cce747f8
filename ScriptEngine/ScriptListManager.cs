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
	
		// Get reference to the shared singleton (instance ""), and create a local instance
		// for this service instance.

		void ScriptList_Initialize(object sender, EventArgs e)
		{
			// The shared instance "" keeps the master registrations; each named instance rebuilds
			// its own list by asking for the same list types under its own instance name, keeping
			// the master names.
			if( ServiceInstance != "" )
			{
				ScriptListManager master = (ScriptListManager)ServiceManager.Services.GetService(typeof(ScriptListManager), "");

				scriptLists = new ArrayList();
		
				foreach(ScriptListNode node in master.ScriptLists )
				{
					IScriptList list = (IScriptList) ServiceManager.Services.GetService(
						node.list.GetType(), ServiceInstance);

					scriptLists.Add(new ScriptListNode(list, node.listName));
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
			foreach ( ScriptListNode node in scriptLists )
				if( node.listName == name )
					return node.list;

			return null;
		}

		public string NameFromList ( IScriptList list )
		{
			foreach ( ScriptListNode node in scriptLists )
				if( node.list.GetType() == list.GetType() )
					return node.listName;

			return null;
		}

		// Simply call SaveScripts for all the registered script lists.

		public void SaveScripts(string group, StreamWriter sw)
		{
			foreach ( ScriptListNode node in scriptLists )
				node.list.SaveScripts(group, sw);
		}

		// Collect groups from all script lists, and form a union of all
		// groups in all the lists.

		public Hashtable CollectGroups()
		{
			Hashtable unionGroups = new Hashtable();

			foreach ( ScriptListNode node in scriptLists )
			{
				Hashtable groups = node.list.CollectGroups();

				// Only keys matter; values are null, so the table acts as a set of group names.
				foreach (DictionaryEntry entry in groups)
					if( !unionGroups.Contains(entry.Key) )
						unionGroups.Add(entry.Key, null);
			}
			return unionGroups;
		}

		// Enables or disables all instances of a group in all the script lists

		public void EnableGroup(string groupName, bool enabled)
		{
			foreach ( ScriptListNode node in scriptLists )
				node.list.EnableGroup(groupName, enabled);
		}

		public void DeleteGroup(string groupName, string listName)
		{
			foreach ( ScriptListNode node in scriptLists )
				if( node.listName == listName || listName == "" )
					node.list.DeleteGroup(groupName);
		}

		public void KillScripts()
		{
			foreach ( ScriptListNode node in scriptLists )
				node.list.Kill();
		}

		public void RenameGroup(string oldName, string newName)
		{
			foreach ( ScriptListNode node in scriptLists )
				node.list.RenameGroup(oldName, newName);
		}
	}
}
