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
			MenuManager menuManager = (MenuManager) ServiceManager.Services.GetService(typeof(MenuManager));
			menuManager.AddItem(id, this);
		}
		
		public SdMenuCommand(string label, EventHandler handler, string id) 
			: base(label, handler)
		{
			MenuManager menuManager = (MenuManager) ServiceManager.Services.GetService(typeof(MenuManager));
			menuManager.AddItem(id, this);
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

		public void	AddItem(string id, SdMenuCommand command )
		{
			menuIndex.Add(id, command);
		}

		public MenuCommand Menu(string id)
		{
			// Hashtable returns null for an unknown id, which Enable and Check then ignore.
			return (MenuCommand)menuIndex[id];
		}

		public void Enable(string id, bool enabled)
		{
			MenuCommand command = Menu(id);

			if( command != null)
				command.Enabled = enabled;
		}

		public void Check(string id, bool check)
		{
			MenuCommand command = Menu(id);

			if( command != null)
				command.Checked = check;
		}

		public string Id(SdMenuCommand command)
		{
			foreach(DictionaryEntry entry in menuIndex)
				if( (SdMenuCommand)entry.Value == command)
					return (string)entry.Key;
			// Empty string, not null, when the command was never registered.
			return "";
		}
	}
}
