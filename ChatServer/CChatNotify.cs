using System;

namespace ChatServer
{
    /// <summary>
    /// Commands allocates this by its size: two pointer-sized fields, the vtable pointer and then
    /// the events slot, so the layout must keep exactly that size.
    /// </summary>
    public struct CChatNotify {
        // Reached through the notifier's address, not by name. The vtable pointer's slot keeps the
        // handle-table key of the caller's IChatEvents (CChatNotify_ctor); the On* callbacks read
        // the events root in the second slot.
        #pragma warning disable 169
        private IntPtr eventsKey;
        private IntPtr eventsRoot;
        #pragma warning restore 169
    }

    internal unsafe partial class Module
    {
        /// <summary>
        /// The events slot sits one pointer past the start of the notifier, after its vtable
        /// pointer. The C string is copied into a managed string before dispatch.
        /// </summary>
        public static unsafe int OnPrintChatText(CChatNotify* notify, sbyte* szMsg)
        {
            Module.GetEvents((EventsRoot*)((nint)notify + sizeof(IntPtr))).PrintChatText(new string(szMsg));
            // Every handler returns 1 after dispatching. An exception from the event handler is
            // not caught here and goes on to the caller.
            return 1;
        }
        public static unsafe int OnPrintSnoop(CChatNotify* notify, sbyte* szMsg)
        {
            Module.GetEvents((EventsRoot*)((nint)notify + sizeof(IntPtr))).PrintSnoop(new string(szMsg));
            return 1;
        }
        public static unsafe int OnPrintChatMessage(CChatNotify* notify, sbyte* szMsg)
        {
            Module.GetEvents((EventsRoot*)((nint)notify + sizeof(IntPtr))).PrintChatMessage(new string(szMsg));
            return 1;
        }
        public static unsafe int OnExecuteCommand(CChatNotify* notify, sbyte* szMsg)
        {
            Module.GetEvents((EventsRoot*)((nint)notify + sizeof(IntPtr))).ExecuteCommand(new string(szMsg));
            return 1;
        }
    }
}
