using System;
using System.Windows.Forms;

namespace ScriptEngine
{
	public class TickTimer : ICSharpCode.Core.Services.AbstractService, ICommand
	{
		private System.Windows.Forms.Timer pollTimer = new System.Windows.Forms.Timer();

		private bool			ticking;
		private int				interval;				// seconds between "ticks"
		private int				secsLeft;				// seconds until next tick
		private long			lastTick;				// the server "time" of the last tick
		ReceivedText			receivedText;			// ref to received text service instance

		WorkBench		workbench;

		public TickTimer()
		{
			Initialize +=new EventHandler(TickTimer_Initialize);
		}

		private void TickTimer_Initialize(object sender, EventArgs e)
		{
			receivedText = (ReceivedText) GetSessionService(typeof(ReceivedText));
			workbench = (WorkBench)GetSessionService(typeof(WorkBench));

			ticking = false;		// we're not ticking yet
			interval = 60;			// try to tick every minute
			secsLeft = interval;

			// add some resolution to avoid false ticks...

			pollTimer.Tick += new EventHandler(TimerEventProcessor);
			// Polled every 0.1 s, but whole-second counting happens in TimerEventProcessor against
			// wall time, so a late timer event doesn't lose seconds.
			pollTimer.Interval = 100; // 100 mills == 0.1 seconds
			pollTimer.Start();
		}

		public void ProcessCommand(string verb, string args, string session)
		{
			if( verb == "tick" ) ToTickCommand(); 
			else if( verb == "tickon" ) TickCommand(true); 
			else if( verb == "tickoff" ) TickCommand(false); 
			else if( verb == "tickset" ) TickSetCommand(args); 
			else if( verb == "ticksize" ) TickSizeCommand(args); 
		}


		private void ToTickCommand()
		{
			Interpreter	interpreter = (Interpreter)GetSessionService(typeof(Interpreter));

			if(ticking) // ordinary tick
					interpreter.Display("THERE'S NOW " + secsLeft.ToString() + " SECONDS TO NEXT TICK.\r\n");
			else		// it's not ticking - either junk or really just bad luck
					interpreter.Display("MY TICKER IS OFF! DUNNO SECONDS TO TICK\r\n");
		}

		private void TickCommand(bool on)
		{
			Interpreter	interpreter = (Interpreter)GetSessionService(typeof(Interpreter));

			ticking = on;

			if(ticking)
				interpreter.Display("#TICKER IS NOW ON.\r\n");
			else
			{
				interpreter.Display("#TICKER IS NOW OFF.\r\n");
				workbench.PanelTickCount = "";
			}
		}

		private void TickSetCommand(string args)
		{
			int newticks;

			try
			{
				newticks = Int32.Parse(args);
			}
			catch
			{
				newticks = 0;
			}

			// A number below both elapsed and remaining seconds becomes the seconds left. A
			// non-positive or unparsable argument, or any other number, sets secsLeft to 1 so the
			// tick fires on the next second.
			if(newticks > 0 && secsLeft > newticks && (interval-secsLeft) > newticks)
				secsLeft = newticks;
			else
				secsLeft = 1;
		}

		private void TickSizeCommand(string args)
		{
			Interpreter	interpreter = (Interpreter)GetSessionService(typeof(Interpreter));

			try
			{
				interval = Int32.Parse(args);
			}
			catch
			{
				if(secsLeft != 0)
					interpreter.Display("#TICKSIZE IS " + interval.ToString() + "\r\n");
				else
					interpreter.Display("#TICKSIZE NEEDS A NUMBER!\r\n");
				return;
			}

			if(interval > 0)
			{
				interpreter.Display("#OK NEW TICKSIZE SET\r\n");
				// A new size restarts the countdown and switches ticking on.
				secsLeft = interval;
				TickCommand(true);
			}
			else
			{
				interpreter.Display("#TICKSIZE MUST BE A POSITIVE NUMBER.\r\n");
				interval = 60;
			}
		}


		private void TimerEventProcessor(Object sender, EventArgs e) 
		{	
			long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;

			// Catches up one DecrementTick per elapsed second, but only for gaps of 10 s or less;
			// a longer gap or ticking off just resynchronises lastTick without counting.
			if( ticking && ((now - lastTick) <= 10L)) {
				for(; lastTick < now; lastTick++)
					DecrementTick();
			}
			else
				lastTick = now;
		}
	
		private void DecrementTick()
		{
				string announcement;
				
				// Announces at zero (then reloads interval), at 10 s left and 10 s after the last
				// tick; with interval 60 these are secsLeft 0, 10 and 50.
				if( (secsLeft=secsLeft-1) == 0 ) {
					announcement = "#TICK!!!\r\n";
					secsLeft = interval;
				}
				else if(secsLeft == 10)
					announcement = "#TICK-10\r\n";
				else if(interval-secsLeft == 10)
					announcement = "#TICK+10\r\n";
				else
					announcement = null;

				if(announcement != null)
					receivedText.OnReceivedText(null, announcement);
				workbench.PanelTickCount = secsLeft.ToString();
		}
	}
}
