using System;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Per-session gag check on a received line after its substitutions and highlights. A line
	/// that substitution has reduced to a lone "." is gagged, the old "#substitute {text} {.}"
	/// way of hiding a line. Check returns 0 to show the line, 1 to keep it out of the main
	/// window only, 2 to hide it.
	/// </summary>
	public class GagList : AbstractService
	{
		public int Check(EncodedString line)
		{
			if (line.ClearText.TrimEnd('\r', '\n') == ".")
				return 2;
			return 0;
		}
	}
}
