// Stand-in for the add-in framework's add-in tree node, written from its callers.
using System;
using System.Collections;
using ICSharpCode.Core.AddIns.Conditions;

namespace ICSharpCode.Core.AddIns
{
	/// <summary>
	/// The codons of one Extension path (or of one codon's child elements).
	/// </summary>
	public class AddInTreeNode
	{
		internal ArrayList codons = new ArrayList();
		
		/// <summary>
		/// Builds each codon's children first and hands them to its BuildItem; null items are left out.
		/// </summary>
		public ArrayList BuildChildItems(object owner)
		{
			ArrayList items = new ArrayList();
			foreach (AbstractCodon codon in codons) {
				ArrayList subItems = codon.subNode.BuildChildItems(owner);
				object item = codon.BuildItem(owner, subItems, ConditionFailedAction.Nothing);
				if (item != null) {
					items.Add(item);
				}
			}
			return items;
		}
	}
}
