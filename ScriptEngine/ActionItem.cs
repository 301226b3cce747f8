/*
 * An action fires when an enabled item's trigger matches a received line's clear text through
 * VarList.CheckOneAction, which fills the list's shared Args. A Wintin-type action returns its
 * payload expanded with those Args for the list to interpret. A script-type action runs its
 * compiled script and returns an empty string, so null alone means no match. Both paths write a
 * trace to the debug window, and one-shot actions are never saved.
 */
using System;
using ICSharpCode.Core.Services;
using System.IO;

namespace ScriptEngine
{
	/// <summary>
	/// Summary description for ActionItem.
	/// </summary>

	public class ActionItem : ExtendedScriptItem
	{
        /// <summary>
        /// Set by ActionList from an O option; the list removes the item after it fires once.
        /// </summary>
        public bool oneShot;

		public ActionItem(AbstractScriptList parent) : base(parent)
		{
		}
		
		// @return null for no match, otherwise the encoded string.
				
		public EncodedString Apply(EncodedString input)
		{
			if (!enabled)
				return null;

			if (Parent.varList.CheckOneAction(input.ClearText, trigger, Parent.args))
			{
                if (type ==(int)ScriptTypes.Wintin)
                {
                    EncodedString retval = new EncodedString(Parent.varList.PrepareActionAlias(payload, Parent.args));
                    
                    Parent.debugWindow.DebugTrace("Action: " + trigger + " Group: " + Group + "\r\n  -Triggered by: " + 
                                   input.EncodedText + "\r\n  -Result: " + retval.ClearText + "\r\n\r\n");
                
                    return retval;
				}
				else
				{
                    Parent.debugWindow.DebugTrace("Action: " + trigger + " Group: " + Group + "\r\n  -Triggered by: " +
                                   input.EncodedText + "\r\n  (.net script)\r\n\r\n");
                    
                    RunScript(input.ClearText, Parent.args);
                    return new EncodedString("");
                }
			}
			return null;
		}

        public override void SaveItem(StreamWriter sw)
        {
            if (oneShot)
                return;
            sw.Write("#action " + FormatSaveItem() + "\r\n");
        }
    }
}
