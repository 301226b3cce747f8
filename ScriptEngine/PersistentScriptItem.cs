/*
 * A script item saved as a #script line. Apply ends any earlier run, then runs the compiled code
 * with a fresh Wintin through a ScriptRunner.
 */
using System;
using System.Windows.Forms;
using CSScriptLibrary;

namespace ScriptEngine
{
	public class PersistentScriptItem : ExtendedScriptItem
	{
		ScriptRunner scriptRunner;

		public PersistentScriptItem(AbstractScriptList parent) : base(parent)
		{
			wintin=null;
		}
		
		public override void SaveItem(System.IO.StreamWriter sw)
		{
			sw.Write("#script "+FormatSaveItem()+"\r\n");
		}
		
		public void UnApply()
		{
			if (scriptRunner!=null)
				scriptRunner.EndScript();
		}

		public void Apply()
		{
			UnApply();
			if (compiledCode!=null)
			{
	 	 		try
				{
		 			Wintin myWintin=new Wintin(parent.ServiceInstance, trigger);
					myWintin.Setup(false, "", null);
					scriptRunner = new ScriptRunner(myWintin, compiledCode);
					scriptRunner.RunScript();
				}
				catch(Exception e)
				{
					parent.interpreter.DisplayError(Trigger+": script error: "+e.Message);
					// Clearing compiledCode makes later Apply calls skip this script.
					compiledCode=null;
				}
			}
		}
	}
}
