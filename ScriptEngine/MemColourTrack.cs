using System;
using System.Text;

namespace ScriptEngine
{
	/// <summary>
	/// Colour memory of a text window fed through MxpConvert.ToAnsi. That converter marks the
	/// opening of a style tag with ESC[98m ("remember the colours now") and the closing of a
	/// colour tag with ESC[99m ("put back the remembered colours"); the terminal knows neither,
	/// so Track replaces them: 98 is dropped after remembering the state reached so far, 99
	/// becomes the codes of the remembered state (the default colours if none). The state is
	/// carried from one call to the next.
	/// </summary>
	public class MemColourTrack
	{
		ColourState current;
		ColourState remembered;

		public MemColourTrack()
		{
			current = new ColourState();
			remembered = new ColourState();
		}

		public string Track(string text)
		{
			StringBuilder output = new StringBuilder();
			int pos = 0;
			int start;

			while ((start = text.IndexOf("\x1B[", pos)) >= 0)
			{
				int end = text.IndexOf('m', start + 2);
				if (end < 0)
					break;

				string seq = text.Substring(start + 2, end - start - 2);
				output.Append(text, pos, start - pos);
				if (seq == "98")
					remembered = new ColourState(current);
				else if (seq == "99")
				{
					current = new ColourState(remembered);
					output.Append(current.Codes());
				}
				else
				{
					current.Track(text.Substring(start, end - start + 1));
					output.Append(text, start, end - start + 1);
				}
				pos = end + 1;
			}
			output.Append(text, pos, text.Length - pos);
			return output.ToString();
		}
	}
}
