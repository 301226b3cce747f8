// Stand-in for the library's menus: menu commands and their collections, the menu bar control and
// the context (popup) menu, shown with the Windows Forms MenuStrip and ContextMenu.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Menus
{
	/// <summary>
	/// How a menu opens. This stand-in always uses the system's way.
	/// </summary>
	public enum Animation
	{
		System
	}

	/// <summary>
	/// One menu entry: its text ("-" makes a separator), state, shortcut and sub-entries. Click is
	/// raised, with the command as sender, when the user chooses an entry that has no sub-entries.
	/// </summary>
	public class MenuCommand
	{
		string text;
		string description;
		Shortcut shortcut = Shortcut.None;
		bool enabled = true;
		bool isChecked;
		object tag;
		MenuCommandCollection menuCommands = new MenuCommandCollection();

		public event EventHandler Click;

		// Raised when a shown property changes, so that menu items built from it follow.
		internal event EventHandler Changed;

		public MenuCommand(string text)
		{
			this.text = text;
		}

		public MenuCommand(string text, EventHandler clickHandler) : this(text)
		{
			Click += clickHandler;
		}

		public string Text
		{
			get { return text; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; OnChanged(); }
		}

		public Shortcut Shortcut
		{
			get { return shortcut; }
			set { shortcut = value; OnChanged(); }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; OnChanged(); }
		}

		public bool Checked
		{
			get { return isChecked; }
			set { isChecked = value; OnChanged(); }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public MenuCommandCollection MenuCommands
		{
			get { return menuCommands; }
		}

		internal void OnClick(EventArgs e)
		{
			if(Click != null)
				Click(this, e);
		}

		void OnChanged()
		{
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// An ordered list of menu commands.
	/// </summary>
	public class MenuCommandCollection : CollectionBase
	{
		// Raised when commands are added or removed, so that a shown menu is rebuilt.
		internal event EventHandler Changed;

		public MenuCommand Add(MenuCommand command)
		{
			List.Add(command);
			return command;
		}

		public void AddRange(MenuCommand[] commands)
		{
			InnerList.AddRange(commands);
			OnChanged();
		}

		public bool Contains(MenuCommand command)
		{
			return List.Contains(command);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			OnChanged();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			OnChanged();
		}

		protected override void OnClearComplete()
		{
			OnChanged();
		}

		void OnChanged()
		{
			if(Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Builds the menu bar's items from menu commands and keeps them in step with later changes of
	/// the commands (structureChanged is called when entries are added or removed) until Detach.
	/// </summary>
	internal class MenuItemBuilder
	{
		EventHandler structureChanged;
		ArrayList undo = new ArrayList();

		public MenuItemBuilder(EventHandler structureChanged)
		{
			this.structureChanged = structureChanged;
		}

		public void Fill(ToolStripItemCollection items, MenuCommandCollection commands)
		{
			Watch(commands);
			foreach(MenuCommand command in commands)
				items.Add(Item(command));
		}

		public void Detach()
		{
			foreach(MethodInvoker step in undo)
				step();
			undo.Clear();
		}

		void Watch(MenuCommandCollection commands)
		{
			commands.Changed += structureChanged;
			undo.Add((MethodInvoker)delegate { commands.Changed -= structureChanged; });
		}

		ToolStripItem Item(MenuCommand command)
		{
			if(command.Text == "-")
				return new ToolStripSeparator();

			ToolStripMenuItem item = new ToolStripMenuItem(command.Text);
			Show(item, command);
			EventHandler changed = delegate { Show(item, command); };
			command.Changed += changed;
			undo.Add((MethodInvoker)delegate { command.Changed -= changed; });

			if(command.MenuCommands.Count > 0)
				Fill(item.DropDownItems, command.MenuCommands);
			else
				{
				Watch(command.MenuCommands);
				item.Click += delegate { command.OnClick(EventArgs.Empty); };
				}
			return item;
		}

		static void Show(ToolStripMenuItem item, MenuCommand command)
		{
			item.Enabled = command.Enabled;
			item.Checked = command.Checked;
			item.ShortcutKeys = (Keys)command.Shortcut;
			item.ToolTipText = command.Description;
		}
	}

	/// <summary>
	/// The menu bar: shows MenuCommands as the form's menu and runs a command's Click when the user
	/// chooses it. Style, AnimateStyle, AnimateTime, Direction and HighlightTextColor are kept but
	/// the bar is always drawn the Windows Forms way.
	/// </summary>
	public class MenuControl : MenuStrip
	{
		MenuCommandCollection menuCommands = new MenuCommandCollection();
		MenuItemBuilder builder;
		VisualStyle style;
		Animation animateStyle;
		int animateTime;
		Direction direction;
		Color highlightTextColor;

		public MenuControl()
		{
			menuCommands.Changed += new EventHandler(Rebuild);
		}

		public MenuCommandCollection MenuCommands
		{
			get { return menuCommands; }
		}

		public VisualStyle Style
		{
			get { return style; }
			set { style = value; }
		}

		public Animation AnimateStyle
		{
			get { return animateStyle; }
			set { animateStyle = value; }
		}

		public int AnimateTime
		{
			get { return animateTime; }
			set { animateTime = value; }
		}

		public Direction Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		public Color HighlightTextColor
		{
			get { return highlightTextColor; }
			set { highlightTextColor = value; }
		}

		void Rebuild(object sender, EventArgs e)
		{
			if(builder != null)
				builder.Detach();
			Items.Clear();
			builder = new MenuItemBuilder(new EventHandler(Rebuild));
			builder.Fill(Items, menuCommands);
		}
	}

	/// <summary>
	/// A context menu of MenuCommands shown at a point of the screen, with a Windows Forms
	/// ContextMenu.
	/// </summary>
	public class PopupMenu
	{
		delegate void ChosenHandler(MenuCommand command);

		MenuCommandCollection menuCommands = new MenuCommandCollection();

		public MenuCommandCollection MenuCommands
		{
			get { return menuCommands; }
		}

		/// <summary>
		/// Shows the menu and waits until it closes. Returns the command the user chose (an entry
		/// of a submenu too), after raising its Click, or null when the menu was dismissed.
		/// </summary>
		public MenuCommand TrackPopup(Point screenPos)
		{
			Control owner = Form.ActiveForm;
			if(owner == null && Application.OpenForms.Count > 0)
				owner = Application.OpenForms[0];
			if(menuCommands.Count == 0 || owner == null)
				return null;

			MenuCommand chosen = null;
			using(ContextMenu menu = new ContextMenu())
				{
				Fill(menu.MenuItems, menuCommands, delegate(MenuCommand command) { chosen = command; });
				menu.Show(owner, owner.PointToClient(screenPos));
				// Where the choice arrives as a message after the menu has closed.
				Application.DoEvents();
				}

			if(chosen != null)
				chosen.OnClick(EventArgs.Empty);
			return chosen;
		}

		static void Fill(Menu.MenuItemCollection items, MenuCommandCollection commands, ChosenHandler chosen)
		{
			foreach(MenuCommand command in commands)
				{
				MenuItem item = new MenuItem(command.Text);
				item.Enabled = command.Enabled;
				item.Checked = command.Checked;
				item.Shortcut = command.Shortcut;
				if(command.MenuCommands.Count > 0)
					Fill(item.MenuItems, command.MenuCommands, chosen);
				else
					{
					MenuCommand leaf = command;
					item.Click += delegate { chosen(leaf); };
					}
				items.Add(item);
				}
		}
	}
}
