/*
 * A script item whose payload is either a command template or C# or VB source, chosen by type.
 * Compile, which ExtendedScriptList.AddItem calls after setting the type, writes a source payload
 * to a temporary file, loads it through CSScript and keeps one Script object created by AsmHelper;
 * a command-template item compiles to nothing. RunScript then calls that object's Main with a
 * Wintin object made once per item and set up again on each call. Without compiled code RunScript
 * does nothing. Saving flattens line breaks with OneLine and adds a T option so the type can be
 * read back.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using CSScriptLibrary;
using ICSharpCode.Core.Services;



// Extended script item (used by #actions and #alias) supports WinTin++, VB and C# scripts.

namespace ScriptEngine
{
	public abstract class ExtendedScriptItem : AbstractScriptItem
	{
		public enum ScriptTypes {Wintin, VB, CS}		// values available for the type property

        /// <summary>
        /// Holds a ScriptTypes value as an int; values outside the enum save as WT.
        /// </summary>
        protected int type;
        protected Assembly compiledCode;
        protected ReceivedText receivedText;
        protected AsmHelper helper;
        protected IScript script;
        protected Wintin wintin;


        public int ScriptType
        {
            get { return type; }
            set { type = value; }
        }

        public ExtendedScriptItem(AbstractScriptList parent) : base(parent)
        {
            receivedText = (ReceivedText)ServiceManager.Services.GetService(typeof(ReceivedText), parent.ServiceInstance);
            wintin = null;
        }

        /// <summary>
        /// Every item set through the four-argument form becomes a Wintin type;
        /// ExtendedScriptList.AddItem sets ScriptType afterwards.
        /// </summary>
        public override void Set(string trigger, string payload, string group, bool enabled)
        {
            this.trigger = trigger;
            this.payload = payload;
            this.group = group;
            this.enabled = enabled;
            this.type = (int) ScriptTypes.Wintin;
        }

        public virtual void Set(string trigger, string payload, string group, bool enabled, int type)
        {
            this.trigger = trigger;
            this.payload = payload;
            this.group = group;
            this.enabled = enabled;
            this.type = type;
        }
		
        protected override string FormatSaveItem()
        {
            if (group != "")
                return " {" + trigger + "} {" + OneLine(payload) + "} {G|" + group + "} {T|" + ToType() +"}";
            return " {" + trigger + "} {" + OneLine(payload) + "} {T|" + ToType() + "}";
        }


        // This converts multi-line scripts to compact one-line format for saving.
        // Newlines (\n) are converted to actual '\' + 'n' pairs (and similarly for returns)

        private string OneLine(string txt)
        {
            // Backslashes are doubled so MultiLine can tell them from the escapes: a payload a\b,
            // a line break, then c is saved as a\\b\nc and read back unchanged.
            StringBuilder sb = new StringBuilder("");
            for (int i = 0; i < txt.Length; i++)
            {
                switch (txt[i])
                {
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    case '\\':
                        sb.Append("\\\\");
                        break;
                    default:
                        sb.Append(txt[i]);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Any type value other than VB or CS saves as WT.
        /// </summary>
        private string ToType()
        {
            switch (type)
            {
                case (int)ScriptTypes.CS:
                    return "CS";
                case (int)ScriptTypes.VB:
                    return "VB";
                default:
                    return "WT";
            }
        }

        public virtual bool Compile()
        {
            bool retval = true;
            
            // When the previous script object is IDisposable it and its helper are disposed; the
            // Wintin object is disposed either way and rebuilt on the next RunScript.
            if (compiledCode != null && script is IDisposable)
            {
                ((IDisposable) script).Dispose();
                helper.Dispose();
            }

            if (wintin != null)
            {
                wintin.Dispose();
                wintin = null;
            }

            compiledCode = null;

            if (ScriptType ==(int)ScriptTypes.CS || ScriptType ==(int)ScriptTypes.VB)
            {
                string tempFile = Path.GetTempFileName();
                string sourceFile = tempFile + ((ScriptType == (int)ScriptTypes.CS) ? ".cs" : ".vb");
                try
                {
                    using (StreamWriter sw = new StreamWriter(sourceFile))
                    {
                        sw.Write(payload);
                    }

                    // The assembly must contain a type named Script that implements IScript.
                    // Otherwise the cast throws and is reported as a compile error, and the item
                    // is left without compiled code.
                    compiledCode = CSScript.Load(sourceFile, null, false);

                    if (compiledCode != null)
                    {
                        helper = new AsmHelper(compiledCode);
                        script = (IScript) helper.CreateObject("Script");
                    }
                }

                catch (Exception e)
                {
                    // A failed compile leaves no compiled code, so RunScript does nothing until a
                    // later successful Compile; this is the only path that returns false.
                    compiledCode = null;
                    ReportCompileErrors(e);
                    retval = false;
                }
                finally
                {
                    // The temporary files are deleted whether or not compilation succeeded.
                    File.Delete(sourceFile);
                    File.Delete(tempFile);
                }
            }
            return retval;
        }

        public void RunScript(string line, Args args)
        {
            if (compiledCode != null)
            {
                if (wintin == null)
                    wintin = new Wintin(parent.ServiceInstance, trigger);
                // Setup receives the connection state, the triggering line and the Args for this
                // call.
                wintin.Setup(receivedText.connected, line, args);

                try
                {
                    script.Main(wintin);
                }
                catch (Exception e)
                {
                    // Script errors are shown and swallowed, so a failing script does not stop its
                    // caller, such as the loop over actions.
                    MessageBox.Show(e.Message);
                }
            }
        }

        protected virtual void ReportCompileErrors(Exception e)
        {
            string msg = e.Message;
            // Everything before the first "(" is taken as the file name, and each occurrence of it
            // becomes a line break: "f.cs(3,5): e1 f.cs(4,1): e2" shows as two lines starting
            // "(3,5)" and "(4,1)". A message that starts with "(" or has none is shown as it is.
            int paren = msg.IndexOf("(");
            if (paren > 0)
            {
                string fileName = msg.Substring(0, paren);
                msg = msg.Replace(fileName, "\r\n");
            }

            parent.interpreter.DisplayError("\r\nCompile error(s) in script for '" + trigger + "':");
            parent.interpreter.DisplayError(msg);
        }
    }
}
