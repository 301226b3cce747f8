/*
 * Base for scripts: Main stores the given Wintin object for subclasses, then calls the overridable
 * Init; Dispose only suppresses finalization.
 */
using System;

namespace ScriptEngine
{
    public class WintinScript : IScript, IDisposable
    {
        protected Wintin wintin;

        public WintinScript() 
        {
        }
        
        public void Main(Wintin wt)
        {
            wintin = wt;
            Init();
        }

        public virtual void Init()
        {            
        }

        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
