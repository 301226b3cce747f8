using System;

namespace ScriptEngine
{
	/// <summary>
	/// Text on its way to the screen or to the MUD, with the session it belongs to. OmitMainWindow
	/// keeps a display line out of the main terminal (gagged there) while pads still see it.
	/// </summary>
	public class InterpreterEventArgs : EventArgs
	{
		string text;
		string session;
		bool omitMainWindow;

		public string Text
		{
			get { return text; }
		}

		public string Session
		{
			get { return session; }
		}

		public bool OmitMainWindow
		{
			get { return omitMainWindow; }
		}

		public InterpreterEventArgs(string text, string session) : this(text, session, false)
		{
		}

		public InterpreterEventArgs(string text, string session, bool omitMainWindow)
		{
			this.text = text;
			this.session = session;
			this.omitMainWindow = omitMainWindow;
		}
	}
}
