/*
 * Keeps a list's items sorted by trigger in scriptList and the group names in use in groupList,
 * and turns brace-delimited commands into adds, listings and removals. Nothing works until the
 * Initialize event has run, because that handler creates both collections and fetches the
 * session's Interpreter, VarList, GroupManager and DebugWindow. Adds go through AddItem, which
 * replaces an item with the same trigger and inserts the new one at its sorted place. Search finds
 * items by exact trigger with a binary search, while SearchWithRegex serves listings and removals
 * by pattern.
 */
using System;
using ICSharpCode.Core.Services;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace ScriptEngine
{
	/// <summary>
	/// Abstract base for a script list. Holds the list of scripts and operations on it,
	/// interpretation of commands.
	/// </summary>
	public abstract class AbstractScriptList : AbstractService, IScriptList
	{
		/// <summary>
		/// Kept in trigger order by AddToList and RebuildGroups; Search's binary search gives wrong
		/// results if that order breaks.
		/// </summary>
		protected ArrayList scriptList;
        /// <summary>
        /// Used as a set of group names: only the keys matter and every value is null.
        /// </summary>
        protected Hashtable groupList;
		public Interpreter interpreter;
        private GroupManager groupManager;
		public VarList varList;
		public Args args;
        public DebugWindow debugWindow;
		
		
		// constructor

		public AbstractScriptList()
		{
			Initialize += new EventHandler(AbstractScriptList_Initialize);
		}
		
		private void AbstractScriptList_Initialize(object sender, EventArgs e)
		{
			scriptList = new ArrayList();
            groupList = new Hashtable();
			args = new Args();
			interpreter = (Interpreter)GetSessionService(typeof(Interpreter));
			varList = (VarList)GetSessionService(typeof(VarList));
            groupManager = (GroupManager)GetSessionService(typeof(GroupManager));
            debugWindow = (DebugWindow)GetSessionService(typeof(DebugWindow));
        }

		/// <summary>
		/// Each concrete list returns a fresh item of its own item type owned by this list;
		/// AddNewWithDefaults fills it through the property dialog.
		/// </summary>
		public abstract AbstractScriptItem NewItem();


		/// <summary>
		/// Return all the items that match the id and regular expression.
		/// </summary>
		/// <param name="name">Pattern to search with</param>
		/// <returns>Items matching the pattern</returns>
		protected ArrayList SearchWithRegex(string name)
		{
			Regex regex;
			Match match;
			bool beginsWith = false;
			ArrayList retval = new ArrayList();

			// A trailing '*' turns the pattern into a prefix match, so "foo*" becomes "^foo.*". A
			// lone "*" is too short to strip and matches only the literal trigger "*".
			if (name.Length > 1 && name[name.Length - 1] == '*')
			{
				name = name.Substring(0, name.Length-1);
				beginsWith = true;
			}
			// Escape the special chars of the literal string and
			// surround with ^$ to make it a whole-word match
			name = "^" + Regex.Escape(name);
            // Length is 1 only when the pattern was empty: "" becomes "^.*" and matches every
            // item, which is how an empty pattern lists everything. "foo" becomes "^foo$", an
            // exact match.
            if (beginsWith || name.Length == 1)
                name += ".*";
            else
                name += "$";

			try
			{
				regex = new Regex(name);
				foreach (AbstractScriptItem item in scriptList)
				{
					match = regex.Match(item.Trigger);
					if (match.Success)
						retval.Add(item);
				}
			}
			catch
			{
				// If the regex don't work, return empty result.
				return retval;
			}

			return retval;
		}

		/// <summary>
		/// Adding a trigger that already exists replaces the old item instead of failing in
		/// AddToList. An empty group falls back to GroupManager.DefaultGroup, and the item starts
		/// enabled when its group is "(ungrouped)" or is enabled in the GroupManager.
		/// </summary>
		public virtual void AddItem(AbstractScriptItem newitem, string left, string right, string group)
		{
			AbstractScriptItem item = Search(left);

			if (item != null)
            {
				RemoveFromList(item);
            }

            if (group == "")
                group = groupManager.DefaultGroup;

            newitem.Set(left, right, group, group == "(ungrouped)" || groupManager.IsGroupEnabled(group));
			AddToList(newitem);

            // try to wake up anyone waiting on an event.
            interpreter.OnListChanged();
		}

		private void AddToList(AbstractScriptItem item)
		{
            // BinarySearch compares through CompareTo, so only triggers count. A negative result
            // is the complement of the insertion point: with triggers [a, c], adding b returns ~1,
            // and ~index puts b at 1. A non-negative result means the trigger is taken.
            int index = scriptList.BinarySearch(item);
            if (index >= 0)
                throw (new ArgumentException("List already contains an item with this name"));

            index = ~index;
            scriptList.Insert(index, item);

			if (item.Group != "" && !groupList.Contains(item.Group))
                groupList.Add(item.Group, null);
		}

        protected virtual void RemoveFromList(AbstractScriptItem item)
        {
            // Besides removing the item, this re-sorts the list and records groups through
            // RebuildGroups.
            scriptList.Remove(item);
            RebuildGroups();
        }

        public void RebuildGroups()
        {
            // A dialog may have renamed an item in place; Search's binary search needs the order.
            scriptList.Sort();
            // Groups are only added here; a name no item uses any more stays in groupList.
            foreach (AbstractScriptItem item in scriptList)
                if (item.Group != "" && !groupList.Contains(item.Group))
                    groupList.Add(item.Group, null);
        }

		public virtual AbstractScriptItem Search(string key)
		{
            // FindItem carries only the key as its trigger, so it compares like a real item. Only
            // an exact trigger is found; patterns go through SearchWithRegex.
            FindItem searchKey = new FindItem(key);
            int index = scriptList.BinarySearch(searchKey);
			if (index < 0)
				return null;
			return (AbstractScriptItem)scriptList[index];
		}

		protected string Pluralise(string verb)
		{
			// "action" gives "actions" and "alias" gives "aliases"; an empty verb comes back
			// unchanged.
			if (verb.Length < 1)
				return verb;
			if (verb[verb.Length - 1] == 's')
				return verb + "es";
			else
				return verb + "s";
		}

		protected virtual void AddCommand(string args, string descVerb, AbstractScriptItem newitem)
		{
			string trigger, payload, groupArg, group = "";

            // Each GetArgInBraces call consumes one argument from args, so the order trigger,
            // payload, group matters.
            trigger = interpreter.GetArgInBraces(ref args, false);
            payload = interpreter.GetArgInBraces(ref args, true);
            groupArg = interpreter.GetArgInBraces(ref args, true);

            // An empty payload turns the command into a listing with the trigger as search
            // pattern, so a trigger of "foo*" lists every trigger starting with foo.
            if (payload == "")
				ListCommand(trigger, descVerb);
			else
			{
                // "G|combat" sets group "combat"; a bare "G|" or any other third argument is
                // ignored, and AddItem then uses the default group.
                if (groupArg.Length > 2 && groupArg[0] == 'G' &&  groupArg[1] == '|')
                    group = groupArg.Substring(2);
                
                AddItem(newitem, trigger, payload, group);
				interpreter.OptionalDisplay("#Ok. {" + trigger + "} now " + Pluralise(descVerb) + " {" + payload + "}.\r\n");
			}
		}

        public virtual String DefaultPayload()
        {
            return "";
        }

        protected void AddSimpleCommand(string args, string descVerb, AbstractScriptItem newitem)
        {
            string trigger, groupArg, group = "";


            trigger = interpreter.GetArgInBraces(ref args, false);
            groupArg = interpreter.GetArgInBraces(ref args, true);
            
            // With no trigger every item is listed, since an empty pattern matches all.
            if (trigger == "")
                ListCommand(trigger, descVerb);
            else
            {
                if (groupArg.Length > 2 && groupArg[0] == 'G' && groupArg[1] == '|')
                    group = groupArg.Substring(2);

                AddItem(newitem, trigger, "", group);
                interpreter.OptionalDisplay("#Ok. {" + trigger + "} is now " + descVerb + "ed\r\n");
            }
        }

		protected void ListCommand(string pattern, string descVerb)
		{
            bool found = false;
            string line = "";

			// Items come out in trigger order; the header is printed only before the first one,
			// and the trailing blank line is always written.
			ArrayList defs = SearchWithRegex(pattern);

			foreach (AbstractScriptItem item in defs)
			{
				if (!found)
				{
					interpreter.Display("#Defined " + Pluralise(descVerb) + ":\r\n");
                    found = true;
				}
                if (item.Payload != "")
                    line = "{" + item.Trigger + "} --> {" + item.Payload + "}";
                else
                    line = "{" + item.Trigger + "}";

                if (item.Group != "")
                    line += " {G|" + item.Group + "}\r\n";
                else
                    line += "\r\n";

                interpreter.Display(line);
			}
			if (!found)
				interpreter.OptionalDisplay("#That " + descVerb + " is not defined.\r\n");
			interpreter.Display("\r\n");
		}

        public void UnaddCommand(string args, string descVerb)
		{
			bool found = false;

			string trigger = interpreter.GetArgInBraces(ref args, false);
			ArrayList toRemove = SearchWithRegex(trigger);

            // A blank trigger removes nothing; the search has already run, but its result is
            // dropped.
            if (trigger.Trim() == "")
                return;

			foreach (AbstractScriptItem item in toRemove)
			{
				found = true;
				// RemoveItem only takes the item out of scriptList; its group name stays in
				// groupList.
				RemoveItem(item);
                // An empty descVerb makes the removal silent.
                if (descVerb != "")
                    interpreter.OptionalDisplay("#Ok. {" + item.Trigger + "} is no longer " + descVerb + ".\r\n");
			}
			if (found)
            {
                // Listeners are told once, after every match is gone.
                interpreter.OnListChanged();
            }
            else
				if (descVerb != "")
                    interpreter.OptionalDisplay("#No match(es) found for {" + trigger + "}\r\n");

            if (descVerb != "")
                interpreter.OptionalDisplay("\r\n");
        }

        protected virtual void RemoveItem(AbstractScriptItem item)
        {
            scriptList.Remove(item);
        }

        public virtual string PropertyDialogStrings()
        {
            return "Script Item|Trigger|Payload";
        }

		/// <summary>
		/// Writes only items whose group equals the argument, in trigger order; each item's
		/// SaveItem picks the line format, and the base one writes nothing.
		/// </summary>
		public virtual void SaveScripts(string group, StreamWriter sw)
		{
			foreach (AbstractScriptItem item in scriptList)
                if (item.Group == group)
    				item.SaveItem(sw);
		}

        public virtual Hashtable CollectGroups()
        {
            // Returns a copy, so callers may change it without touching groupList.
            return new Hashtable(groupList);
        }

        public Hashtable GetElements()
        {
            Hashtable retval = new Hashtable();

            foreach (AbstractScriptItem item in scriptList)
            {
                // Hashtable.Add throws if two items share a trigger.
                retval.Add(item.Trigger, item);
            }

            return retval;
        }

        /// <summary>
        /// Sets Enabled on every item whose group equals the argument.
        /// </summary>
        public void EnableGroup(string group, bool enabled)
        {
            bool enabledSomething = false;

            foreach (AbstractScriptItem item in scriptList)
            {
                if (item.Group == group)
                {
                    enabledSomething = true;
                    item.Enabled = enabled;
                }
                if (enabledSomething)
                    interpreter.OnListChanged();
            }
        }

        public void DeleteGroup(string group)
        {
            bool deletedSomething = false;
            
            // Items are removed from scriptList inside the loop, and ArrayList's own enumerator
            // would throw after the first removal, so the loop walks IterIsolate instead.
            foreach (AbstractScriptItem item in new Iterators.IterIsolate(scriptList))
            {
                // "(ungrouped)" also removes items whose group name is empty.
                if (item.Group == group || (item.Group=="" && group=="(ungrouped)"))
                {
                    scriptList.Remove(item);
                    deletedSomething = true;
                }
            }

            if (deletedSomething) 
            {
                // The group name is dropped only when at least one item was deleted.
                groupList.Remove(group);
                interpreter.OnListChanged();
            }
        }

        public void AddNewWithDefaults(string group)
        {
            AbstractScriptItem item = NewItem();
            item.Group = group;
            item.Enabled = group == "(ungrouped)" || groupManager.IsGroupEnabled(group);
            // The item joins the list only if the dialog returns OK, with the same enabled rule as
            // AddItem.
            if (PropertyDialog(item))
            {
                AddToList(item);
                interpreter.OnListChanged();
            }
        }

        public virtual bool PropertyDialog(AbstractScriptItem item)
        {
            // The dialog edits the item in place and can change its trigger, which is why
            // RebuildGroups re-sorts before any further Search.
            ScriptItemDialog dialog = new ScriptItemDialog(item);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
            	RebuildGroups();
                interpreter.OnListChanged();
                return true;
            }
            return false;
        }

        public void Kill()
        {
            // Both collections are replaced, clearing every item and group at once.
            scriptList = new ArrayList();
            groupList = new Hashtable();
            interpreter.OnListChanged();
        }

        /// <summary>
        /// Renames the group on every item in it, then swaps the name in groupList.
        /// </summary>
        public void RenameGroup(string oldName, string newName)
        {
            foreach (AbstractScriptItem item in scriptList)
                if (item.Group == oldName)
                    item.Group = newName;
            groupList.Add(newName, null);
            groupList.Remove(oldName);
        }

        /// <summary>
        /// A search key only: it sets the trigger directly and has no parent list.
        /// </summary>
        private class FindItem : AbstractScriptItem
        {
            public FindItem(string key) : base(null)
            {
                trigger = key;
            }
        }
	}
}
