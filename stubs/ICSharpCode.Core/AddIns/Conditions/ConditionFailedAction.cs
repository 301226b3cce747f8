// Stand-in for the add-in framework's ConditionFailedAction, written from its callers.
namespace ICSharpCode.Core.AddIns.Conditions
{
	/// <summary>
	/// What a codon does when its condition fails; this tree has no conditions, so always Nothing.
	/// </summary>
	public enum ConditionFailedAction
	{
		Nothing
	}
}
