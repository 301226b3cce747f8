using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ICSharpCode.Core.Services;

namespace ConnectionHandler
{
	/// <summary>
	/// Menu item to pop-up the Connect dialog
	/// </summary>
	/// <remarks>
	/// Add-on specific commands are a sub-class of ScriptEngine.AbstractMenuCommand.  When
	/// the user selects the menu item, its Run method is invoked.
	/// Currently, there can be only one menu per class.
	/// </remarks>
	
	class MenuConnect : ScriptEngine.AbstractMenuCommand
	{
		/// <summary>
		/// Handle the menu selected event
		/// </summary>
		public override void Run(object sender, EventArgs e)
		{
	        // The dialog is modal, so Run returns only after it closes.
	        using (ConnectionHandler dialog = new ConnectionHandler())
	            dialog.ShowDialog();
		}
	}
}
