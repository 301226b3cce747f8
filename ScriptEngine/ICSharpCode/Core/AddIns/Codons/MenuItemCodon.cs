/*
 * Builds a menu entry from an add-in's "MenuItem" XML node. The attributes read into the private
 * fields drive BuildItem, which does one of three things. It hands off to a submenu builder
 * created from Class, or wraps a created IMenuCommand so clicks reach its Run method, or makes a
 * plain ScriptEngine.SdMenuCommand holding the child items already built. Description, shortcut,
 * enabled and checked settings are then applied to whichever command was made.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Crownwood.Magic.Commands;
using ICSharpCode.Core.AddIns;
using Crownwood.Magic.Menus;
using System.Reflection;
using ICSharpCode.Core.AddIns.Conditions;

namespace ICSharpCode.Core.AddIns.Codons
{
	[CodonName("MenuItem")]
	public class MenuItemCodon :  AbstractCodon
	{
		public string Link {
			get {
				return link;
			}
			set {
				link = value;
			}
		}
		public string Label {
			get {
				return label;
			}
			set {
				label = value;
			}
		}
		public string Description {
			get {
				return description;
			}
			set {
				description = value;
			}
		}
		public string Icon {
			get {
				return icon;
			}
			set {
				icon = value;
			}
		}
		public string Shortcut {
			get {
				return shortcut;
			}
			set {
				shortcut = value;
			}
		}
		public string Enabled {
			get {
				return enabled;
			}
			set {
				enabled = value;
			}
		}
		public string Checked {
			get {
				return check;
			}
			set {
				check = value;
			}
		}
		
		/// <summary>
		/// Each field is filled from the XML attribute named above it; only label must be present,
		/// and the others stay null when missing and are skipped in BuildItem.
		/// </summary>
		[XmlMemberAttribute("label", IsRequired = true)]
		string label     = null;
		[XmlMemberAttribute("description")]
		string description = null;
		[XmlMemberAttribute("shortcut")]
		string shortcut  = null;
		[XmlMemberAttribute("icon")]
		string icon = null;
		[XmlMemberAttribute("link")]
		string link = null;
		[XmlMemberAttribute("enabled")]
		string enabled = null;
		[XmlMemberAttribute("checked")]
		string check = null;
		
		/// <summary>
		/// Sets the command's Owner once when built, then forwards each menu click, with its sender
		/// and arguments, to the command's Run.
		/// </summary>
		class MenuEventHandler 
		{
			IMenuCommand action;
			public MenuEventHandler(object owner, IMenuCommand action)
			{
				this.action = action;
				this.action.Owner = owner;
			}
			public void Execute(object sender, EventArgs e)
			{
				action.Run(sender, e);
			}
		}
		
		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{

			ScriptEngine.SdMenuCommand menuCommand = null;
			
		    // A class is only created when Link is null; an ISubmenuBuilder's result is returned
		    // at once, so none of the settings below apply to it.
		    if (Link == null) {
				object item = null;
				if (Class != null) {
					item = this.AddIn.CreateObject(Class);
				}
				if (item != null) {
					if (item is ISubmenuBuilder) {
						return ((ISubmenuBuilder)item).BuildSubmenu(owner);
						
					} else if (item is IMenuCommand) {
						menuCommand = new ScriptEngine.SdMenuCommand(Label, new EventHandler(new MenuEventHandler(owner, (IMenuCommand)item).Execute), ID);
					}
				}
			}
			
			if (menuCommand == null) {
				menuCommand = new ScriptEngine.SdMenuCommand(Label, ID);
				if (subItems != null && subItems.Count > 0) {
					foreach (object subItem in subItems) {
						// Each child is either one MenuCommand or an array of them; any other type
						// fails the cast and throws.
						if (subItem is MenuCommand) {
							menuCommand.MenuCommands.Add((MenuCommand)subItem);
						} else {
							menuCommand.MenuCommands.AddRange((MenuCommand[])subItem);
						}
					}
				}
			}
			
			System.Diagnostics.Debug.Assert(menuCommand != null);
			
			menuCommand.Description = description;
			if (Shortcut != null) {
				try {
					// The shortcut text is looked up as a field name of the Shortcut enum, so
					// "CtrlS" gives Shortcut.CtrlS; an unknown name throws and falls back to
					// Shortcut.None.
					menuCommand.Shortcut = (System.Windows.Forms.Shortcut)System.Windows.Forms.Shortcut.F1.GetType().InvokeMember(Shortcut, BindingFlags.GetField, null, System.Windows.Forms.Shortcut.F1, new object[] {});
				} catch (Exception) {
					menuCommand.Shortcut = System.Windows.Forms.Shortcut.None;
				}
			}
			// Only the exact lowercase "true" turns these on; "True" sets them false, and a
			// missing attribute leaves the command's default.
			if (Enabled != null) menuCommand.Enabled = (Enabled == "true");
			if (Checked != null) menuCommand.Checked = (Checked == "true");
			return menuCommand;
		}
	}
}
