/*
 * Builds a ScriptList codon by looking up a service of the configured class, registering it with
 * the ScriptListManager under the codon ID and returning it as the built item.
 */
using System.Collections;
using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.AddIns.Conditions;
using System.Diagnostics;

using ICSharpCode.Core.Services;
using ScriptEngine;

namespace ICSharpCode.Core.AddIns.Codons
{
	[CodonNameAttribute("ScriptList")]
	public class ExplorerCodon : AbstractCodon
	{
		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{
			ScriptListManager scriptListManager = (ScriptListManager)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(ScriptListManager), "");
			
			Debug.Assert(this.Class != null && this.Class.Length > 0);
			// The created object only names a type; the instance used is the service manager's,
			// and the next cast throws unless it implements IScriptList.
			object scriptList = ICSharpCode.Core.Services.ServiceManager.Services.GetService(AddIn.CreateObject(this.Class).GetType(), "");
			scriptListManager.Register((IScriptList)scriptList, this.ID);
			return scriptList;
		}
	}
}
