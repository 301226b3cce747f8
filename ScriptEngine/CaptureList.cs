/*
 * Keeps a list of capture items that collect received lines and fire when a line matches their
 * trigger. When the list is initialized it subscribes to the session's ReceivedText service, so
 * each received line goes through Apply. Apply hands the line to every capture and removes each
 * one that fires. The "capture" and "uncapture" commands add and remove items; Add reads a name, a
 * trigger and optional G| and A| options before storing the item.
 */
using System;
using Iterators;

namespace ScriptEngine
{
	public class CaptureList : AbstractScriptList, ICommand
	{
		public CaptureList()
		{
			this.Initialize += new EventHandler( CaptureList_Initialize );
		}

		private void CaptureList_Initialize(object sender, EventArgs e)
		{
			ReceivedText receivedText = (ReceivedText) GetSessionService( typeof( ReceivedText ) );
			receivedText.ReceivedLine += new ReceivedTextEventHandler( OnReceivedLine );
		}

		/// <summary>
		/// Takes the verb, args, and session of commands and executes them.
		/// </summary>
		public void ProcessCommand(string verb, string args, string session)
		{			
			if (verb=="capture")
				Add(args, new CaptureItem(this));
			else if (verb=="uncapture")
				UnaddCommand(args, "capturing");
		}
		/// <summary>
		/// Handles the actions of addcapture.
		/// </summary>
        protected void Add(string args, CaptureItem newitem)
        {
            string name = interpreter.GetVArgInBraces(ref args, false);
            string trigger = interpreter.GetArgInBraces(ref args, true);
            string option;
            string group="";
            string actions="";
            // With no trigger given, the captures matching the name are listed and nothing is
            // added.
            if (trigger == "")
                ListCommand(name, "capture");
            else
            {
                // Each option has the form "X|value"; G sets the group and A sets the
                // follow-up actions. A later option of the same letter overrides an earlier one.
                while ((option = interpreter.GetArgInBraces(ref args, true)) != "")
                {
                    // An option needs a letter, a bar and a non-empty value, so "G|" alone is
                    // rejected; a bad option stops the whole add, while a well-formed option with
                    // an unknown letter is ignored.
                    if (option.Length <= 2 || option[1] != '|')
                    {
                        interpreter.Display("Bad option: "+option+"\r\n");
                        return;
                    }
                    if (option[0] == 'G')
                        group = option.Substring(2);
                    else if (option[0] == 'A')
                        actions = option.Substring(2);
                }

                AddItem(newitem,name,trigger,group);
                // The actions are attached after AddItem, and the item runs them each time it
                // fires.
                newitem.actions = actions;
                interpreter.OptionalDisplay("#Ok. {"+name+"} now captures {"+trigger+"}.\r\n");
            }
        }

        public bool Apply(EncodedString input)
        {
            bool fired = false;
            // Every capture sees the line even after an earlier one has fired. A capture fires
            // when its Apply returns a non-null result, and it is then removed from the list, so
            // each capture fires at most once.
            foreach (CaptureItem capture in new IterIsolate(scriptList))
            {
                if (capture.Apply (input) != null)
                {
                    RemoveFromList(capture);
                    fired = true;
                }
            }

            return fired;
        }

        public override AbstractScriptItem NewItem(){ return new CaptureItem(this); }

        private void OnReceivedLine ( object sender, ReceivedTextEventArgs e )
        {
            Apply (e.Text);
        }
	}
}
