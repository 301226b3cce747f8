using System;


namespace ScriptEngine
{
	public class CaptureItem:AbstractScriptItem
	{
        private string buffer;
        public string actions;

        public CaptureItem(AbstractScriptList parent) : base(parent) {}

		public EncodedString Apply(EncodedString input)
        {
            if (! Enabled) return null;

            // buffer contains everything that's accumulated so far.  We keep it unencoded
            string line = input.ClearText;
            // We don't deal with encoded chars yet.
            int commaPos;
            // Commas are stripped from each line because the buffer uses ", " as its line
            // separator.
            while ((commaPos = line.IndexOf(',')) >= 0)
                line = line.Remove(commaPos,1);

            // The first captured line starts the buffer; every later line is appended after a
            // comma and a space.
            if (buffer == null)
                buffer = line;
            else
            {
                // If the buffer is too long, make it shorter. Drop the first 2000 chars we've gotten.
                if (buffer.Length > 10000)
                {
                    // Trims at a separator at or past position 2000, so the kept text begins with
                    // ", " and not partway into a line. If none is found, nothing is trimmed.
                    commaPos = buffer.IndexOf(',',2000);
                    if (commaPos > 0)
                        buffer = buffer.Substring(commaPos);
                }
                buffer += ", "+line;
            }

            // Matching runs on the unstripped text, so a pattern with commas can still match.
            if (Parent.varList.CheckOneAction (input.ClearText, payload, Parent.args))
            {
                // execute our action, and toss the trigger.
                Parent.varList.AddVariable(trigger, buffer, "");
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
