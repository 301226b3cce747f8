using System;
using System.Runtime.InteropServices;

namespace ChatServer
{
    /// <summary>
    /// Used to wrap a C# object implementing <see cref="IChatEvents"/> as an unmanaged pointer-sized slot holding a
    /// <see cref="System.Runtime.InteropServices.GCHandle"/> value.
    /// </summary>
    public unsafe struct EventsRoot
    {
    }

    internal unsafe partial class Module
    {
        /// <summary>
        /// Allocates an empty <see cref="System.Runtime.InteropServices.GCHandle"/> and stores it in the slot.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static unsafe EventsRoot* CreateEventsRoot(EventsRoot* root)
        {
            // A null target still yields a valid handle, so a later SetEvents can change the
            // target without allocating again.
            GCHandle handle = GCHandle.Alloc(null);
            *(IntPtr*)root = (IntPtr)handle;
            // Returned so constructor-style callers can chain on the same slot.
            return root;
        }

        /// <summary>
        /// Frees the <see cref="System.Runtime.InteropServices.GCHandle"/> held in the slot and clears the slot.
        /// </summary>
        public static unsafe void FreeEventsRoot(EventsRoot* root)
        {
            // The slot must hold a live handle. Freeing twice, or after the slot was zeroed,
            // throws.
            GCHandle handle = (GCHandle)(*(IntPtr*)root);
            handle.Free();
            *(IntPtr*)root = IntPtr.Zero;
        }

        /// <summary>
        /// Attaches an object that implements <see cref="IChatEvents"/> to the slot, by setting the target of its
        /// <see cref="System.Runtime.InteropServices.GCHandle"/> instance.
        /// </summary>
        public static unsafe EventsRoot* SetEvents(EventsRoot* root, IChatEvents events)
        {
            GCHandle handle = (GCHandle)(*(IntPtr*)root);
            // A normal handle keeps the events object alive until the slot is freed.
            handle.Target = events;
            return root;
        }

        /// <summary>
        /// Restores the object which implements <see cref="IChatEvents"/> from the slot, by reading the target of its
        /// <see cref="System.Runtime.InteropServices.GCHandle"/> instance.
        /// </summary>
        public static unsafe IChatEvents GetEvents(EventsRoot* root)
        {
            // A null target gives a null result, so callbacks made before SetEvents would fail on
            // the call.
            GCHandle handle = (GCHandle)(*(IntPtr*)root);
            return (IChatEvents)handle.Target;
        }
    }
}
