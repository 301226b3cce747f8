/*
 * Keeps a list of named scripts that take effect as soon as they are stored. The "script" command
 * adds an item, which is applied right after the base list stores it, and "unscript" removes one,
 * unapplying it first. Editing through the property dialog rebuilds groups, signals a list change,
 * then applies the item again.
 */
using System;
using System.Windows.Forms;

namespace ScriptEngine
{
	public class PersistentScriptList : ExtendedScriptList, ICommand
	{
		public PersistentScriptList() : base()
		{
		}

		// ICommand methods
		public void ProcessCommand(string verb, string args, string session)
		{
			// Any other verb is ignored.
			if (verb=="script")
				base.AddCommand(args, "script", new PersistentScriptItem(this));
			else if (verb=="unscript")
				base.UnaddCommand(args, "a script");
		}

		protected override void AddItem(ExtendedScriptItem newitem, string left, string right, string group, int type)
		{
			// The script name is cut at its first space, so "foo bar" is stored as "foo".
			left=left.Trim();
			if (left.IndexOf(' ')>0) 
				left=left.Substring(0, left.IndexOf(' '));
			base.AddItem(newitem, left, right, group, type);
			((PersistentScriptItem)newitem).Apply();
		}

		/// <summary>
		/// UnApply runs before the base removal, while the item is still listed.
		/// </summary>
		protected override void RemoveItem(AbstractScriptItem item)
		{
			((PersistentScriptItem)item).UnApply();
			base.RemoveItem(item);
		}

		public override AbstractScriptItem NewItem()
		{
			return new PersistentScriptItem(this);
		}

		public override string PropertyDialogStrings()
		{
			return "Script Item|Script Name|Script Commands";
		}

		public override bool PropertyDialog(AbstractScriptItem it)
		{
			PersistentScriptItem scriptItem=(PersistentScriptItem)it;
			ExtendedScriptDialog form = new ExtendedScriptDialog(scriptItem);
			// On Cancel nothing is rebuilt or reapplied, and false is returned.
			if (form.ShowDialog()==DialogResult.OK)
			{
				RebuildGroups();
				interpreter.OnListChanged();
				// Re-applying after an edit restarts the script with the changed code.
				scriptItem.Apply();
				return true;
			}
			else
				return false;
		}
	}
}
