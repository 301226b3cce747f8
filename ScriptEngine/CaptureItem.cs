using System;


namespace ScriptEngine
{
	public class CaptureItem:AbstractScriptItem
	{
        private string buffer;
        public string actions;

        public CaptureItem(AbstractScriptList parent) : base(parent) {}

		public EncodedString Apply(EncodedString instr)
        {
            if (! Enabled) return null;

            // buffer contains everything that's accumulated so far.  We keep it unencoded
            string s = instr.ClearText;
            // We don't deal with encoded chars yet.
            int i;
            // Commas are stripped from each line because the buffer uses ", " as its line
            // separator.
            while ((i = s.IndexOf(',')) >= 0)
                s = s.Remove(i,1);

            // The first captured line starts the buffer; every later line is appended after a
            // comma and a space.
            if (buffer == null)
                buffer = s;
            else
            {
                // If the buffer is too long, make it shorter. Drop the first 2000 chars we've gotten.
                if (buffer.Length > 10000)
                {
                    // Trims at a separator at or past position 2000, so the kept text begins with
                    // ", " and not partway into a line. If none is found, nothing is trimmed.
                    i = buffer.IndexOf(',',2000);
                    if (i > 0)
                        buffer = buffer.Substring(i);
                }
                buffer += ", "+s;
            }

            // Matching runs on the unstripped text, so a pattern with commas can still match.
            if (Parent.varlist.CheckOneAction (instr.ClearText, payload, Parent.args))
            {
                // execute our action, and toss the trigger.
                Parent.varlist.AddVariable(trigger, buffer, "");
                if (actions != "")
                    Parent.interpreter.Interpret(actions, false);
                // A non-null return tells the list that this capture fired and should be removed.
                return new EncodedString(trigger);
            }
            else
                return null;
        }

        /// <summary>
        /// Captures are one-shot, so nothing is saved.
        /// </summary>
        public override void SaveItem (System.IO.StreamWriter sw) { }
	}
}
