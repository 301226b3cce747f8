// Stand-in for the library's common enumerations: the drawing style of its controls and the
// direction a menu bar is laid out in.
using System;

namespace Crownwood.Magic.Common
{
	/// <summary>
	/// Drawing style of the menu bar and docking windows. This stand-in draws only one style.
	/// </summary>
	public enum VisualStyle
	{
		IDE
	}

	/// <summary>
	/// Direction in which the items of a menu bar are laid out.
	/// </summary>
	public enum Direction
	{
		Horizontal
	}
}
