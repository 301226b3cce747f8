using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ICSharpCode.Core.Services;

namespace ConnectionHandler {
	/// <summary>
	/// Menu item to pop-up the settings dialog.
	/// </summary>
	/// <remarks>
	/// Add-on specific commands are a sub-class of ScriptEngine.AbstractMenuCommand.  When
	/// the user selects the menu item, its Run method is invoked.
	/// Currently, there can be only one menu per class.
	/// </remarks>
	
	class MenuSettings : ScriptEngine.AbstractMenuCommand
	{
		/// <summary>
		/// Handle the menu selected event
		/// </summary>
		public override void Run(object sender, EventArgs e)
		{
			// Turn off keyboard events while we have the dialog up
			
			ScriptEngine.KeyboardHook keyboardHook = (ScriptEngine.KeyboardHook)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptEngine.KeyboardHook));
			// The override must be released after Settings returns; an exception from Settings
			// would leave keyboard events off.
			keyboardHook.SetOverride(true);
			
			// run the dialog
			
	    	ScriptEngine.ISession sessionService = (ScriptEngine.ISession)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptEngine.ISession));
			sessionService.Settings();

			// turn key events back on
			
			keyboardHook.SetOverride(false);
		}
	}
}
