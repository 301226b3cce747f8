using System;
using System.Windows.Forms;
using System.Diagnostics;
using ICSharpCode.Core.Services;
using System.Collections;
using System.Threading;
using System.Timers;

namespace ScriptEngine
{
public class MudQueue : AbstractService, ICommand
{
	private class MudQueueItem 
	{
		public int delay;
		public string command;
		
		public MudQueueItem(string _command, int _delay)
		{
			command = _command;
			delay = _delay; 
		}		
	}

	private Queue mudQueue;
	private System.Timers.Timer delayTimer;
	private MudQueueItem currentItem;
	private Interpreter interpreter;
	private PathMap pathMap;

	public MudQueue()
	{
		Initialize += new EventHandler(MudQueue_Initialize);
	}

	private void MudQueue_Initialize(object sender, EventArgs e)
	{
		interpreter = (Interpreter)GetSessionService(typeof(Interpreter));
		pathMap = (PathMap)GetSessionService(typeof(PathMap));
		mudQueue = new Queue();
		delayTimer = new System.Timers.Timer();
        currentItem = null;
		delayTimer.Enabled = false;
		delayTimer.AutoReset = false;
		delayTimer.Elapsed += new ElapsedEventHandler(this.delayTimer_Elapsed);
	}

	public void Add(string command, int delay)
	{
		lock (this)
		{
			mudQueue.Enqueue(new MudQueueItem(command, delay));
		}
		ProcessQueue();
	}
	
	// Stop the delay timer and process the current item
	private void delayTimer_Elapsed(object sender, ElapsedEventArgs e)
	{
		lock (this)
		{
		    if (currentItem != null && currentItem.command.Length > 0)
				ToMud(currentItem.command);
			currentItem = null;
        }
		ProcessQueue();
	}

    // Process next item in the queue	
	private void ProcessQueue()
	{
		lock (this)
		{
            // If a delay is running, do nothing
		    if (currentItem != null) return;
			
			while (mudQueue.Count > 0)
			{
			    // Dequeue the next command
				currentItem = (MudQueueItem)mudQueue.Dequeue();
				
				// If the dequeued item has no delay, process it immediately
				if (currentItem.delay == 0)
				{
					ToMud(currentItem.command);
				  	currentItem = null;
					continue;
				}

				// For delayed commands, start the timer and exit.
				// We will wait for the timer to send the actual command.
				delayTimer.Interval = currentItem.delay;
				delayTimer.Start();
				break;				
			}

		}
	}
	
	// check map, and send to the mud.
	private void ToMud(string command)
	{
		pathMap.PreCommandCheck(command);
		interpreter.RawTextToMud(command);
		pathMap.PostCommandCheck(command);
	}


///////////////// ICommand Implementation ///////////////////////

	public void ProcessCommand(String verb, String args, String session)
	{
		if (verb == "swclear")
			SpeedwalkClearCommand();
	}	

	private void SpeedwalkClearCommand()
	{
		lock (this)
		{
			mudQueue.Clear();
			delayTimer.Stop();
			currentItem = null;
			interpreter.Display("#Speedwalk cleared.\r\n");
		}
	}
	
}

}
