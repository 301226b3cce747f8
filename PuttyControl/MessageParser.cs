namespace PuttyControl
{
	/// <summary>
	/// Held by PuttyControl; it parses nothing the control uses.
	/// </summary>
	public class MessageParser
	{
	}
}
