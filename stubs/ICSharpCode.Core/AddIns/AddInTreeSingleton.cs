// Stand-in for the add-in framework's AddInTreeSingleton, written from its callers.
using System;

namespace ICSharpCode.Core.AddIns
{
	/// <summary>
	/// Holds the add-in tree, loaded on first use from the .addin files beside the program.
	/// </summary>
	public class AddInTreeSingleton
	{
		static AddInTree addInTree;
		
		public static AddInTree AddInTree {
			get {
				if (addInTree == null) {
					addInTree = new AddInTree(AppDomain.CurrentDomain.BaseDirectory);
				}
				return addInTree;
			}
		}
	}
}
