using System;

namespace ScriptEngine
{
	/// <summary>
	/// Tracks the current ANSI colour state of a stream of text.
	/// </summary>
	public class ColourState
	{
		#region member variables
		/// <summary>
		/// fore and back hold either SGR codes 30 to 37 and 40 to 47 or 256-colour indexes;
		/// foreType and backType record which.
		/// </summary>
		private int fore;
		private int back;
		/// <summary>
		/// style is a bit set from States, separate from the SGR numbers in StateCodes and
		/// AntiCodes.
		/// </summary>
		private int style;
		private int foreType;
		private int backType;
		#endregion
		
		#region enums
		private enum AntiCodes : int
		{
			BOLD = 22,
			BLINK = 25,
			REVERSE = 27,
			UNDERLINE = 24,
		}
		
		private enum StateCodes : int
		{
			BOLD = 1,
			BLINK = 5,
			REVERSE = 7,
			UNDERLINE = 4,
		}
		
		private enum States : int
		{
			BOLD = 1,
			BLINK = 2,
			REVERSE = 4,
			UNDERLINE = 8,
		}
		
		private enum ColourType : int
		{
			Basic = 0,
			Colour256 = 1,
		}
		#endregion
		
		/// <summary>
		/// Initializes a new instance with the default colours.
		/// </summary>
		public ColourState()
		{
			fore = 37;
			back = 40;
			style = 0;
			foreType = backType = (int)ColourType.Basic;
		}
		
		/// <summary>
		/// Initializes a new instance as a copy of another state.
		/// </summary>
		/// <param name="other">The state to copy.</param>
		public ColourState(ColourState other)
		{
			fore = other.fore;
			back = other.back;
			style = other.style;
			foreType = other.foreType;
			backType = other.backType;
		}
		
		/// <summary>
		/// Compares this state with another.
		/// </summary>
		/// <param name="other">The state to compare with.</param>
		/// <returns>Whether both states are the same.</returns>
		public bool IsEqual(ColourState other)
		{
			return fore == other.fore && back == other.back && style == other.style &&
				foreType == other.foreType && backType == other.backType;
		}
		
		private void ParseEscape(string seq)
		{
			// The parameters are taken in turn: 38 or 48 selects the 256-colour form together with
			// the two after it, any other is a basic code; anything unparseable is ignored.
			string[] parts = seq.Split(new char[] {';'});
			for(int i = 0; i < parts.Length; i++)
			{
				try
				{
					int code = int.Parse(parts[i]);
					if(code == 38 || code == 48)
					{
						Parse256Escape(String.Join(";", parts, i, parts.Length - i));
						// Any form but the indexed 5;n leaves the rest of the sequence unread.
						i = (int.Parse(parts[i + 1]) == 5) ? i + 2 : parts.Length;
					}
					else
						ParseBasicEscape(parts[i]);
				}
				catch
				{
				}
			}
		}
		
		private void ParseBasicEscape(string seq)
		{
			string[] parts = seq.Split(new char[] {';'});
			foreach(string part in parts)
			{
				try
				{
					int code = int.Parse(part);
					if(code >= 30 && code <= 37)
					{
						fore = code;
						foreType = (int)ColourType.Basic;
					}
					else if(code >= 40 && code <= 47)
					{
						back = code;
						backType = (int)ColourType.Basic;
					}
					else if(code > 0 && code <= 7)
					{
						switch(code)
						{
							case (int)StateCodes.BOLD:
								style |= (int)States.BOLD;
								break;
							case (int)StateCodes.BLINK:
								style |= (int)States.BLINK;
								break;
							case (int)StateCodes.REVERSE:
								style |= (int)States.REVERSE;
								break;
							case (int)StateCodes.UNDERLINE:
								style |= (int)States.UNDERLINE;
								break;
						}
					}
					else if(code > 20 && code <= 27)
					{
						switch(code)
						{
							case (int)AntiCodes.BOLD:
								style &= ~(int)States.BOLD;
								break;
							case (int)AntiCodes.BLINK:
								style &= ~(int)States.BLINK;
								break;
							case (int)AntiCodes.REVERSE:
								style &= ~(int)States.REVERSE;
								break;
							case (int)AntiCodes.UNDERLINE:
								style &= ~(int)States.UNDERLINE;
								break;
						}
					}
					else if(code == 0)
					{
						// A reset goes back to the constructor defaults, so a reset state equals a
						// new ColourState.
						fore = 37;
						back = 40;
						style = 0;
						foreType = backType = (int)ColourType.Basic;
					}
				}
				catch
				{
				}
			}
		}
		
		private void Parse256Escape(string seq)
		{
			string[] parts = seq.Split(new char[] {';'});
			try
			{
				int target = int.Parse(parts[0]);
				int mode = int.Parse(parts[1]);
				// Only the indexed form 38;5;n or 48;5;n is handled; any other mode leaves the
				// state unchanged.
				if(mode != 5)
					return;
				int colour = int.Parse(parts[2]);
				if(target == 38)
				{
					fore = colour;
					foreType = (int)ColourType.Colour256;
				}
				else if(target == 48)
				{
					back = colour;
					backType = (int)ColourType.Colour256;
				}
			}
			catch
			{
			}
		}
		
		/// <summary>
		/// Updates the state from the colour escape sequences in a line.
		/// </summary>
		/// <param name="line">The encoded text.</param>
		public void Track(string line)
		{
			int start = -1;
			try
			{
				// Each ESC[ found is handled in turn; the search resumes one past the last start,
				// so overlapping sequences are still checked.
				while((start = line.IndexOf("\u001B[", start + 1)) >= 0)
				{
					int end = line.IndexOf('m', start + 2);
					if(end < 0)
						break;
					
					bool valid = true;
					// A sequence containing anything but digits and ';' before its 'm' is skipped,
					// e.g. ESC[?25h...m.
					for(int i = start + 2; line[i] != 'm'; i++)
					{
						if(!Char.IsDigit(line[i]) && line[i] != ';')
						{
							valid = false;
							break;
						}
					}
					if(valid)
						ParseEscape(line.Substring(start + 2, end - start - 2));
				}
			}
			catch(ArgumentOutOfRangeException)
			{
			}
		}
		
		/// <summary>
		/// Emits every style attribute, on or off, so the output restores the full style whatever
		/// was active before.
		/// </summary>
		private string StyleToString()
		{
			string codes = "\u001B[";
			if((style & (int)States.BLINK) != 0)
				codes = codes + (int)StateCodes.BLINK + ";";
			else
				codes = codes + (int)AntiCodes.BLINK + ";";
			if((style & (int)States.BOLD) != 0)
				codes = codes + (int)StateCodes.BOLD + ";";
			else
				codes = codes + (int)AntiCodes.BOLD + ";";
			if((style & (int)States.UNDERLINE) != 0)
				codes = codes + (int)StateCodes.UNDERLINE + ";";
			else
				codes = codes + (int)AntiCodes.UNDERLINE + ";";
			if((style & (int)States.REVERSE) != 0)
				codes = codes + (int)StateCodes.REVERSE;
			else
				codes = codes + (int)AntiCodes.REVERSE;
			codes += "m";
			return codes;
		}
		
		/// <summary>
		/// Gets the escape sequences that reproduce this state.
		/// </summary>
		public string Codes()
		{
			return Codes(true, true);
		}
		
		/// <summary>
		/// Gets the escape sequences that reproduce this state.
		/// </summary>
		/// <param name="foreground">Whether to include the foreground and style.</param>
		/// <param name="background">Whether to include the background.</param>
		public string Codes(bool foreground, bool background)
		{
			string codes = "";
			if(foreground)
			{
				if(foreType == (int)ColourType.Basic)
					codes = codes + "\u001B[" + fore + "m" + StyleToString();
				else
					codes = codes + "\u001B[38;5;" + fore + "m" + StyleToString();
			}
			if(background)
			{
				// A basic background of zero, which no code sets, is written in the 256-colour
				// form as 48;5;0.
				if(backType == (int)ColourType.Basic && back != 0)
					codes = codes + "\u001B[" + back + "m";
				else
					codes = codes + "\u001B[48;5;" + back + "m";
			}
			return codes;
		}
		
		/// <summary>
		/// Gets the codes that restore this state after the given sequence.
		/// </summary>
		/// <param name="seq">The encoded text.</param>
		public string RevertCode(string seq)
		{
			// Starting from colours of -1, which no code sets, and no style means any other value
			// afterwards marks what seq changed.
			ColourState changes = new ColourState();
			changes.fore = -1;
			changes.back = -1;
			changes.style = 0;
			changes.Track(seq);
			string codes = "";
			// Only the parts seq changed are restored: foreground and style together, background
			// separately.
			if(changes.fore != -1 || changes.style != 0)
				codes += Codes(true, false);
			if(changes.back != -1)
				codes += Codes(false, true);
			return codes;
		}
		
		/// <summary>
		/// Converts an RGB colour to the closest basic ANSI escape sequence.
		/// </summary>
		public static string RGBToAnsi(int red, int green, int blue, bool fore)
		{
			int[,] table = new int[,]{
				{0, 0, 0, 0}, {0, 0, 1, 4}, {0, 0, 2, 4}, {0, 1, 0, 2}, {0, 1, 1, 6}, {0, 1, 2, 4},
				{0, 2, 0, 2}, {0, 2, 1, 2}, {0, 2, 2, 6}, {1, 0, 0, 1}, {1, 0, 1, 5}, {1, 0, 2, 4},
				{1, 1, 0, 3}, {1, 1, 1, 10}, {1, 1, 2, 14}, {1, 2, 0, 2}, {1, 2, 1, 12}, {1, 2, 2, 16},
				{2, 0, 0, 1}, {2, 0, 1, 1}, {2, 0, 2, 5}, {2, 1, 0, 1}, {2, 1, 1, 11}, {2, 1, 2, 15},
				{2, 2, 0, 3}, {2, 2, 1, 13}, {2, 2, 2, 17}};
			// Each component is reduced to 0, 1 or 2 by dividing by 100, so inputs above 299 match
			// no entry and yield an empty string.
			red /= 100;
			green /= 100;
			blue /= 100;
			for(int i = 0; i < 27; i++)
			{
				if(table[i, 0] == red && table[i, 1] == green && table[i, 2] == blue)
				{
					int offset = fore ? 30 : 40;
					// Entry values of 10 or more give a bold prefix followed by the colour code
					// offset by 10 less, e.g. 14 with fore gives ESC[1mESC[34m.
					if(table[i, 3] < 10)
						return "\u001B[" + (table[i, 3] + offset).ToString() + "m";
					return "\u001B[1m\u001B[" + (table[i, 3] - 10 + offset).ToString() + "m";
				}
			}
			return "";
		}
		
		public override string ToString()
		{
			return "fore: " + fore + "back: " + back + "style: " + style;
		}
	}
}
