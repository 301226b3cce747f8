using System.IO;

namespace ScriptEngine
{
	public class AliasItem : ExtendedScriptItem
	{
        public AliasItem(AbstractScriptList parent) : base(parent)
		{
		}
		
		// Aliases are slightly different: they're applied explicitly.
		// Return the new value of the line (or null if no match)
		// @param line is the full input line with the alias key at the beginning.
		// @return string of the updated line, or null if no alias was applied

		public string Apply(string line)
		{
			if (!enabled)
				return null;
			string retval = null;
            string key = Parent.interpreter.GetArgInBraces(ref line, false);

            if (trigger == key)
			{
				Args args;

				Parent.varList.ExtractArgs(line, payload, out args);
                if (type == (int)ScriptTypes.Wintin)
                {
                    retval = Parent.varList.PrepareActionAlias(payload, args);
                    // String == compares content, so a payload whose substitution changes nothing
                    // also counts as no substitution.
                    if (retval == payload) // i.e. no substitution was done.
                        retval = retval + " " + line.Trim();
                }
                else
                {
                    RunScript(line, args);
                    retval = "";
                }
            }

            return retval;
		}

        public override void SaveItem(StreamWriter sw)
        {
            sw.Write("#alias " + FormatSaveItem() + "\r\n");
        }

	}
}
