using System.Collections;

namespace ScriptEngine
{
	public class Args
	{
        private ArrayList vars;
        private string remvars;
        public ArrayList Vars
        {
            get { return vars; }
            set { vars = value; }
        }
        /// <summary>
        /// What %r gives: for an alias the rest of the line past the numbered arguments, for a
        /// trigger the value of its highest-numbered match.
        /// </summary>
        public string Remvars
        {
            get { return remvars; }
            set { remvars = value; }
        }

        public Args()
        {
            vars = new ArrayList();
            // Ten empty slots are made up front, so indexes 0 through 9 can be read without
            // growing the list.
            for (int i = 0; i < 10; i++)
                vars.Add("");
            remvars = "";
        }

	}
}
