/*
 * Carries one received line to event handlers as an EncodedString, together with a flag saying
 * whether it ended with a line terminator; the string constructors wrap the text in a new
 * EncodedString, and the one-argument constructors default the flag to false.
 */
using System;

namespace ScriptEngine
{
	public class ReceivedTextEventArgs: EventArgs
	{
		// Fields

		EncodedString text;

		/* Indicates whether the line ended with a '\r\n', so for example receiving a prompt
		 * without ending newline, then a subsequent line, will be seen as two lines, with the
		 * first one 'Terminated==false'. */ 
		bool terminated;

		// Properties

		public EncodedString Text
		{
			get { return text; }
		}

		public bool Terminated
		{
			get { return terminated; }
			set { terminated = value; }
		}

		/// <summary>
		/// Appends "\r\n" to EncodedText only when Terminated is set, so the line can be displayed
		/// with its original ending.
		/// </summary>
		public EncodedString TerminatedText()
		{
			EncodedString s = text;
			if (terminated)
				s.EncodedText += "\r\n";

			return s;
		}

		// Constructors

		public ReceivedTextEventArgs(EncodedString text): this(text, false)
		{
		}
		
		/// <summary>
		/// The EncodedString is stored as given.
		/// </summary>
		public ReceivedTextEventArgs(EncodedString text, bool terminated)
		{
			this.text = text;
			this.terminated = terminated;
		}

		public ReceivedTextEventArgs(string text): this(text, false)
		{
		}
		
		/// <summary>
		/// The raw string is wrapped in a new EncodedString here.
		/// </summary>
		public ReceivedTextEventArgs(string text, bool terminated)
		{
			this.text = new EncodedString(text);
			this.terminated = terminated;
		}
	}
}
