/*
 * Base for lists whose items are ExtendedScriptItems. The base-signature AddItem and AddCommand
 * overrides throw, so items are added only through the overloads that take an ExtendedScriptItem
 * and a type. AddCommand parses a trigger, an escaped payload and G and T options, and AddItem
 * stores the item through the base, then sets its type and compiles it. MultiLine undoes the
 * escaping that ExtendedScriptItem.OneLine applies on save.
 */
using System;
using ICSharpCode.Core.Services;
using System.Text;

namespace ScriptEngine
{
    /// <summary>
	/// Summary description for ExtendedScriptList.
	/// This extends ScriptList with the ability to handle extended script items.
	/// </summary>
	
	public abstract class ExtendedScriptList : AbstractScriptList
	{
		public ExtendedScriptList() : base()
		{
		}
        
        public override void AddItem(AbstractScriptItem newitem, string left, string right, string group)
        {
            throw new SystemException("Attempting to add a base script item to an extended list!");
        }

        /// <summary>
        /// Order matters: base.AddItem calls Set, which resets the type to Wintin, so ScriptType is
        /// assigned afterwards, and Compile reads ScriptType.
        /// </summary>
        protected virtual void AddItem(ExtendedScriptItem newitem, string left, string right, string group, int type)
        {
            base.AddItem(newitem, left, right, group);
            newitem.ScriptType = type;
            newitem.Compile();
        }

        protected override void AddCommand(string args, string descVerb, AbstractScriptItem newitem)
        {
            throw new SystemException("Attempting to add a base script item to an extended list!");
        }

        /// <summary>
        /// Calls passing an ExtendedScriptItem resolve to this overload rather than the throwing
        /// one.
        /// </summary>
        protected void AddCommand(string args, string descVerb, ExtendedScriptItem newitem)
		{
			string trigger, payload, option, group = "";
            int type = (int)ExtendedScriptItem.ScriptTypes.Wintin;

            trigger = interpreter.GetArgInBraces(ref args, false);
            payload = MultiLine(interpreter.GetArgInBraces(ref args, true));
            
            if (payload == "")
				ListCommand(trigger, descVerb);
			else
			{
                // Unlike ActionList.Add there is no O option; options other than G and T are
                // skipped.
                while ((option = interpreter.GetArgInBraces(ref args, true)) != "")
                {
                    if (option.Length < 1)
                    {
                        interpreter.Display("Bad option: " + option + "\r\n");
                        return;
                    }

                    if (option[0] == 'G')
                    {
                        if (option.Length > 2 && option[1] == '|')
                            group = option.Substring(2);
                    }

                    else if (option[0] == 'T')
                    {
                        if (option.Length >= 4 && option[1] == '|')
                        {
                            switch (option.Substring(2,2))
                            {
                                case "CS" :
                                    type = (int) ExtendedScriptItem.ScriptTypes.CS;
                                    break;
                                case "VB" :
                                    type = (int) ExtendedScriptItem.ScriptTypes.VB;
                                    break;
                                case "WT" :
                                    type = (int) ExtendedScriptItem.ScriptTypes.Wintin;
                                    break;
                            }
                        }
                    }
                }

                AddItem(newitem, trigger, payload, group, type);
                interpreter.OptionalDisplay("#Ok. {" + trigger + "} now " + Pluralise(descVerb) + " {" + payload + "}.\r\n");
			}
		}

        public string MultiLine(string txt)
        {
            StringBuilder sb = new StringBuilder("");
            for (int i = 0; i < txt.Length; i++)
            {
                // A backslash escapes the next character: n and r become line breaks, a second
                // backslash becomes one, and any other pair keeps only the second character, so
                // "\t" becomes "t". A backslash at the very end is kept as it is.
                if (txt[i] == '\\' && i < txt.Length -1)
                {
                    i++;
                    switch (txt[i])
                    {
                        case 'n':
                            sb.Append("\n");
                            break;
                        case 'r':
                            sb.Append("\r");
                            break;
                        case '\\':
                            sb.Append("\\");
                            break;
                        default:
                            sb.Append(txt[i]);
                            break;
                    }
                }
                else
                {
                    sb.Append(txt[i]);
                }
            }
            return sb.ToString();
        }

        public override bool PropertyDialog(AbstractScriptItem item)
        {
            // The dialog is disposed whether or not it returns OK; on OK the list is re-sorted,
            // since the trigger may have changed.
            using (ExtendedScriptDialog dialog = new ExtendedScriptDialog((ExtendedScriptItem) item))
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    RebuildGroups();
                    interpreter.OnListChanged();
                    return true;
                }
            }
            return false;
        }


	}
}
