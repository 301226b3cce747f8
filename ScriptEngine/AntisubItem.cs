/*
 * An enabled item's Apply reports whether its trigger matches a line's clear text through
 * VarList.CheckOneAction; saving writes an antisub line with trigger and group only.
 */
using System.IO;

namespace ScriptEngine
{
	/// <summary>
	/// Summary description for AntisubItem.
	/// </summary>

	public class AntisubItem : AbstractScriptItem
	{
		public AntisubItem(AbstractScriptList parent) : base(parent)
		{
		}
		
		public bool Apply(EncodedString line)
		{
			if (!enabled)
				return false;

			return Parent.varList.CheckOneAction(line.ClearText, trigger, Parent.args);
		}

        public override void SaveItem(StreamWriter sw)
        {
			sw.Write("#antisub " + FormatSaveSimpleItem() + "\r\n");
        }
    }
}
