/*
 * Parses a comma-separated payload into trimmed entries and reads them as key/value pairs, with
 * keys at even indices and each value just after its key. SetKeyVal and GetKeyVal find keys
 * through FindKeyPos, and Render joins the entries back with commas. Commas are refused in keys
 * and values because they would split into extra entries when the rendered text is parsed again.
 */
using System;
using System.Collections;

namespace ScriptEngine
{
	public class ChainedList : ArrayList
	{
        public ChainedList (string payload)
        {
            // An empty payload gives an empty list, not one empty entry.
            string[] parts = payload.Split(new char[]{','});
            if (payload != "")
                foreach (string part in parts)
                    Add (part.Trim());
        }

        public string Render()
        {
            string joined = null;
            foreach (string entry in this)
                if (joined == null)
                    joined = entry;
                else
                    joined = joined + "," + entry;
            // An empty list renders as "" rather than null.
            return joined == null ? "" : joined;
        }

        private bool IsEven(int i)
        {
            return ((i/2)*2 == i);
        }
        
        public bool SetKeyVal(string key, string val)
        {
            if (key.IndexOf(',') >= 0 || val.IndexOf(',') >= 0)
                return false;
            // For example, with ["a","1","b"], setting "b" to "2" finds "b" at index 2; there is
            // no entry after it, so "2" is appended.
            int i = FindKeyPos(key);
            if (i >= 0)
                if (Count > i + 1)
                    this[i+1] = val;
                else
                    Add (val);
            else
            {
                // An odd count gets an empty value first, so the new key lands at an even index.
                if (!IsEven(Count))
                    Add ("");
                Add (key);
                Add (val);
            }
            return true;
        }

        public string GetKeyVal(string key)
        {
            if (key.IndexOf(',') >= 0) return "";
            int i = FindKeyPos(key);
            if (i >= 0 && Count > i+1)
                return (string)this[i+1];
            else
                return "";
        }
        public int FindKeyPos(string key)
        {
            int i = 0;
            do
            {
                // A match at an odd index is a value, so the search starts again just past it: in
                // ["x","a","a","1"], the key "a" is first found at 1, then at 2, and 2 is
                // returned.
                i = this.IndexOf (key, i);
                if (i < 0 || IsEven(i))
                    return i;
                i++;
            }
            while (i < Count);
            return -1;
        }
    
   }
}
