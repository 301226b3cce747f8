// Stand-in for the add-in framework's CodonNameAttribute, written from its callers.
using System;

namespace ICSharpCode.Core.AddIns
{
	/// <summary>
	/// Names the .addin element a codon class is built from.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class CodonNameAttribute : Attribute
	{
		string name;
		
		public string Name {
			get {
				return name;
			}
		}
		
		public CodonNameAttribute(string name)
		{
			this.name = name;
		}
	}
}
