using System;
using System.Windows.Forms;
using Iterators;

namespace ScriptEngine
{
	/// <summary>
	/// A time of day or a time since a timer was set, as hours, minutes and seconds. A timer's
	/// own time may hold "*" in any field, which matches every value; written forms are
	/// "[@][[h:]m:]s", missing leading fields being 0 and a leading '@' meaning clock time
	/// (absolute) rather than time since the timer was set.
	/// </summary>
	public class TimeStamp
	{
		public bool absolute;
		public string hours;
		public string mins;
		public string secs;

		/// <summary>
		/// Parses a written time; throws FormatException when it is not one.
		/// </summary>
		public TimeStamp(string text)
		{
			text = text.Trim();
			absolute = text.StartsWith("@");
			if (absolute)
				text = text.Substring(1);

			string[] parts = text.Split(':');
			if (parts.Length > 3)
				throw new FormatException("Too many fields in time " + text);

			string[] fields = new string[] {"0", "0", "0"};
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i].Trim();
				fields[3 - parts.Length + i] = (part == "*") ? part : UInt32.Parse(part).ToString();
			}
			hours = fields[0];
			mins = fields[1];
			secs = fields[2];
		}

		/// <summary>
		/// A point in time, absolute (clock) or relative (elapsed).
		/// </summary>
		public TimeStamp(TimeSpan span, bool absolute)
		{
			this.absolute = absolute;
			hours = ((int)span.TotalHours).ToString();
			mins = span.Minutes.ToString();
			secs = span.Seconds.ToString();
		}

		/// <summary>
		/// Whether this point in time matches the given timer time, field by field.
		/// </summary>
		public bool Compare(TimeStamp time)
		{
			return Field(hours, time.hours) && Field(mins, time.mins) && Field(secs, time.secs);
		}

		static bool Field(string value, string pattern)
		{
			return pattern == "*" || pattern == value;
		}
	}

	/// <summary>
	/// Per-session list of timers: #timer {name} {time} {commands} {group}. Once a second each
	/// enabled timer whose time matches has its commands run through the Interpreter, on the UI
	/// thread (a Windows Forms timer).
	/// </summary>
	public class TimerList : AbstractScriptList, ICommand
	{
		private System.Windows.Forms.Timer pollTimer;
		private long lastSecond;

		public TimerList()
		{
			Initialize += new EventHandler(TimerList_Initialize);
			Unload += new EventHandler(TimerList_Unload);
		}

		private void TimerList_Initialize(object sender, EventArgs e)
		{
			lastSecond = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;

			// Polled ten times a second; whole seconds are counted against the clock.
			pollTimer = new System.Windows.Forms.Timer();
			pollTimer.Tick += new EventHandler(TimerEventProcessor);
			pollTimer.Interval = 100;
			pollTimer.Start();
		}

		private void TimerList_Unload(object sender, EventArgs e)
		{
			pollTimer.Stop();
		}

		public void ProcessCommand(string verb, string args, string session)
		{
			if (verb == "timer")
				TimerCommand(args);
		}

		/// <summary>
		/// Without commands, lists the timers matching the name. The group is a plain name, as
		/// TimerItem saves it.
		/// </summary>
		void TimerCommand(string args)
		{
			string name = interpreter.GetArgInBraces(ref args, false);
			string time = interpreter.GetArgInBraces(ref args, false);
			string payload = interpreter.GetArgInBraces(ref args, true);
			string group = interpreter.GetArgInBraces(ref args, true);

			if (payload == "")
			{
				ListCommand(name, "timer");
				return;
			}

			TimerItem item = new TimerItem(this);
			try
			{
				item.time = new TimeStamp(time);
			}
			catch (Exception)
			{
				interpreter.DisplayError("#Bad time {" + time + "}: use [@][[h:]m:]s, * for any value.\r\n");
				return;
			}
			item.displayTimeStamp = time;

			AddItem(item, name, payload, group);
			interpreter.OptionalDisplay("#Ok. {" + name + "} now runs {" + payload + "} at {" + time + "}.\r\n");
		}

		/// <summary>
		/// Each second passed since the last poll is run in turn; after a gap of more than ten
		/// seconds the missed ones are skipped.
		/// </summary>
		private void TimerEventProcessor(Object sender, EventArgs e)
		{
			long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;

			if (now - lastSecond <= 10L)
			{
				while (lastSecond < now)
					RunSecond(++lastSecond);
			}
			else
				lastSecond = now;
		}

		private void RunSecond(long second)
		{
			DateTime at = new DateTime(second * TimeSpan.TicksPerSecond);
			TimeStamp clock = new TimeStamp(at.TimeOfDay, true);

			// Commands may change the list, so it is walked over a copy.
			foreach (TimerItem item in new IterIsolate(scriptList))
			{
				TimeSpan elapsed = at - item.startedTime;
				if (elapsed < TimeSpan.Zero)
					continue;

				string commands = item.Apply(clock, new TimeStamp(elapsed, false));
				if (commands != null)
					interpreter.Interpret(commands, false);
			}
		}

		public override AbstractScriptItem NewItem()
		{
			TimerItem item = new TimerItem(this);
			item.time = new TimeStamp("0");
			item.displayTimeStamp = "0";
			return item;
		}

		public override string PropertyDialogStrings()
		{
			return "Timer|Timer Name|Commands";
		}
	}
}
