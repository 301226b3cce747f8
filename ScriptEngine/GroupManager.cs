using System;
using System.Collections;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Per-session keeper of script groups. The groups themselves are gathered from the session's
	/// script lists (through its ScriptListManager); this class adds the groups registered while
	/// still empty, which groups are disabled, the notes kept for each group, and the group new
	/// items go to when they name none ("#defgroup name" sets it).
	/// </summary>
	public class GroupManager : AbstractService
	{
		string defaultGroup;
		ArrayList groupList;
		Hashtable emptyGroups;
		Hashtable disabledGroups;
		Hashtable groupComments;

		public GroupManager()
		{
			defaultGroup = "";
			groupList = new ArrayList();
			emptyGroups = new Hashtable();
			disabledGroups = new Hashtable();
			groupComments = new Hashtable();
		}

		/// <summary>
		/// Group given to items added without one; "" leaves them ungrouped.
		/// </summary>
		public string DefaultGroup
		{
			get { return defaultGroup; }
			set { defaultGroup = value; }
		}

		/// <summary>
		/// Group names, sorted, as of the last RefreshGroupList.
		/// </summary>
		public ArrayList GroupList
		{
			get { return groupList; }
		}

		ScriptListManager Lists
		{
			get { return (ScriptListManager)GetSessionService(typeof(ScriptListManager)); }
		}

		/// <summary>
		/// Rebuilds GroupList from the groups of every script list plus the registered empty ones.
		/// </summary>
		public void RefreshGroupList()
		{
			Hashtable groups = Lists.CollectGroups();

			foreach (string group in emptyGroups.Keys)
				if (!groups.Contains(group))
					groups.Add(group, null);

			ArrayList list = new ArrayList(groups.Keys);
			list.Sort();
			groupList = list;
		}

		public bool Contains(string group)
		{
			return groupList.Contains(group);
		}

		/// <summary>
		/// Groups are enabled unless disabled by EnableGroup, so "" (no group) is always enabled.
		/// </summary>
		public bool IsGroupEnabled(string group)
		{
			return !disabledGroups.Contains(group);
		}

		public void EnableGroup(string group, bool enabled)
		{
			if (enabled)
				disabledGroups.Remove(group);
			else
				disabledGroups[group] = null;

			Lists.EnableGroup(group, enabled);
		}

		/// <summary>
		/// Makes a group that has no items yet, so items can be put into it.
		/// </summary>
		public void RegisterEmptyGroup(string group)
		{
			emptyGroups[group] = null;
			RefreshGroupList();
		}

		/// <summary>
		/// The group's state moves with it: disabled flag, notes, empty registration.
		/// </summary>
		public void RenameGroup(string oldName, string newName)
		{
			Lists.RenameGroup(oldName, newName);

			if (emptyGroups.Contains(oldName))
			{
				emptyGroups.Remove(oldName);
				emptyGroups[newName] = null;
			}
			if (disabledGroups.Contains(oldName))
			{
				disabledGroups.Remove(oldName);
				disabledGroups[newName] = null;
			}
			if (groupComments.Contains(oldName))
			{
				groupComments[newName] = groupComments[oldName];
				groupComments.Remove(oldName);
			}
			RefreshGroupList();
		}

		/// <summary>
		/// Deletes the group's items from the named list, or from every list when listName is "";
		/// only the latter forgets the group itself.
		/// </summary>
		public void DeleteGroup(string group, string listName)
		{
			Lists.DeleteGroup(group, listName);

			if (listName == "")
			{
				emptyGroups.Remove(group);
				disabledGroups.Remove(group);
				groupComments.Remove(group);
			}
			RefreshGroupList();
		}

		public string GetGroupComments(string group)
		{
			string comments = (string)groupComments[group];
			return comments == null ? "" : comments;
		}

		public void SetGroupComments(string group, string comments)
		{
			groupComments[group] = comments;
		}
	}
}
