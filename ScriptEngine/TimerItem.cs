using System;
using System.IO;
using System.Windows.Forms;

namespace ScriptEngine
{
	// TimerItem
	// Just like any other ScriptItem, but once each time any item is executed,
	// they get a chance to prepare their own timer item, a structure containing
	// information on when the timer should next go off.

	public class TimerItem : AbstractScriptItem
	{
		public TimeStamp	time;
		public DateTime		startedTime;
		public string		displayTimeStamp;

		public TimerItem ( AbstractScriptList parent ) : base(parent)
		{
			startedTime = DateTime.Now;
		}
		
		public string Apply ( TimeStamp clock, TimeStamp since )
		{
			if( !Enabled )
				return null;

			// An absolute timer compares against clock time, otherwise against time since start.
			TimeStamp against = time.absolute ? clock : since;

			if(against.Compare(time))
			{
				Args matches = new Args();

				// The matched hours, minutes and seconds become %1..%3 for the payload.
				matches.Vars[1] = against.hours;
				matches.Vars[2] = against.mins;
				matches.Vars[3] = against.secs;

				return Parent.varList.PrepareActionAlias (payload, matches);
			}
			else
				return null;
		}

		public override void SaveItem(StreamWriter sw)
		{
			// displayTimeStamp, not the parsed time, is written so it reloads in the form the user
			// gave.
			sw.Write("#timer {" + trigger + "} {" + displayTimeStamp + "} {" + payload + "} {" +
				group + "}\r\n"); 
		}
	}
}
