using Crownwood.Magic.Menus;

namespace ICSharpCode.Core.AddIns.Codons
{
	/// <summary>
	/// This interface represents a Menucommand that has a state (enabled/checked etc.)
	/// </summary>
	public interface IMenuCommand : ICommand
	{
		/// <summary>
		/// Returns true, if the command in the menu is enabled, false otherwise
		/// </summary>
		bool IsEnabled {
			// Menu state is writable so the command can update it itself.
			get;
			set;
		}
		/// <summary>
		/// Returns true, if the command in the menu is checked, false otherwise
		/// </summary>
		bool IsChecked  {
			get;
			set;
		}
	}
	
	public interface ISubmenuBuilder
	{
		/// <summary>
		/// Builds the menu entries for a submenu on demand; owner is the object the menu acts on.
		/// </summary>
		MenuCommand[] BuildSubmenu(object owner);
	}
}
