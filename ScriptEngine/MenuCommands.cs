/*
 * Menu commands whose Run methods look up the WorkBench service when invoked and then close the
 * active instance's log, show or hide the tabs, or open the About box modally.
 */
using System;
using System.Windows.Forms;
using Crownwood.Magic.Commands;
using ICSharpCode.Core.AddIns;
using Crownwood.Magic.Menus;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Menu command that turns logging off for the current session.
	/// </summary>
	internal class MenuUnLog : AbstractMenuCommand
	{
		public override void Run(object sender, System.EventArgs e)
		{
					WorkBench workBench=(WorkBench) ServiceManager.Services.GetService(typeof(WorkBench));

					// Log and Interpreter are looked up per instance, keyed by
					// workBench.CurrentInstance(), so only the active instance's session is
					// affected; a service of another type makes the cast throw.
					Log log=(Log) ServiceManager.Services.GetService(typeof(Log),workBench.CurrentInstance());
					log.CloseLogFile();

					Interpreter interpreter=(Interpreter)ServiceManager.Services.GetService(typeof(Interpreter),workBench.CurrentInstance());
					// The notice is sent to the same instance's interpreter, after CloseLogFile
					// has run.
					interpreter.Display("#logging turned off.\r\n");
		}
	}

	// MenuShowTabs ///////////////////////////////////////////////
	internal class MenuShowTabs : AbstractMenuCommand
		{
		public override void Run(object sender, System.EventArgs e)
			{
			WorkBench workBench=(WorkBench) ServiceManager.Services.GetService(typeof(WorkBench));
			// This argument is the only difference from MenuHideTabs, which passes false to the
			// same call.
			workBench.ShowTabs(true);
			}
		}

	// MenuHideTabs ///////////////////////////////////////////////
	internal class MenuHideTabs : AbstractMenuCommand
		{
		public override void Run(object sender, System.EventArgs e)
			{
			WorkBench workBench=(WorkBench) ServiceManager.Services.GetService(typeof(WorkBench));
			workBench.ShowTabs(false);
			}
		}

	// MenuAbout: shows the About box ///////////////////////////////
	internal class MenuAbout : AbstractMenuCommand
		{
		public override void Run(object sender, System.EventArgs e)
			{
			// ShowDialog makes the box modal, so Run returns only after the user closes it.
			new AboutDialog().ShowDialog();
			}
		}

}
