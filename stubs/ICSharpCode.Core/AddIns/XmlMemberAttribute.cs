// Stand-in for the add-in framework's XmlMemberAttribute, written from its callers.
using System;

namespace ICSharpCode.Core.AddIns
{
	/// <summary>
	/// Maps an XML attribute of a codon element onto a (possibly private) codon field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class XmlMemberAttribute : Attribute
	{
		string name;
		bool   isRequired;
		
		public string Name {
			get {
				return name;
			}
		}
		
		public bool IsRequired {
			get {
				return isRequired;
			}
			set {
				isRequired = value;
			}
		}
		
		public XmlMemberAttribute(string name)
		{
			this.name = name;
		}
	}
}
