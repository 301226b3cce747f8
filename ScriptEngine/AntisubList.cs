using System.Windows.Forms;

namespace ScriptEngine
{
	/// <summary>
	/// Antisubstitutes listed here are checked in order against each received line; the first match
	/// decides the result.
	/// </summary>
	public class AntisubList : AbstractScriptList, ICommand
    {
        /// <summary>
        /// Allows antisubs to be added, and removed.
        /// </summary>
        public void ProcessCommand(string verb, string args, string session)
        {
            if (verb=="antisubstitute")
                AddSimpleCommand(args, "antisubstitute", new AntisubItem(this));
            else if (verb=="unantisubstitute")
                UnaddCommand(args, "an antisubstitute");
        }
		
        /// <summary>
        /// Returns true if the final output should be modified, false if it should not.
        /// </summary>
        /// <returns></returns>
        public bool Apply (EncodedString input)
        {
            // Stops at the first matching antisub, so later items are not tried once one has
            // matched.
            foreach (AntisubItem antisub in scriptList)
                if (antisub.Apply(input))
                    return true;
            return false;
        }

        public override AbstractScriptItem NewItem(){ return new AntisubItem(this); }
        public override string PropertyDialogStrings()
        {
            // Pipe-separated captions for the property dialog; the trailing pipe ends the last
            // field.
            return "Antisubstitute|Antisub Text|";
        }
	}
}
