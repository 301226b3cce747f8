using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using Crownwood.Magic.Menus;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	// SdMenuCommand
	// Our new and improved version of MenuCommand that allows us to
	// associate an id with the menu item.

	public class SdMenuCommand : MenuCommand
	{
		/// <summary>
		/// Each created command registers itself; a repeated id makes Hashtable.Add throw, so ids
		/// must be unique.
		/// </summary>
		public SdMenuCommand(string label, string id) : base(label)
		{
			MenuManager mm = (MenuManager) ServiceManager.Services.GetService(typeof(MenuManager));
			mm.AddItem(id, this);
		}
		
		public SdMenuCommand(string label, EventHandler handler, string id) 
			: base(label, handler)
		{
			MenuManager mm = (MenuManager) ServiceManager.Services.GetService(typeof(MenuManager));
			mm.AddItem(id, this);
		}
	}

	// This is the class that manages the menu. It is a service. The class SdMenuCommand 
	// uses it to register all created menu items.

	public class MenuManager : AbstractService 
	{
		private Hashtable menuIndex;			// the index by which menu items can be accessed

		public MenuManager()
		{
			menuIndex = new Hashtable();
		}

		public void	AddItem(string id, SdMenuCommand mc )
		{
			menuIndex.Add(id, mc);
		}

		public MenuCommand Menu(string id)
		{
			// Hashtable returns null for an unknown id, which Enable and Check then ignore.
			return (MenuCommand)menuIndex[id];
		}

		public void Enable(string id, bool enabled)
		{
			MenuCommand c = Menu(id);

			if( c != null)
				c.Enabled = enabled;
		}

		public void Check(string id, bool check)
		{
			MenuCommand c = Menu(id);

			if( c != null)
				c.Checked = check;
		}

		public string Id(SdMenuCommand m)
		{
			foreach(DictionaryEntry de in menuIndex)
				if( (SdMenuCommand)de.Value == m)
					return (string)de.Key;
			// Empty string, not null, when the command was never registered.
			return "";
		}
	}
}
