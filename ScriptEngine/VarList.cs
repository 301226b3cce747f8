/*
 * Holds the script's named variables and implements the commands that read and change them.
 * ProcessCommand dispatches each verb to a handler. Handlers find or create VarItem entries
 * through the inherited Search and AddItem, and treat list-valued payloads through ChainedList,
 * which parses a payload string and renders it back. SubstituteVars expands %n and $n placeholders
 * from an Args, SubstituteMyVars expands $name variables, and PrepareActionAlias runs both in that
 * order. CheckOneAction, MatchTrigger and MatchString match a line against a trigger pattern and
 * capture the %n pieces into Args. The Initialize event must fire before any substitution, because
 * it fills the marker characters and defaultArgs that those methods read.
 */
namespace ScriptEngine
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using System.Text;
    
    /// <summary>
    /// VarList is a simple extension of AbstractScriptList.
    /// It doesn't really have all that much to do with 
    /// being new or special.... mostly it's just to 
    /// localize all the variable-specific stuff.
    /// </summary>
    public class VarList : AbstractScriptList, ICommand
	{
        /// <summary>
        /// Set when Initialize fires; $time reports whole seconds elapsed since this moment.
        /// </summary>
        private DateTime startedTime;
        /// <summary>
        /// Args used by SubstituteVars whenever the caller passes null. PrepareActionAlias replaces
        /// it with any non-null Args, so it keeps the captures of the most recent match for later
        /// calls.
        /// </summary>
        private Args defaultArgs;

        /// <summary>
        /// Read by SubstituteMyVars and MatchTrigger with IndexOfAny, so both need
        /// VarList_Initialize to have run first; IndexOfAny throws on a null array.
        /// </summary>
        private char[] markerChars;
        private string markerPattern;

        /// <summary>
        /// Standard dude.
        /// </summary>
        public VarList() 
        {
            // The fields that depend on the interpreter's brace characters are filled in by the
            // Initialize handler rather than here.
            Initialize += new EventHandler(VarList_Initialize);
        }

        /// <summary>
        /// Runs when the base list raises Initialize, and sets the start time, an empty default
        /// Args and the marker characters from the interpreter's brace characters.
        /// </summary>
        private void VarList_Initialize(object sender, EventArgs e)
        {
            startedTime = System.DateTime.Now;
            defaultArgs = new Args();
            // Any of these characters in a string means SubstituteMyVars or MatchTrigger has work
            // to do; a string without them is passed through untouched.
            markerChars = new char[] {'$', '%', interpreter.openBrace, interpreter.closeBrace};
            // Note that ] and [ are reserved chars in a regex!
            markerPattern = "[$%" + interpreter.openBrace + interpreter.closeBrace + "]";
        }

        /// <summary>
        /// The verbs are compared exactly and case-sensitively. An unknown verb falls through every
        /// test and does nothing, with no message.
        /// </summary>
        public void ProcessCommand(string verb, string args, string session)
        {
            if (verb == "variable")
                AddVariableCommand(args);
            else if (verb == "unvariable")
                UnaddCommand(args, "a variable");
            else if (verb == "loop")
                LoopCommand(args);
            else if (verb == "match")
                MatchCommand(args);
            else if (verb == "push")
                PushCommand(args);
            else if (verb == "remove")
                RemoveCommand(args, false);
            else if (verb == "remkey")
                RemoveCommand(args, true);
            else if (verb == "select")
                SelectCommand(args);
            else if (verb == "tolower")
                ToCommand(args, true);
            else if (verb == "toupper")
                ToCommand(args, false);
            else if (verb == "replace")
                ReplaceCommand(args);
            else if (verb == "replacestring")
                ReplaceStringCommand(args);
            else if (verb == "prompt")
                PromptCommand(args);
            else if (verb == "format")
                FormatCommand(args);
        }

        /// <summary>
        /// #var, #variable [{var name}] [{value}]
        /// Returns a list of all the variables or sets one one.
        /// </summary>
        /// <param name="args"></param>
        protected void AddVariableCommand(string args)
        {
            // The name is taken from the first braced argument and the value from the next. An
            // empty value means the user asked for a listing rather than an assignment.
            string name = interpreter.GetArgInBraces(ref args, false);
            string action = interpreter.GetVArgInBraces(ref args, true);
            string option;
            string group = null;
            string trigger = null;

            // With no value, ListCommand shows the variables; a name given here is passed to it as
            // well.
            if (action == "") 
                ListCommand(name, "variable");
            else
            {
                // A null Args makes the value use defaultArgs, the captures left by the last
                // PrepareActionAlias call with real args, before $name variables are expanded.
                action = PrepareActionAlias(action, null);

                // Each remaining braced argument is an option of the form letter, '|', text. For
                // example, {G|combat} sets the group to "combat" and {T|#beep} sets the change
                // trigger.
                while ((option = interpreter.GetArgInBraces(ref args, false)) != "")
                {
                    // The test needs at least one character after the '|', so "G|" on its own is
                    // reported as a bad option. An option with another letter before the '|'
                    // passes the test and is ignored.
                    if (option.Length > 2 && option[1] == '|')
                    {
                        if (option[0] == 'G')
                            group = option.Substring(2);
                        else if (option[0] == 'T')
                            trigger = option.Substring(2);
                    }
                    else
                    {
                        // A bad option stops the whole command, so the variable is not set.
                        interpreter.Display("Bad option: " + option + "\r\n");
                        return;
                    }
                }

                AddVariable(name, action, group, trigger);
            }
        }

        /// <summary>
        /// Determine if the name of a list is valid.
        /// (Starts with a letter; the terms after it,
        /// up to the last, can be letters or numbers.)
        /// </summary>
        /// <param name="name"></param>
        private bool IsValidVarName(string name)
        {
            // An empty name is rejected before name[0] is read.
            if (name.Length < 1)
                return false;

            if (!char.IsLetter(name[0]))
                return false;

            int i = 1;

            // The loop checks only the characters between the first and the last. For a
            // two-character name such as "ab" its body never runs.
            while (i < name.Length - 1)
                if (!char.IsLetterOrDigit(name[i++]))
                    return false;

            return true;
        }

        /// <summary>
        /// Add an item to the variables list.  If there is 
        /// already an item by the same name, it will be 
        /// overwritten.
        /// </summary>
        /// <param name="arg">The name of the variable.</param>
        /// <param name="value">The value of the variable.</param>
        /// <param name="group">The variable's group.  Can be null.</param>
        public void AddVariable(string arg, string value, string group)
        {
            // Passing a null trigger leaves any change trigger already on the variable as it is.
            AddVariable(arg, value, group, null);
        }

        /// <summary>
        /// Add an item to the variables list.  If there is 
        /// already an item by the same name, it will be 
        /// overwritten.
        /// </summary>
        /// <param name="arg">The name of the variable.</param>
        /// <param name="value">The value of the variable.</param>
        /// <param name="group">The variable's group.  Can be null.</param>
        public void AddVariable(string arg, string value, string group, string trigger)
        {
            string index, name;
            ChainedList chain;
            VarItem variable;
            string oldvar = null;

            // The name is trimmed here, so "{ hp }" and "{hp}" set the same variable.
            arg = arg.Trim();
            bool popflag;
            int pos;

            // A name starting with '@' parses but is refused, because popping has no meaning on
            // assignment. For "hp[max]" the parse gives name "hp" and index "max".
            if (!ParseVariableSpec(arg, out name, out index, out popflag, out pos) || popflag)
            {
                interpreter.Display("#'" + arg + "' is not a valid variable name.\r\n");
                return;
            }

            // The group argument is used only when the variable is created below. An existing
            // variable keeps its group.
            variable = (VarItem)Search(name);

            // A new variable has no previous payload, so oldvar stays null and the change test
            // further down sees the value as changed.
            if (variable == null)
            {
                variable = new VarItem(this);
                AddItem(variable, name, "", group == null ? "" : group);
            }
            else
                oldvar = variable.Payload;
            
            // A trigger is stored before the value is assigned, so a trigger given in the same
            // command can already fire for this assignment.
            if (trigger != null)
                variable.changeTrigger = trigger;

            // With no index the whole payload is replaced. With an index only that key's value in
            // the list is set, through ChainedList, and the list is rendered back into the
            // payload.
            if (index == null || index == "")
            {
                variable.Payload = value;
                interpreter.OptionalDisplay("#Ok. {" + name + "} now equals {" + value + "}.\r\n");
            }
            else
            {
                chain = new ChainedList(variable.Payload);
                chain.SetKeyVal(index, value);
                variable.Payload = chain.Render();
                interpreter.OptionalDisplay("#Ok. {" + name + "[" + index + "]} now equals {" + value + "}.\r\n");
            }

            // The change trigger runs only when one is set and the rendered payload actually
            // differs. Assigning the same value again runs nothing.
            if (variable.changeTrigger != "" && variable.Payload != oldvar)
                interpreter.Interpret(variable.changeTrigger, false);
        }

        /// <summary>
        /// #loop listname/start,end option[{option string}]
        /// for each item in a variable, replacing %i in option 
        /// with that item.
        /// </summary>
        /// <param name="args"></param>
        public void LoopCommand(string args)
        {
            // The first argument is either a list variable ("$name" or "$@name") or a numeric
            // range ("first,last"). A comma anywhere in it selects the range form.
            string listname = interpreter.GetArgInBraces(ref args, false);
            string option = interpreter.GetArgInBraces(ref args, true);

            string variableName;

            int comma = listname.IndexOf(',');

            if (comma < 0)
            {
                listname = listname.Trim();

                // The list form needs the '$' and at least one more character. "$" alone or a bare
                // "name" is rejected.
                if (listname.Length < 2 || listname[0] != '$')
                {
                    interpreter.Display("#Bad listname '" + listname + "' in #loop\r\n");
                    return;
                }

                // "$@name" runs the loop the same way but empties the list afterwards.
                bool popflag = (listname[1] == '@');

                variableName = listname.Substring(popflag ? 2 : 1);

                VarItem listVar = (VarItem)Search(variableName);

                if (listVar == null)
                {
                    interpreter.Display("#Nonexistent listname '" + variableName + "' in #loop\r\n");
                    return;
                }

                // The list is parsed once before the loop, so commands run inside the loop that
                // change the variable do not change which items are visited.
                ChainedList chain = new ChainedList(listVar.Payload);
                foreach (string item in chain)
                {
                    Args itemArgs = new Args();
                    // Each trimmed item becomes %0 for the option text. Items that are blank after
                    // trimming are skipped without running the command.
                    itemArgs.Vars[0] = item.Trim();

                    if ((string)itemArgs.Vars[0] == "") continue;

                    // substitute for %%(whatever)
                    string command = SubstituteVars(option, itemArgs);

                    // substitute for $(whatever)
                    command = SubstituteMyVars(command);

                    interpreter.Interpret(command, false);
                }

                // Clearing happens only after every item has run, so commands inside the loop
                // still see the full list.
                if (popflag)
                    listVar.Payload = "";
            }
            else
            {
                // Variables are expanded before the split, so "$start,$end" works as a range when
                // both hold numbers.
                listname = SubstituteMyVars(listname);

                string[] items = listname.Split(new char[] {','});
                // Exactly one comma is allowed. "1,5,2" splits into three parts and is rejected.
                if (items.Length != 2)
                {
                    interpreter.Display("#Bad parameters in #loop\r\n");
                    return;
                }

                int first, last;

                try 
                {
                    first = Convert.ToInt32(items[0].Trim());
                    last = Convert.ToInt32(items[1].Trim());
                }
                catch
                {
                    interpreter.Display("#Bad parameters in #loop\r\n");
                    return;
                }

                // The step is +1 or -1 toward last, and both ends are included. For example, "5,3"
                // runs with %0 = 5, 4, 3, and "2,2" runs once. The loop ends only through the
                // equality test at the bottom.
                for (int i = first; ; i += (last > first) ? 1 : -1)
                {
                    Args itemArgs = new Args();
                    itemArgs.Vars[0] = i.ToString();

                    // substitute for %%(whatever)
                    string command = SubstituteVars(option, itemArgs);

                    // substitute for $(whatever)
                    command = SubstituteMyVars(command);

                    interpreter.Interpret(command, false);

                    // if done...
                    if (i == last)
                        break;
                }
            }
        }

        /// <summary>
        /// Match items to an input if they match the string.
        /// </summary>
        /// <param name="sargs"></param>
        public void MatchCommand(string sargs)
        {
            string outvar, invar, match, output;
            
            outvar = interpreter.GetArgInBraces(ref sargs, false);
            invar  = interpreter.GetArgInBraces(ref sargs, false);
            match  = interpreter.GetArgInBraces(ref sargs, false);
            output = interpreter.GetArgInBraces(ref sargs, true);
            
            // The match text and the output format may be empty, but both variable names are
            // required.
            if(outvar == "" | invar == "") 
            {
                interpreter.Display("#Syntax: #match <outvar> <invar> <match> <format>\r\n");
                return;
            }
            // The input name is looked up as given; unlike #push, a leading '$' is not stripped
            // here.
            VarItem variable = (VarItem)Search(invar);
            
            if(variable == null) 
            {
                interpreter.Display("#Bad list name in #match\r\n");
                return;
            }
            ChainedList invarlist = new ChainedList(variable.Payload);
            ChainedList outvarlist = new ChainedList("");

            foreach(string item in invarlist)
            {
                // args here is not the parameter, which is named sargs, but an Args member of the
                // list. CheckOneAction fills it with the captures of each matching item, and
                // PrepareActionAlias then formats the output from those captures and keeps them as
                // defaultArgs.
                if(CheckOneAction(item.Trim(), match, args))
                    outvarlist.Add(PrepareActionAlias(output, args));
            }
            // The result is written even when nothing matched, which leaves outvar holding an
            // empty list. Going through AddVariable can run outvar's change trigger.
            AddVariable(outvar, outvarlist.Render(), "");
        }
        /// <summary>
        /// Push an item into the front of the $ variables list.
        /// </summary>
        /// <param name="args">args for #push:
        /// #push [$listname] [stuff to push]</param>
        public void PushCommand(string args)
        {
            string listname = interpreter.GetArgInBraces(ref args, false);
            string data = interpreter.GetVArgInBraces(ref args, true);
            
            if (listname == "") 
                interpreter.Display("#Bad list name in #push\r\n");
            else
            {
                data = data.Trim();

                // Data that is blank after trimming is dropped silently, so #push never adds an
                // empty item.
                if (data == "") return;

                // The '$' prefix is optional; "$list" and "list" name the same variable.
                if (listname[0] == '$')
                    listname = listname.Substring(1);

                VarItem variable = (VarItem)Search(listname);

                if (variable == null)
                {
                    variable = new VarItem(this);
                    variable.Payload = "";
                    // A missing list is created on first push, with an empty payload and no group.
                    varList.AddItem(variable, listname, "", "");
                }

                ChainedList list = new ChainedList(variable.Payload);
                list.Add(data);
                // The payload is set directly rather than through AddVariable, so the list's
                // change trigger does not run for a push.
                variable.Payload = list.Render();
                interpreter.OptionalDisplay("#Ok. {"+ listname +"} now equals {"+ variable.Payload + "}.\r\n");
            }
        }
        /// <summary>
        /// Remove an item from the variables list, if that item exists.
        /// </summary>
        /// <param name="args">args for #remove:
        /// #remove [$listname] [stuff to remove]</param>
        public void RemoveCommand(string args, bool key)
        {
            string listname = interpreter.GetArgInBraces(ref args, false);
            string data = interpreter.GetVArgInBraces(ref args, true);
            
            if (listname == "") 
                interpreter.Display("#Bad list name in #remove\r\n");
            else
            {
                // This test happens before trimming, so data made only of spaces goes on to be
                // looked up as an empty item.
                if (data == "") return;

                data = data.Trim();

                if (listname[0] == '$')
                    listname = listname.Substring(1);

                VarItem variable = (VarItem)Search(listname);

                if (variable == null)
                    interpreter.Display("#Bad list name in #remove\r\n");
                else
                {
                    ChainedList list = new ChainedList(variable.Payload);
                    // Only the first item equal to the data is removed.
                    int pos = list.IndexOf(data);
                    if (pos >= 0)
                    {
                        list.RemoveAt(pos);
                        // For #remkey the item that followed the key, its value, is removed too.
                        // For example, with items [hp, 50, sp, 20], "#remkey list hp" leaves [sp,
                        // 20], and the bounds check covers a key at the end with no value.
                        if (key && list.Count > pos)
                            list.RemoveAt(pos);
                        variable.Payload = list.Render();
                    }

                    // The confirmation is shown even when nothing was found, and the payload is
                    // left as it was.
                    interpreter.OptionalDisplay("#Ok. {"+ listname +"} now equals {"+ variable.Payload + "}.\r\n");
                }
            }
        }

        /// <summary>
        /// Cycle through a list (next, prev, or missing/match/found) if the item is matched.
        /// Ex:  #select {list,next,%%1} <command> {}
        /// </summary>
        /// <param name="args"></param>
        public void SelectCommand(string args)
        {
            string options = interpreter.GetArgInBraces(ref args, false);
            string callback = interpreter.GetArgInBraces(ref args, true);
            string[] items;

            // The list name, mode and item are separated by commas, so the item itself cannot
            // contain a comma.
            items = options.Split(new char[] {','});
            if (items.Length != 3)
            {
                interpreter.Display("#Bad options in #select.\r\n");
                return;
            }

            string listname = items[0].Trim();
            string mode = items[1].Trim();
            string item = items[2].Trim();

            // Only the item has $name variables expanded at this point. The callback is expanded
            // later, by SubstAndRun, with the chosen value as %0.
            item = SubstituteMyVars(item);

            // A blank list name finds no variable and gets the bad list name message.
            if (listname.Length > 0 && listname[0] == '$')
                listname = listname.Substring(1);

            VarItem variable = (VarItem)Search(listname);

            if (variable == null)
            {
                interpreter.Display("#Bad list name in #select\r\n");
                return;
            }
            ChainedList list = new ChainedList(variable.Payload);
            int pos = list.IndexOf(item);
            // For next and prev the callback runs with the neighbour of the found item, not the
            // item itself. Nothing runs when the item is absent.
            if (mode == "next")
            {
                if (pos < 0) return;
                // Wraps from the last item to the first. With [a, b, c] and item c, pos becomes 3,
                // which is past index 2, so it wraps to 0 and the callback gets "a".
                if (++pos > list.Count - 1)
                    pos = 0;

                SubstAndRun(callback, (string)list[pos]);
            }
            else if (mode == "prev")
            {
                if (pos < 0) return;
                // Wraps from the first item to the last. With [a, b, c] and item a, pos becomes -1
                // and wraps to 2, giving "c".
                if (--pos < 0)
                    pos = list.Count - 1;

                SubstAndRun(callback, (string)list[pos]);
            }
            else if (mode == "match" || mode == "found")
            {
                // match and found are the same test and pass the searched item as %0.
                if (pos >= 0) SubstAndRun(callback, item);
            }
            else if (mode == "missing")
            {
                // missing runs the callback only when the item is not in the list, for example to
                // add it.
                if (pos < 0) SubstAndRun(callback, item);
            }
            else 
                interpreter.Display("#Bad mode in #select.\r\n");
        }

        /// <summary>
        /// If item is in list, replace it.
        /// </summary>
        /// <param name="args"></param>
        public void ReplaceCommand(string args)
        {
            string options = interpreter.GetArgInBraces(ref args, false);
            string replacement = interpreter.GetVArgInBraces(ref args, true);
            string[] items;

            items = options.Split(new char[] {','});
            if (items.Length != 3)
            {
                interpreter.Display("#Bad options in #replace.\r\n");
                return;
            }

            string listname = items[0].Trim();
            string mode =     items[1].Trim();
            string item =     items[2].Trim();

            item = SubstituteMyVars(item);

            if (listname.Length > 0 && listname[0] == '$')
                listname = listname.Substring(1);

            VarItem variable = (VarItem)Search(listname);

            if (variable == null)
            {
                interpreter.Display("#Bad list name in #replace\r\n");
                return;
            }
            ChainedList list = new ChainedList(variable.Payload);
            int pos = list.IndexOf(item);
            // An absent item ends the command quietly, before the mode is checked, so a bad mode
            // is reported only when the item is present.
            if (pos < 0) return;
            // next and prev replace the neighbour of the found item, with the same wrap-around as
            // #select; match and found replace the item itself. For example, [a, b, c] with
            // "list,next,b" and replacement x gives [a, b, x].
            if (mode == "next")
            {
                if (++pos > list.Count - 1)
                    pos = 0;
            }
            else if (mode == "prev")
            {
                if (--pos < 0)
                    pos = list.Count - 1;
            }
            else if (mode != "match" && mode != "found")
            {
                interpreter.Display("#Bad mode in #replace.\r\n");
                return;
            }
            // Only the replacement text has $name variables expanded, just before it is stored.
            list[pos] = SubstituteMyVars(replacement);
            // Writing through AddVariable lets the list's change trigger run if the rendered list
            // changed.
            AddVariable(listname, list.Render(), "");
        }

        /// <summary>
        /// Replace a string in a variable
        /// </summary>
        /// <param name="args"></param>
        public void ReplaceStringCommand(string args)
        {
            string varname = interpreter.GetArgInBraces(ref args, false);
            string oldstring = interpreter.GetVArgInBraces(ref args, false);
            string newstring = interpreter.GetVArgInBraces(ref args, false);

            // An empty old string is refused, and string.Replace would throw on one anyway. An
            // empty new string is allowed and deletes every occurrence.
            if (varname.Length == 0 || oldstring.Length == 0)
            {
                interpreter.Display("#syntax: #replacestring {variable} {oldstring} {newstring}\r\n");
                return;
            }

            if (varname[0] == '$')
                varname = varname.Substring(1);
            VarItem variable = (VarItem)Search(varname);
            if (variable == null)
            {
                interpreter.Display("#Bad variable name '" + varname + "' in #replacestring\r\n"); 
                return;
            }

            // The item's Trigger holds the variable's name, as AddItem and PropertyDialog set it.
            // Replace is ordinal and case-sensitive and changes every occurrence. The group only
            // matters when AddVariable creates a variable, which does not happen here.
            AddVariable(variable.Trigger, variable.Payload.Replace(oldstring, newstring), variable.Group);
        }

        private void ToCommand(string args, bool lower)
        {
            // The new item is handed to AddCommand, and its case is changed only after that call
            // returns, on whatever Payload it then holds. A null Payload is left alone.
            VarItem variable = new VarItem(this);
            AddCommand(args, "variable", variable);
            if (variable.Payload != null)
            {
                if (lower)
                    variable.Payload = variable.Payload.ToLower();
                else
                    variable.Payload = variable.Payload.ToUpper();
            }
        }
        /// <summary>
        /// The format is one letter followed by an optional precision, such as "K2". C, K, M and B
        /// need an integer payload; L, R and E pad to a width; D leaves the value as it is.
        /// </summary>
        public void FormatCommand(string args)
        {
            string varname = interpreter.GetArgInBraces(ref args, false);
            string format = interpreter.GetVArgInBraces(ref args, false);
            if (varname.Length == 0 || format.Length == 0)
            {
                interpreter.Display("#syntax: #format {variable} {format}\r\n");
                return;
            }
            if (varname[0] == '$')
                varname = varname.Substring(1);
            string output;
            VarItem variable = (VarItem)Search(varname);
            if (variable == null)
            {
                interpreter.Display("#Bad variable name '" + varname + "' in #format\r\n"); 
                return;
            }
            int number = 0;
            int precision;
            double divided = 0;
            // Only the numeric letters parse the payload. Int32.Parse here rejects group
            // separators, so a value already formatted by C, such as "1,234", cannot be formatted
            // by a numeric letter again.
            if (format[0] == 'C' || format[0] == 'K' || format[0] == 'M' || format[0] == 'B')
            {
                try
                {
                    number = Int32.Parse(variable.Payload);
                }
                catch
                {
                    interpreter.Display("#Can't format '" + varname + "' because it's not a number.\r\n");
                    return;
                }
                divided = number;
            }
            precision = 0;
            // Everything after the letter must be an integer. "K" alone gives precision 0, and
            // "Kx" is reported as a bad precision.
            if (format.Length > 1)
            {
                try
                {
                    precision = Int32.Parse(format.Substring(1, format.Length - 1));
                }
                catch
                {
                    interpreter.Display("#Bad precision specifier in #format.\r\n");
                    return;
                }
            }
            // The precision is checked for every letter, including those that ignore it, so "C150"
            // is refused.
            if (precision < 0 || precision > 99)
            {
                interpreter.Display("#Bad precision specifier in #format.\r\n");
                return;
            }
            // A letter with no case below, like D, keeps the payload unchanged, but it is still
            // written back through AddVariable.
            output = variable.Payload;
            switch (format[0])
            {
                // C ignores the precision and prints a whole number with group separators, such as
                // 1234567 giving "1,234,567" where the culture uses commas.
                case 'C':
                    output = number.ToString("N0");
                    break;
                case 'K':
                    // The division is done in double, so 1234567 with K2 gives 1234.567, printed
                    // as "1,234.57". M and B work the same way with millions and billions.
                    divided /= 1000;
                    output = divided.ToString("N" + precision);
                    break;
                case 'M':
                    divided /= 1000000;
                    output = divided.ToString("N" + precision);
                    break;
                case 'B':
                    divided /= 1000000000;
                    output = divided.ToString("N" + precision);
                    break;
                // L pads on the right to the width: "ab" with L5 becomes "ab" followed by three
                // spaces. A value already at least as wide is only trimmed, never cut.
                case 'L':
                    output = variable.Payload.Trim();
                    while (precision > output.Length)
                    {
                        output += ' ';
                    }
                    break;
                // R pads on the left to the width, so "ab" with R5 becomes three spaces followed
                // by "ab".
                case 'R':
                    output = variable.Payload.Trim();
                    while (precision > output.Length)
                    {
                        output = ' ' + output;
                    }
                    break;
                case 'E':
                    output = variable.Payload.Trim();
                    // E centres by padding both sides while two more characters fit in the width;
                    // an odd gap stays one short, so "ab" with E5 becomes " ab ", 4 characters.
                    while (precision > output.Length+1)
                    {
                        output = ' ' + output + ' ';
                    }
                    break;
                case 'D':
                    break; // D is defaults

            }
            // The result replaces the variable's own value, looked up again by its name in
            // Trigger; the change trigger may run.
            AddVariable(variable.Trigger, output, variable.Group);
        }

        /// <summary>
        /// Runs one command with a single value available as %0 at top level or %%0 inside one pair
        /// of braces, and expands $name variables afterwards.
        /// </summary>
        private void SubstAndRun(string cmd, string arg)
        {
            Args args = new Args();

            // The single argument becomes %0 for the callback.
            args.Vars[0] = arg;

            // substitute for %%(whatever)
            cmd = SubstituteVars(cmd, args);

            // substitute for $(whatever)
            cmd = SubstituteMyVars(cmd);

            interpreter.Interpret(cmd, false);
        }

        /// <summary>
        /// $prompt $x|$comment|$initial
        /// </summary>
        /// <param name="args"></param>
        protected void PromptCommand(string args)
        {
            string arg = interpreter.GetArgInBraces(ref args, false);
            string comment = interpreter.GetVArgInBraces(ref args, true);
            string name, index;
            
            args = args.Trim();
            char passwordChar;

            if (args.Length > 0)
                passwordChar = args[0];
            else
                passwordChar = ' ';

            if (comment == "")
                comment = "Value for variable '" + arg + "'";

            bool popflag;
            int pos;

            // An '@' prefix is rejected, as in AddVariable, but the name is not trimmed first
            // here.
            if (!ParseVariableSpec(arg, out name, out index, out popflag, out pos) || popflag)
            {
                interpreter.Display("#'" + arg + "' is not a valid variable name.\r\n");
                return;
            }

            // The dialog starts with the current value: empty for a missing variable, the whole
            // payload without an index, or the key's value with one.
            string formerContents;
            VarItem variable = (VarItem)Search(name);

            if (variable == null)
                formerContents = "";
            else if (index == null || index == "")
                formerContents = variable.Payload;
            else
            {
                ChainedList chain = new ChainedList(variable.Payload);
                formerContents = chain.GetKeyVal(index);
            }

            // The third argument's first character is passed as the password character; with none,
            // a space is passed.
            PromptDialog prompt = new PromptDialog(formerContents, comment, passwordChar);

            // The keyboard hook override is on only while the modal dialog is open and is switched
            // off again before the result is used.
            KeyboardHook keyboardHook = (KeyboardHook)GetSessionService(typeof(KeyboardHook));
            keyboardHook.SetOverride(true);
            bool cancel = prompt.ShowDialog() == DialogResult.Cancel;
            keyboardHook.SetOverride(false);
            prompt.Dispose();

            if (cancel)
                return;

            // An empty answer, or one equal to the old value, changes nothing. This command
            // therefore cannot clear a variable, and it creates a missing variable only when there
            // is something to store.
            if (formerContents != prompt.Result && prompt.Result != "")
            {
                if (variable == null)
                {
                    variable = new VarItem(this);
                    AddItem(variable, name, "", "");
                }

                // The payload is set directly, so unlike #variable this does not run the
                // variable's change trigger.
                if (index == null || index == "")
                    variable.Payload = prompt.Result;
                else
                {
                    ChainedList chain = new ChainedList(variable.Payload);
                    chain.SetKeyVal(index, prompt.Result);
                    variable.Payload = chain.Render();
                }
            }
        }

        /// <summary>
        /// Substitute %%1, %%2...  for the values in args.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public string SubstituteVars(string str, Args args)
        {
            // At brace depth d a placeholder needs d+1 leading signs, so "%1"
            // works at top level and "%%1" inside one pair of braces, and other counts are left
            // for a later pass.
            int braceDepth = 0;
            int i;
            int k;
            int pos = 0;
            string result = "";
            char[] chars = str.ToCharArray();

            // A null Args falls back to defaultArgs, the captures from the most recent
            // PrepareActionAlias call that had args.
            if (args == null) args = defaultArgs;
            while (pos < chars.Length)
            {
                // A '%' directly after the escape character is not treated as a placeholder here;
                // the escape branch further down handles it.
                if (chars[pos] == '%')
                    if (pos == 0 || chars[pos-1] != interpreter.escapeChar)
                    {
                        i = 0;
                        // i counts the run of '%' signs. The run must be exactly braceDepth+1
                        // long. For example, with Vars[1] = "hi", "say %1 {#echo %%1}" becomes
                        // "say hi {#echo hi}", while "%%1" at top level is copied unchanged.
                        while (pos+i < chars.Length && 
                            chars[pos+i] == '%') i++;
                        if (pos + i < chars.Length)
                        {
                            // Only one digit is read, so %12 is Vars[1] followed by a literal "2".
                            // %r (or %%r one level in) inserts Remvars instead.
                            if (Char.IsDigit(chars[pos+i]) && i == braceDepth + 1)
                            {
                                k = chars[pos+i]-48;
                                result += (string)args.Vars[k];
                                pos += i+1;
                            }
                            else if (chars[pos+i] == 'r' && i == braceDepth + 1)
                            {
                                result += args.Remvars;
                                pos += i+1;
                            }
                            else
                            {
                                // A run with the wrong count, or not followed by a digit or 'r',
                                // is copied together with the next character, so that character is
                                // never examined as a brace.
                                result += new string(chars, pos, i+1);
                                pos += i+1;
                            }
                        }
                        else
                        {
                            // A run of '%' at the very end of the string is copied as it stands.
                            result += new string(chars, pos, chars.Length - pos);
                            pos += chars.Length-pos;
                        }
                        continue;
                    }
                if (chars[pos] == '$')
                    if (pos == 0 || chars[pos-1] != interpreter.escapeChar)
                    {
                        i = 0;
                        while (pos+i < chars.Length && 
                            chars[pos+i] == '$') i++;
                        // $n with the right count inserts argument n with its ';' separators
                        // removed. For example, if Vars[1] is "a;b;c", "$1" becomes "abc". Any
                        // other '$' run is copied so that SubstituteMyVars can deal with it later.
                        if (pos + i < chars.Length && Char.IsDigit(chars[pos+i]) && i == braceDepth + 1)
                        {
                            k = chars[pos+i]-48;
                            // substitute everything between semis
                            int index = 0;
                            string listValue = (string)args.Vars[k];
                            while (index < listValue.Length)
                            {
                                if (listValue[index] == ';')
                                    index++;
                                else
                                    result += listValue[index++];
                            }
                            pos = pos+i+1;
                        }
                        else
                        {
                            result += new string(chars, pos, i);
                            pos += i;
                        }

                        continue;
                    }

                // The depth counts brace pairs to choose how many signs a placeholder needs. After
                // an unmatched close brace the depth falls below zero and no later placeholder can
                // match.
                if (chars[pos] == interpreter.openBrace)
                {
                    braceDepth++;
                    result += chars[pos++];
                }
                else if (chars[pos] == interpreter.closeBrace)
                {
                    braceDepth--;
                    result += chars[pos++];
                }
                else if (chars[pos] == interpreter.escapeChar && braceDepth == 0)
                {
                    // Only at top level: the run of backslashes is copied. If a '%' with a
                    // character after it follows, the last copied backslash is dropped and the '%'
                    // and its next character are copied unsubstituted.
                    while (pos < chars.Length && chars[pos] == '\\')
                        result += chars[pos++];
                    if (pos < chars.Length - 1 && chars[pos] == '%')
                    {
                        result = result.Substring(0, result.Length - 1);
                        result += chars[pos++];
                        result += chars[pos++];
                    }
                }
                else
                    result += chars[pos++];
            }
            return result;
        }

        /// <summary>
        /// Parses "[@]name[index]" at the start of arg. popflag reports the '@', index is the text
        /// inside the first brackets or null, and pos returns how many characters were used, so
        /// callers can skip past the spec. For example, "hp2 rest" gives name "hp2" and pos 3.
        /// </summary>
        private bool ParseVariableSpec(string arg, out string varname, out string index, out bool popflag, out int pos)
        {
            popflag = false;
            varname = null;
            index = null;
            pos = 0;

            try
            {
                // Any reading past the end of arg, as with "", "@" or an unclosed "[", throws and
                // is turned into a false return by the catch below.
                if (arg[pos] == '@')
                {
                    popflag = true;
                    pos++;
                }

                // The name must begin with a letter; later characters may be letters or digits.
                if (!Char.IsLetter(arg[pos])) return false;

                // The scan stops at the first character that is not a letter, digit or '['. That
                // character is not consumed and is not part of pos.
                for ( ; arg.Length > pos && (Char.IsLetterOrDigit(arg[pos]) || arg[pos] == '['); pos++)
                {
                    if (arg[pos] == '[')
                    {
                        // The '@' is skipped when the name is cut, so "@list[x]" gives "list".
                        if (popflag)
                            varname = arg.Substring(1, pos-1);
                        else
                            varname = arg.Substring(0, pos);
                        pos++;
                        index = null;

                        int bracketcount = 0;
                        index = "";
                        // Nested brackets are kept inside the index. For "@list[a[b]]x" the index
                        // is "a[b]", and pos ends at 11, just before the "x".
                        while (bracketcount > 0 || arg[pos] != ']')
                        {
                            if (arg[pos] == '[') bracketcount++;
                            if (arg[pos] == ']') bracketcount--;
                            index += arg[pos++];
                        }
                        // pos steps over the closing ']', and break leaves the for loop before its
                        // own pos++ can run.
                        pos++;
                        break;
                    }
                }

                // With no bracket the name is everything scanned, again without the '@'.
                if (varname == null)
                    if (popflag)
                        varname = arg.Substring(1, pos-1);
                    else
                        varname = arg.Substring(0, pos);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Substitute $name for the payload of the variable 'name'.  If it doesn't
        /// exist, don't do anything.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string SubstituteMyVars(string str)
        {
            // look for, but don't touch escaped $s ("\$")
            int pos = 0;
            int braceDepth = 0;
            VarItem variable;

            // A string with no '$', '%' or brace is returned as it is, without being copied.
            if (str.IndexOfAny(markerChars) < 0)
                return str;

            StringBuilder build = new StringBuilder(50);

            char[] chars = str.ToCharArray();

            while (pos < chars.Length)
            {
                if (chars[pos] == '$')
                    if (pos == 0 || chars[pos-1] != interpreter.escapeChar)
                    {
                        int stringlen;
                        int i = 0;
                        while (chars[pos+i] == '$' && chars.Length > pos+i+1) i++;
                        // The run of '$' must be exactly braceDepth+1 long, the same rule
                        // SubstituteVars uses for '%'. For example, "{#echo $$hp}" expands hp at
                        // depth 1. Otherwise one '$' is copied and the scan goes on from the next
                        // character.
                        if (i != braceDepth + 1 || chars.Length < pos+1)
                        {
                            build.Append(chars[pos++]);
                            continue;
                        }

                        // pos now points at the first character of the variable spec after the '$'
                        // run.
                        pos += i;

                        bool popflag;
                        string index;
                        string name;

                        // pass everything else to the individual variables to model a stack-based language...
                        if (ParseVariableSpec(new string(chars, pos, chars.Length - pos), out name, out index, out popflag, out stringlen))
                        {
                            // The index is expanded first, so "$list[$key]" looks up the key held
                            // in variable key.
                            if (index != null)
                                index = SubstituteMyVars(index);

                            if ((variable = (VarItem)Search(name)) != null)
                            {
                                if (index == null)
                                {
                                    // "$@name" with no index takes the last item off the list,
                                    // inserts it and writes the shorter list back. An empty list
                                    // inserts nothing but is still re-rendered.
                                    if (popflag)
                                    {
                                        ChainedList chain = new ChainedList(variable.Payload);
                                        if (chain.Count > 0)
                                        {
                                            build.Append((string)chain[chain.Count - 1]);
                                            chain.RemoveAt(chain.Count - 1);
                                        }
                                        variable.Payload = chain.Render();
                                    }
                                    else
                                        build.Append(variable.Payload);
                                }
                                else
                                {
                                    ChainedList chain = new ChainedList(variable.Payload);
                                    build.Append(chain.GetKeyVal(index));
                                    // "$@name[key]" inserts the key's value and then removes both
                                    // the key and the value after it, as #remkey does.
                                    if (popflag)
                                    {
                                        int keypos = chain.FindKeyPos(index);
                                        if (keypos >= 0)
                                        {
                                            chain.RemoveAt(keypos);
                                            if (chain.Count > keypos)
                                                chain.RemoveAt(keypos);
                                        }
                                        variable.Payload = chain.Render();
                                    }
                                }
                            }
                            else if (name == "time")
                            {
                                // $time applies only when no variable named time exists. It gives
                                // whole seconds since Initialize, such as "125" after two minutes
                                // and five seconds.
                                TimeSpan elapsed = DateTime.Now - startedTime;
                                build.Append(((int)elapsed.TotalSeconds).ToString());
                            }
                            else
                                build.Append('$', i).Append(chars, pos, stringlen);

                            // The spec is skipped in the source. Any inserted value goes straight
                            // to the output and is not scanned again in this call.
                            pos += stringlen;
                        }
                        else
                            build.Append('$', i).Append(chars[pos++]);

                        continue;
                    }
                    
                // Braces change the depth exactly as in SubstituteVars, so both methods agree on
                // how many signs each level needs.
                if (chars[pos] == interpreter.openBrace)
                {
                    braceDepth++;
                    build.Append(chars[pos++]);
                }
                else if (chars[pos] == interpreter.closeBrace)
                {
                    braceDepth--;
                    build.Append(chars[pos++]);
                }
                else if (chars.Length > pos+1 
                    && chars[pos] == interpreter.escapeChar && chars[pos+1] == '$' 
                    && braceDepth == 0) //do not double-substitute escaped brackets
                {
                    // The escape character is kept. On the next pass the '$' after it fails the
                    // unescaped test and is copied as text, so an escaped "$x" stays as it is.
                    build.Append(chars [pos++]);
                }
                else
                    build.Append(chars[pos++]);
            }
            return build.ToString();
        }

        /// <summary>
        /// Prepare an action string with argument substitutions
        /// and variable substitutions.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public string PrepareActionAlias(string line, Args args)
        {
            // Non-null args are remembered in defaultArgs, so later calls that pass null, such as
            // #variable, use these captures.
            if (args != null)
                defaultArgs = args;
            // % and $n placeholders are expanded before $name variables. A value passed in through
            // %n that contains "$name" is therefore expanded as well.
            string cmdline = SubstituteVars(line, defaultArgs);
            return SubstituteMyVars(cmdline);
        }

        //////////////////////////////////////////////
        ///// ACTIONS

        /// <summary>
        /// Check a single action against a trigger, and all it takes to trigger it.
        /// </summary>
        /// <param name="line">The text to check.</param>
        /// <param name="trigger">The trigger expression.</param>
        /// <param name="args">A place to return args matched.</param>
        /// <returns>True if it matches.</returns>
        public bool CheckOneAction(string line, string trigger, Args args)
        {
            int pos;
            int maxvar;

            System.Collections.ArrayList matchedVars;
            // On a match with placeholders the ten capture slots replace args.Vars. A plain
            // trigger returns null captures and leaves args.Vars as it was.
            if (!MatchTrigger(line, trigger, out matchedVars))
                return false;
            if (matchedVars != null)
                args.Vars = matchedVars;

            pos = 0;
            maxvar = -1;
            // Finds the highest unescaped %n in the trigger. The scan stops one short of the end
            // so that trigger[pos+1] is always in range.
            while (pos < trigger.Length-1)
                {
                // An escaped placeholder is not counted.
                if (trigger[pos] == '%' && (pos == 0 || trigger[pos-1] != interpreter.escapeChar))
                    if (Char.IsDigit(trigger[pos+1]) && trigger[pos+1]-48 > maxvar)
                        maxvar = trigger[pos+1]-48;
                pos++;
                }
            // With placeholders, Remvars is the last capture. For "%1 tells you %2" it is %2.
            if (maxvar >= 0)
                args.Remvars = (string)args.Vars[maxvar];
            else 
                {
                args.Remvars = "";
                // Without placeholders, Remvars is the line from the trigger's length on, not
                // counting a leading '^'. For example, "^You see" against "You see a cat" gives "
                // a cat".
                pos = trigger.Length;
                if (trigger[0] == '^')
                    pos--;
                if (line.Length > pos)
                    args.Remvars = line.Substring(pos);
                }

            return true;
        }

        private bool MatchTrigger(string str, string trigger, out System.Collections.ArrayList vars)
        {
            vars = null;

            // the pos in the subject
            int pos = 0;
            // the pos in the trigger
            int triggerPos = 0;
            
            // A trigger with no '$', '%' or brace is matched as literal text: with a leading '^'
            // it must match at the start of the line, otherwise anywhere in it. The length checks
            // reject a line too short to hold the trigger.
            if (trigger.IndexOfAny(markerChars) < 0)
            {
                if (trigger[0] == '^')
                    if (trigger.Length > str.Length + 1) 
                        return false;
                    else
                        return MatchString(str.ToCharArray(), 0, trigger.ToCharArray(), 1) >= trigger.Length - 1;
                else
                    if (trigger.Length > str.Length)
                        return false;
                    else
                    return str.IndexOf(trigger) >= 0;
            }

            int literalStart, captureEnd, end, matchEnd;
            bool searching;
            char[] match;
            char[] line = str.ToCharArray();
            // $name variables in the trigger are expanded before matching, so the trigger can
            // follow current values. A "$@" in a trigger would pop from its list on every check.
            string expandedTrigger = SubstituteMyVars(trigger);
            match = expandedTrigger.ToCharArray();
            // A trigger whose variables expand to nothing matches no line.
            if (match.Length == 0)
                return false;
            // All ten capture slots start as "", so placeholders that are not in the trigger read
            // as empty.
            vars = new ArrayList();
            for(end = 0; end < 10; end++)
                vars.Add("");

            // An anchored trigger must have its leading literal at line position 0. MatchString
            // returns the position just past that literal, and triggerPos moves forward by the
            // same amount.
            if (match[0] == '^')
                {
                triggerPos++;
                if ((matchEnd = MatchString(line, pos, match, triggerPos)) == -1)
                    return false;
                triggerPos += matchEnd - pos;
                pos = matchEnd;
                }
            else
                {
                // An unanchored trigger tries each line position in turn until its leading literal
                // fits. A trigger that starts with a placeholder fits at once at position 0.
                searching = true;
                matchEnd = -1;
                while (pos < line.Length && searching != false)
                    {
                    if ((matchEnd = MatchString(line, pos, match, triggerPos)) != -1)
                        searching = false;
                    else
                        pos++;
                    }
                if (matchEnd != -1) 
                    {
                    triggerPos += matchEnd - pos;
                    pos = matchEnd;
                    }
                else
                    return false;
                }

            // Each pass expects triggerPos to be on a "%n" and captures the line text up to the
            // next literal of the trigger.
            while (pos < line.Length && triggerPos < match.Length)
                {
                literalStart = triggerPos + 2;
                // A placeholder at the end of the trigger takes the rest of the line. The loop
                // only runs with pos before the line's end, so this capture has at least one
                // character.
                if (literalStart >= match.Length)
                    {
                        vars[match[triggerPos+1]-48] = str.Substring(pos);
                        return true;
                    }
                // The capture ends at the first position where the following literal fits, so it
                // is as short as possible. For "%1 tells you %2" and "Bob tells you hi", " tells
                // you " first fits at 3, %1 = "Bob", and then %2 = "hi".
                captureEnd = pos;
                searching = true;
                matchEnd = -1;
                while (captureEnd < line.Length && searching != false)
                    {
                    if ((matchEnd = MatchString(line, captureEnd, match, literalStart)) != -1)
                        searching = false;
                    else
                        captureEnd++;
                    }
                // The literal found ended at matchEnd in the line. In the example, triggerPos
                // becomes 2 + 14 - 3 = 13, the '%' of "%2", and pos becomes 14.
                if (matchEnd != -1) 
                    {
                    vars[match[triggerPos+1]-48] = str.Substring(pos, captureEnd - pos);
                    // triggerPos moves past the literal text matched, to the next placeholder or the end.
                    triggerPos = literalStart + matchEnd - captureEnd;
                    pos = matchEnd;
                    }
                else
                    return false;
                }

            // Trigger text left when the line ran out is a failure, such as "hp %1" against "hp ".
            // Line text left after the trigger is allowed.
            if (triggerPos < match.Length)
                return false;

            return true;
            }

            // returns position of next substring in line,
            // or -1 if no match.
            private int MatchString(char[] line, int linePos, char[] mask, int maskPos)
            {
            // Compares the mask against the line character by character from the two start
            // positions, and stops early at an unescaped '%' followed by a digit.
            bool atPlaceholder = false;
            while (linePos < line.Length && maskPos < mask.Length)
                {
                // An escaped '%', or one not followed by a digit, is compared as an ordinary
                // character. The escape character itself is compared too.
                if (maskPos <= mask.Length - 1 && mask[maskPos] == '%') 
                    if (maskPos == 0 || mask[maskPos-1] != interpreter.escapeChar)
                        if (maskPos < mask.Length-1 && Char.IsDigit(mask[maskPos+1]))
                        {
                        atPlaceholder = true;
                        break;
                        }
                // Any difference fails the match. The comparison is exact and case-sensitive.
                if (mask[maskPos++] != line[linePos++]) return -1;
                }

            // Success returns the line position just after the compared text. If the line ends
            // before the mask's literal does, the result is -1 even when only a placeholder was
            // left.
            if (maskPos >= mask.Length || atPlaceholder)
                return linePos;
            return -1;
            }
            
        public void ExtractArgs(string line, string payload, out Args args)
        {
            // Splits a typed line into words for a payload that uses %n or $n. Vars[0] is the
            // whole trimmed line, words fill Vars[1] up to the highest number used, and leftover
            // words go to Remvars.
            args = new Args();

            int pos = 0;

            // max number used in a var
            int maxvar = -1;

            // Finds the highest unescaped %n or $n in the payload. A payload that uses none leaves
            // maxvar at -1, and then every word goes to Remvars.
            for ( ; pos+1 < payload.Length; pos++)
                if (pos == 0 || payload[pos-1] != interpreter.escapeChar)
                    if (payload[pos] == '%' || payload[pos] == '$')
                        if (Char.IsDigit(payload[pos+1]))
                            if (payload[pos+1]-48 > maxvar)
                                maxvar = payload[pos+1]-48;

            // All ten slots are created, so any %n read later has a value, "" when no word was
            // assigned to it.
            for (pos = 0; pos < 10; pos ++)
                args.Vars.Add("");

            args.Remvars = "";   // it's supposed to be ""

            // now separate out all the words into their variables....

            line = line.Trim();

            string[] words;
            int i;
            // An empty separator array splits on white space. Repeated spaces therefore give empty
            // words, which take up argument slots too.
            words = line.Split(new char[0]);
            // Vars[0] always holds the whole trimmed line, whatever maxvar is.
            args.Vars[0] = line;
            
            pos = 1;
            i = 0;
            while (pos <= maxvar && i < words.Length)
            {
                int bracePos;
                // A word with an open brace after its first character starts a grouped argument,
                // which runs to the first later word containing a close brace. The text before
                // that close brace ends the argument, and the words are joined with single spaces.
                if ((bracePos = words[i].IndexOf(interpreter.openBrace)) > 0 && bracePos < words[i].Length-1)
                {
                    args.Vars[pos] = words[i++].Substring(bracePos);
                    while (i < words.Length)
                    {
                        if ((bracePos = words[i].IndexOf(interpreter.closeBrace)) >= 0)
                        {
                            if (bracePos > 0)
                                args.Vars[pos] = (string)args.Vars[pos] + " " +
                                    words[i].Substring(0, bracePos);
                            i++;                                    
                            break;
                        }
                        else
                            args.Vars[pos] = (string)args.Vars[pos] + " " + words[i++];
                    }
                }
                else
                    args.Vars[pos] = words[i++];
                pos++;
            }
            // With payload "say %1 %2" and line "hi there friend", %1 = "hi", %2 = "there" and
            // Remvars = "friend".
            while (i < words.Length)
                args.Remvars += (args.Remvars == "" ? "" : " ") + words[i++];
        }

        #region AbstractScriptList Overrides

        /// <summary>
        /// Create a new VarItem
        /// </summary>
        /// <returns></returns>
        public override AbstractScriptItem NewItem()
        {
            // Each new item gets this list as its owner, as in the commands above.
            return new VarItem(this);
        }

        public override string PropertyDialogStrings()
        {
            // Three '|'-separated strings are returned for the base list's property dialog.
            return "Variable|Variable Name|Variable Value";
        }

        /// <summary>
        /// Do the dialog on a variable item.
        /// </summary>
        /// <param name="it"></param>
        /// <returns></returns>
        public override bool PropertyDialog(AbstractScriptItem it)
        {
            VarItemDialog dialog = new VarItemDialog((VarItem)it);

            // Only OK writes back the name, group and change action. Cancel leaves the item
            // untouched and returns false.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                it.Trigger = dialog.name;
                it.Group = dialog.group;
                ((VarItem)it).changeTrigger = dialog.changeAction;
                // Groups are rebuilt and listeners told only after the item's fields have changed,
                // so they see the new name and group.
                this.RebuildGroups();
                this.interpreter.OnListChanged();
                return true;
            }
            return false;
        }

        #endregion
    }
}
