using System;
using ICSharpCode.Core.AddIns.Codons;

namespace ScriptEngine
{
	/// <summary>
	/// Base of the main menu's commands: the menu item codon sets Owner, reads the state and calls
	/// Run when the item is clicked.
	/// </summary>
	public abstract class AbstractMenuCommand : IMenuCommand
	{
		bool isEnabled = true;
		bool isChecked = false;
		object owner = null;

		public virtual bool IsEnabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public virtual bool IsChecked
		{
			get { return isChecked; }
			set { isChecked = value; }
		}

		public virtual object Owner
		{
			get { return owner; }
			set { owner = value; }
		}

		public abstract void Run(object sender, EventArgs e);
	}
}
