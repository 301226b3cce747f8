using System;

namespace ScriptEngine
{
	/// <summary>
	/// Encodes strings.
	/// </summary>
	/// <remarks>An abstraction to allow coloured text to be properly matched.</remarks>
	public class EncodedString
	{
		#region member variables
		private string encodedText, clearText;
		private int[] positions;
		#endregion
		#region properties
		/// <summary>
		/// Gets or sets the encoded text string.
		/// </summary>
		public string EncodedText
		{
			get{ return encodedText; }
			// Setting the encoded text rebuilds the clear text and position map, keeping them
			// consistent.
			set{ encodedText = value; SetupClear(); }
		}
		/// <summary>
		/// Gets the clear text.
		/// </summary>
		public string ClearText
		{
			get{ return clearText; }
		}
		#endregion
		
		/// <summary>
		/// Examine the encoded text into clear text.
		/// </summary>
		/// <remarks>This requires keeping track of escape and establishing what text is part of
		/// an escape sequence.</remarks>
		private void SetupClear()
		{
			int length = encodedText.Length;
			int i;
			bool inCode = false;
			// Sized to the encoded length because the clear text can never be longer; entries past
			// the clear length are left at zero.
			positions = new int[length];
			int codeState = 0;
			clearText = "";
			for(i = 0; i < length; i++)
				if(!inCode)
				{
					if(encodedText[i] != 27) // not begining of escape sequence
					{
						// positions maps each clear-text index to its index in the encoded text,
						// e.g. for ESC[31mab, clear "ab" maps to 5 and 6.
						positions[clearText.Length] = i;
						clearText = clearText + encodedText[i];
						continue;
					}
					inCode = true; // begining of escape sequence
					codeState = 0;
					continue;
				}
				else
					switch(codeState)
					{
							case 0: // haven't yet worked out the type of escape sequence
								switch(encodedText[i])
								{
									case '[': // ansi
										codeState = 1;
										break;
									case '#': // mxp
										codeState = 2;
										break;
									default:
										// After ESC, an unrecognised character is dropped together
										// with the ESC and is not kept as clear text.
										inCode = false; // no known types
										break;
								}
								break;
							case 1: // ansi
								if(Char.IsLetter(encodedText[i])) // escape sequences end with a letter in ANSI
									inCode = false;
								break;
							case 2: // mxp
								// An MXP sequence is taken as ESC, '#' and exactly one more
								// character.
								inCode = false;
								break;
							default:
								break;
					}
		}
		/// <summary>
		/// Initializes a new instance of the EncodedString class.
		/// </summary>
		/// <param name="encoded">The encoded string.</param> <remarks>The encoded string can
		/// contain escape sequences used for colouring the text.)</remarks>
		public EncodedString(string encoded)
		{
			encodedText = encoded;
			SetupClear();
		}
		/// <summary>
		/// Exact match against the clear text.
		/// </summary>
		/// <param name="text">The string to search for.</param> <returns>Whether the string
		/// was found.</returns>
		public bool Match(string text)
		{
			return (clearText.IndexOf(text) >= 0);
		}
		/// <summary>
		/// Search and replace.
		/// </summary>
		/// <param name="startIndex">The index at which to start searching.</param> <param
		/// name="oldText">The string to search for.</param> <param name="newText">The string
		/// to replace with.</param> <returns>A new EncodedString object resulting from the replace.</returns>
		/// <remarks>The search and replace will ignore escape sequences, meaning that it
		/// will find any clear text, if it exists in the encoded text. If the string is
		/// found then it will be replaced with the new string.</remarks>
		public EncodedString Substitute(int startIndex, string oldText, string newText)
		{
			int clearPos = clearText.IndexOf(oldText, startIndex);
			if(clearPos < 0)
				return this;
			
			string result = encodedText.Substring(0, positions[clearPos]);
			result = result + newText;
			// The rest is kept from just after the match's last character, so escape codes that
			// follow the match stay, also when it ends the clear text.
			if(oldText.Length > 0)
				result = result + encodedText.Substring(positions[clearPos + oldText.Length - 1] + 1);
			else if(clearPos < clearText.Length)
				result = result + encodedText.Substring(positions[clearPos]);
			return new EncodedString(result);
		}
		/// <summary>
		/// Shortcut to search and replace from index 0.
		/// </summary>
		/// <param name="oldText">The string to search for.</param>
		/// <param name="newText">The string to replace with.</param>
		/// <returns>A new EncodedString object resulting from the replace.</returns>
		/// <seealso cref="Substitute(int, string, string)" />
		/// <remarks>See <see cref="Substitute(int, string, string)" /> for details.</remarks>
		public EncodedString Substitute(string oldText, string newText)
		{
			return Substitute(0, oldText, newText);
		}
		/// <summary>
		/// Gets the encoded (escape sequence) index from the clear string index.
		/// </summary>
		/// <param name="clearPos">Position in clear string.</param>
		/// <returns>The corresponding index in the encoded (coloured) string.</returns>
		/// <remarks>Given a clear text index this method will find the first encoded
		/// character which was at that index in the clear text. This allows an application
		/// to use IndexOf() for a match, and then use this method to discover where in the
		/// encoded string the match occurred.</remarks>
		public int EncodedPos(int clearPos)
		{
			// Indexes at or past the clear length but below the encoded length still return the
			// zero filler, not -1.
			if(clearPos < positions.GetLength(0))
				return positions[clearPos];
			return -1;
		}
		
		/// <summary>
		/// Keeps text from the string only if its colour is the same as the given colour.
		/// </summary>
		/// <param name="colour">The colour to keep.</param> <returns>The new string.</returns>
		public EncodedString ColourFilter(ColourState colour)
		{
			ColourState state = new ColourState();
			// Each piece after the split starts at an escape sequence, so colour state is tracked
			// piece by piece and whole runs are kept or dropped.
			string[] parts = encodedText.Split(new char[] {(char)0x1b});
			string kept = "";
			bool first = true;
			foreach(string part in parts)
			{
				// The ESC is put back on every piece but the first, which is the text before the
				// first escape sequence.
				string piece = first ? part : (char)0x1b + part;
				first = false;
				state.Track(piece);
				if(state.IsEqual(colour))
					kept += piece;
			}
			return new EncodedString(kept);
		}
		/// <summary>
		/// Checks to see if the current position is within an MXP escape opening/closing tag sequence.
		/// </summary>
		/// <param name="clearPos">Position in clear string..</param> 
		/// <returns>It the position is within an escape sequence.</returns>
		/// <remarks>This method will check the encoded text, and find out if the given
		/// clear text index is within an escape sequence designated with MXP start/end
		/// tags.</remarks>
		public bool IsInMxpEscape(int clearPos)
		{			
			if(clearPos < 0 || clearPos >= positions.GetLength(0))
				return false;
			
			int encodedPos = positions[clearPos];
			if(encodedPos < 5)
				return false; // definitely can't be
			int idx;
			bool inMxp = false;
			// Stops four characters early so the idx + 4 lookahead always stays before encodedPos.
			for(idx = 0; idx < encodedPos - 4; idx++)
			{
				if(encodedText[idx] == 27 && encodedText[idx + 1] == '[')
				if(encodedText[idx + 2] == '9')
				if(encodedText[idx + 4] == 'm')
				{
					// The last ESC[9Xm tag before the position decides the result: 0, 1, 2, 3 or 5
					// opens, 4 or 6 closes.
					if(encodedText[idx + 3] == '0' || encodedText[idx + 3] == '1' ||
					   encodedText[idx + 3] =='2' || encodedText[idx + 3] == '3' ||
					   encodedText[idx + 3] == '5')
						inMxp = true; // start begin and end tags + variants
					if(encodedText[idx + 3] == '4' || encodedText[idx + 3] == '6')
						inMxp = false; // end tags + variants
				}
			}
			
			return inMxp;
		}
	}
}
