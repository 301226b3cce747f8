/*
 * Registers a script command with the session's Interpreter when the add-in tree builds a Command
 * codon; the codon yields no tree item.
 */
using System.Collections;
using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.AddIns.Conditions;
using System.Diagnostics;

using ICSharpCode.Core.Services;
using ScriptEngine;

namespace ICSharpCode.Core.AddIns.Codons
{
	[CodonNameAttribute("Command")]
	public class CommandCodon : AbstractCodon
	{
		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{
			Interpreter interpreter = (Interpreter)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(Interpreter), "");
			
			Debug.Assert(this.Class != null && this.Class.Length > 0);
			// The object from CreateObject only supplies its type, which the Interpreter keeps
			// under this codon's ID.
			interpreter.RegisterCommand( AddIn.CreateObject(this.Class).GetType(), this.ID);
			return null;
		}
	}
}
