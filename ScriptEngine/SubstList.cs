namespace ScriptEngine
{
	public class SubstList : AbstractScriptList, ICommand
	{
		public bool ignore;

		public SubstList()
		{
			ignore = false;
		}

		// Process command. Look for verbs that this plugin know about, "substitute",
		// "unsubstitute" and "togglesubs".

		public void ProcessCommand(string verb, string args, string session)
		{
			if( verb == "substitute" )
				AddCommand(args, "substitute", new SubstItem(this));

			else if( verb == "unsubstitute" )
				UnaddCommand(args, "a substitute");

			else if( verb == "togglesubs" )
				ToggleCommand(args);
		}

		// #TOGGLESUBS command.
		
		void ToggleCommand(string args)
		{
			switch( interpreter.GetArgInBraces(ref args, false) ) {
				
				case "on": 
					// Note "on" sets ignore, turning substitutions off; any other argument
					// toggles.
					ignore = true;
					break;
					
				case "off": 
					ignore = false;
					break;
					
				default:
					ignore = !ignore;
					break;
			}

			interpreter.OptionalDisplay("#OK, substitutions will now be " + (ignore?"ignored" : "processed") + ".\r\n");
		}

		// Apply() -- apply all un-matched items in list to input and return result.
	
		public EncodedString Apply(EncodedString input )
		{
			if( ignore )
				return input;

			EncodedString output = input;

			// Items run in list order, each one seeing the output of the previous ones, so earlier
			// substitutions can change what later ones match.
			foreach(SubstItem item in scriptList)
				output = item.Apply(output);
				
			return output;
		}

		public override AbstractScriptItem NewItem()
		{
			return new SubstItem(this);
		}

		public override	string	PropertyDialogStrings()
		{
			return "Substitute|Text From Mud|Text To Substitute";
		}
	}
}
