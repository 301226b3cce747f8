namespace TabCompleteNS
{
	/// <summary>
	/// Completes a typed abbreviation; the script engine's TabComplete service implements it and
	/// the input line calls it when Tab is pressed.
	/// </summary>
	public interface ITabComplete
	{
		string Complete(string prefix);
	}
}
