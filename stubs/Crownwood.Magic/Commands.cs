// Stand-in for the library's command namespace, which the client imports but takes no type from.
using System;

namespace Crownwood.Magic.Commands
{
	/// <summary>
	/// Holds the namespace in place; nothing uses it.
	/// </summary>
	internal class CommandsNamespace
	{
	}
}
