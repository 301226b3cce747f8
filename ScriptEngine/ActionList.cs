/*
 * Applies the list's actions to incoming text and handles the action, unaction and ignore
 * commands. On Initialize it subscribes to the session ReceivedText's ActionText event, so each
 * received line reaches Apply, which tries every action in turn and hands each result to the
 * interpreter. Adding goes through Add, which parses the trigger, payload and options and then
 * calls ExtendedScriptList.AddItem, which compiles script types. The ignore flag stops Apply
 * before any action is tried.
 */
using System;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Summary description for ActionList.
	/// </summary>
	
	public class ActionList : ExtendedScriptList, ICommand
	{
        public bool ignore;
		// constructor
		public ActionList() : base()
		{
			// The base constructor subscribed first, so its handler has created the list and
			// fetched the interpreter by the time this one runs.
			Initialize += new EventHandler(ActionList_Initialize);
            ignore = false;
		}
		
		private void ActionList_Initialize(object sender, EventArgs e)
		{
			ReceivedText receivedText = (ReceivedText)GetSessionService(typeof(ReceivedText));
            receivedText.ActionText += new ReceivedText.ActionTextEventHandler(OnReceivedLine);
		}
		
		// Command processing
		
		public void ProcessCommand(string verb, string args, string session)
		{
			// Other verbs are ignored.
			if (verb == "action")
				Add(args, new ActionItem(this));
			else if (verb == "unaction")
				UnaddCommand(args, "an action");
            else if (verb == "ignore")
                IgnoreCommand(args);
		}

        private void IgnoreCommand(string args)
        {
            string arg = interpreter.GetArgInBraces(ref args, false);
            // "on" and "off" set the flag; anything else, including no argument, toggles it.
            switch (arg)
            {
                case ("on"):
                    ignore = true;
                    break;
                case ("off"):
                    ignore = false;
                    break;
                default:
                    ignore = !ignore;
                    break;
            }

            interpreter.OptionalDisplay("#OK, actions will now be " + (ignore ? "ignored" : "processed") + ".\r\n");
        }

        protected void Add(string args, ActionItem newitem)
        {
            string trigger, payload, option, group = "";
            bool oneShot = false;
            int type = (int)ExtendedScriptItem.ScriptTypes.Wintin;

            trigger = interpreter.GetArgInBraces(ref args, false);
            // MultiLine turns backslash escapes into real line breaks before the payload is
            // stored.
            payload = MultiLine(interpreter.GetArgInBraces(ref args, true));

            if (payload == "")
                ListCommand(trigger, "action");
            else
            {
                // Options are read one brace group at a time until none are left. "G|name" sets
                // the group, "T|CS", "T|VB" or "T|WT" sets the script type, and anything starting
                // with O makes the action one-shot; an unknown T value keeps the current type.
                while ((option = interpreter.GetArgInBraces(ref args, true)) != "")
                {
                    if (option.Length < 1)
                        continue;
                    else if (option[0] == 'G' && option.Length > 2)
                    {
                        if (option[1] == '|')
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
                    else if (option[0] == 'O')
                        oneShot = true;
                }

                AddItem(newitem, trigger, payload, group, type);
                // Set after AddItem, which has already stored and compiled the item.
                newitem.oneShot = oneShot;
                interpreter.OptionalDisplay("#Ok. {" + trigger + "} now actions {" + payload + "}.\r\n");
            }
        }
		
		// Try to fire my actions against a received line.
        public bool Apply(EncodedString input)
        {
            if (ignore)
                return false;

            EncodedString output;
            bool fired = false;

			// One-shot actions are removed from scriptList during the loop, so the loop runs over
			// IterIsolate rather than scriptList itself.
			foreach (ActionItem action in new Iterators.IterIsolate(scriptList))
			{
				output = action.Apply(input);
				if (output != null)
				{
					// Each output is interpreted at once, before later actions are checked against
					// the same line.
					interpreter.Interpret(output.ClearText, false);
					fired = true;
                    if (action.oneShot)
                        RemoveFromList(action);
				}
			}

			// Script-type actions return an empty result once their script has run, so they count
			// as fired and a one-shot one is removed.
			return fired;
         }

        public override AbstractScriptItem NewItem()
        {
            return new ActionItem(this);
        }

        public override String PropertyDialogStrings()
        {
            return "Action Item|Action Text|Action Commands";
        }

        private void OnReceivedLine(object sender, ReceivedTextEventArgs e)
        {
            Apply(e.Text);
        }
    }
}
