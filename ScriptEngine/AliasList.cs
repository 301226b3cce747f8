/*
 * Handles the alias and unalias commands and expands the first word of a typed line. Adding trims
 * the trigger to its first word and registers it as a soft key with the session WorkBench; removal
 * by command unregisters it. Apply looks the word up by exact trigger and passes the whole line to
 * that AliasItem.
 */
using System;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Summary description for AliasList.
	/// </summary>

	public class AliasList : ExtendedScriptList, ICommand
	{

		// Command processing
		
		public void ProcessCommand(string verb, string args, string session)
		{
			if (verb == "alias")
			{
				AddCommand(args, "alias", new AliasItem(this));
			}
			else if (verb == "unalias")
			{
				UnaddCommand(args, "an alias");
			}
		}

        protected override void AddItem(ExtendedScriptItem newitem, string left, string right, string group, int type)
        {
            left = left.Trim();
            if (left.IndexOf(' ') > 0) // eliminate any args, in case someone tries #alias vi vim %1
                left= left.Substring(0, left.IndexOf(' '));

            base.AddItem(newitem, left, right, group, type);

            WorkBench workBench = (WorkBench)GetSessionService(typeof(WorkBench));
            workBench.RegisterSoftKey(left);
        }

        protected override void RemoveItem(AbstractScriptItem item)
        {
            base.RemoveItem(item);
            
            WorkBench workBench = (WorkBench)GetSessionService(typeof(WorkBench));
            workBench.UnRegisterSoftKey(item.Trigger);
        }

		// @return null for no match, otherwise the new line
		
		public string Apply(string input)
		{
			string retval = null;
            // GetArgInBraces consumes from its ref argument, so it works on a copy and the
            // untouched input goes to the item, which extracts the key again.
            string line = input;
            string key = interpreter.GetArgInBraces(ref line, false);
            AliasItem item = (AliasItem)Search(key);
			if (item != null)
				retval = item.Apply(input);
			return retval;
		}

        public override AbstractScriptItem NewItem()
        {
            return new AliasItem(this);
        }

        public override String PropertyDialogStrings()
        {
            return "Alias Item|Alias Name|Alias Commands";
        }
    }
}
