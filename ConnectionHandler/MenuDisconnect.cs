using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ICSharpCode.Core.Services;

namespace ConnectionHandler {
	/// <summary>
	/// Menu item to disconnect from the MUD.
	/// </summary>
	/// <remarks>
	/// Add-on specific commands are a sub-class of ScriptEngine.AbstractMenuCommand.  When
	/// the user selects the menu item, its Run method is invoked.
	/// Currently, there can be only one menu per class.
	/// </remarks>
	
	class MenuDisconnect : ScriptEngine.AbstractMenuCommand
	{
		/// <summary>
		/// Handle the menu selected event
		/// </summary>
		public override void Run(object sender, EventArgs e)
		{
			ScriptEngine.ISession sessionService = (ScriptEngine.ISession)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptEngine.ISession));
			ScriptEngine.WorkBench workbench = (ScriptEngine.WorkBench)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptEngine.WorkBench));
			
			// if we are set up for auto-login, turn it off or we'll automatically reconnect
			
			LogonService logonService = (LogonService)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(LogonService), workbench.CurrentInstance());
			// Disable must come before Disconnect: the disconnect handler reconnects unless the
			// state is Disabled.
			logonService.Disable();
			
	    	// disconnect the mud
	    	
	    	sessionService.Disconnect(workbench.CurrentInstance());
		}
	}
}
