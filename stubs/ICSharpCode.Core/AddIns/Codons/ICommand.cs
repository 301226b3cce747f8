// Stand-in for the add-in framework's codon command interface, written from its callers.
using System;

namespace ICSharpCode.Core.AddIns.Codons
{
	/// <summary>
	/// A command built from the add-in tree (autostart items, menu commands).
	/// </summary>
	public interface ICommand
	{
		object Owner {
			get;
			set;
		}
		
		void Run(object sender, EventArgs e);
	}
}
