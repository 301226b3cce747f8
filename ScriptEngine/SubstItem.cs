/*
 * Rewrites a display line: if the item is enabled and its trigger matches the line's clear text,
 * the trigger's text is replaced by the payload, both expanded with the match's arguments.
 * SaveItem writes the item back as a #substitute command.
 */
using System.IO;

namespace ScriptEngine
{
	// SubstItem
	// A trigger, payload and group

	public class SubstItem : AbstractScriptItem
	{
		public SubstItem ( AbstractScriptList parent ) : base(parent)
		{
		}

		public EncodedString Apply( EncodedString line )
		{
			if( !Enabled )
				return line;

			if ( Parent.varList.CheckOneAction(line.ClearText, trigger, Parent.args ) ) 
			{
				string actionalias = Parent.varList.PrepareActionAlias (payload, Parent.args);
				// The trigger is expanded the same way, so the text being replaced holds the same
				// values as the payload.
				string prepTrigger = Parent.varList.PrepareActionAlias (trigger, Parent.args);
				
				// some users like to anchor their events with a caret...
				
				prepTrigger = (prepTrigger[0] == '^') ? prepTrigger.Substring(1) : prepTrigger;

				return line.Substitute(prepTrigger, actionalias);
			}
			else
				return line;
		}


		public override void SaveItem(StreamWriter sw)
		{
			sw.Write("#substitute " + FormatSaveItem() + "\r\n");
		}
	}
}
