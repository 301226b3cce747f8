// Stand-in for the add-in framework's AbstractCodon, written from its callers.
using System;
using System.Collections;
using ICSharpCode.Core.AddIns.Conditions;

namespace ICSharpCode.Core.AddIns
{
	/// <summary>
	/// One element of an .addin Extension; builds the item it stands for.
	/// </summary>
	public abstract class AbstractCodon
	{
		[XmlMember("id")]
		string id = null;
		[XmlMember("class")]
		string className = null;
		
		internal AddIn addIn;
		internal AddInTreeNode subNode = new AddInTreeNode();
		
		public string ID {
			get {
				return id;
			}
		}
		
		public string Class {
			get {
				return className;
			}
		}
		
		public AddIn AddIn {
			get {
				return addIn;
			}
		}
		
		public abstract object BuildItem(object owner, ArrayList subItems, ConditionFailedAction action);
	}
}
