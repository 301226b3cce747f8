/*
 * Base for one script entry: a trigger, a payload, a group name and an enabled flag, owned by the
 * AbstractScriptList given to the constructor. CompareTo orders items by trigger, and the list's
 * sorted ArrayList and its binary searches depend on that order. SaveItem writes nothing here;
 * subclasses override it and build their brace-delimited save line with the two Format helpers.
 */
using System;
using ICSharpCode.Core.Services;
using System.IO;

namespace ScriptEngine
{
	public abstract class AbstractScriptItem : IScriptElement, IComparable
	{
        protected string trigger;
        protected string payload;
        protected bool enabled;
        protected string group;
		protected AbstractScriptList parent;
        public AbstractScriptList Parent { get { return parent; } }

		public string Trigger
		{
			get { return trigger; }
			set { trigger = value; }
		}

		public string Payload
		{
			get { return payload; }
			set { payload = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
		
		public string Group
		{
			get { return group; }
			set { group = value; }
		}
		
		public AbstractScriptItem(AbstractScriptList parent)
		{
			this.parent = parent;
		}

        public virtual void Set(string trigger, string payload, string group, bool enabled)
        {
            this.trigger = trigger;
            this.payload = payload;
            this.group = group;
            this.enabled = enabled;
        }
		
		public virtual bool Match(EncodedString input)
		{
			return (input.Match(trigger));
		}

        public virtual void SaveItem(StreamWriter sw)
        {
        }

        /// <summary>
        /// For trigger "k", payload "kill %1" and group "combat" this gives " {k} {kill %1}
        /// {G|combat}"; with an empty group the G part is left out.
        /// </summary>
        protected virtual string FormatSaveItem()
        {
            if (group != "")
                return " {" + trigger + "} {" + payload + "} {G|" + group + "}";
            else
                return " {" + trigger + "} {" + payload + "}";
        }

        protected virtual string FormatSaveSimpleItem()
        {
            if (group != "")
                return " {" + trigger + "} {G|" + group + "}";
            else
                return " {" + trigger + "}";
        }

        /// <summary>
        /// Throws for any object that is not an AbstractScriptItem, null included.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is AbstractScriptItem)
                return trigger.CompareTo(((AbstractScriptItem)obj).trigger);
            else
                throw new ArgumentException("object is not a Script Item");
        }
	}
}
