// Stand-in for the add-in framework's own Class codon, written from its callers.
using System;
using System.Collections;
using ICSharpCode.Core.AddIns.Conditions;

namespace ICSharpCode.Core.AddIns.Codons
{
	/// <summary>
	/// &lt;Class id="" class="" scope=""/&gt;: a service (scope "session" = one per session) or an autostart item.
	/// </summary>
	[CodonName("Class")]
	internal class ClassCodon : AbstractCodon
	{
		[XmlMember("scope")]
		string scope = null;
		
		public string Scope {
			get {
				return scope;
			}
		}
		
		public override object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action)
		{
			return AddIn.CreateObject(Class);
		}
	}
}
