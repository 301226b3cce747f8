/*
 * Runs a compiled script by creating its type named Script through AsmHelper, casting it to
 * IScript and calling Main with the given Wintin; EndScript disposes that Wintin, and the script
 * too if it is disposable.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CSScriptLibrary;

namespace ScriptEngine
{
	public class ScriptRunner
	{
		Wintin wintin;
		Assembly assembly;
		AsmHelper helper;
		IScript script;

		public ScriptRunner(Wintin wintin, Assembly assembly)
		{
			this.wintin=wintin;
			this.assembly=assembly;
		}

		public void RunScript()
		{
			helper = new AsmHelper(assembly);
			script = (IScript)helper.CreateObject("Script");
			script.Main(wintin);
		}

		public void EndScript()
		{
			try
			{
				// The script's Wintin stops relaying events, so an ended script no longer reacts.
				wintin.Dispose();
				if (script is IDisposable)
					((IDisposable)script).Dispose();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
	}
}
