using System;

namespace ChatServer
{
    /// <summary>
    /// Native code sees this as one pointer-sized field, so the managed layout must keep exactly
    /// that size.
    /// </summary>
    public struct CChatNotify {
        // Unused dummy member, to ensure native struct has correct size:
        #pragma warning disable 169
        private IntPtr __dummy__;
        #pragma warning restore 169
    }

    internal unsafe partial class Module
    {
        #region other entrypoints
        public static unsafe int DllMain(HINSTANCE__* hModule, uint dwReason, void* lpvReserved)
        {
            Console.WriteLine("DllMain is called...");
            // Returning nonzero reports a successful load; zero would make the loader fail the
            // attach.
            return 1;
        }
        #endregion
    }

    internal unsafe partial class Module
    {
        /// <summary>
        /// The events slot sits 4 bytes past the notifier, which assumes 32-bit pointers. The
        /// native text is copied into a managed string before dispatch.
        /// </summary>
        public static unsafe int OnPrintChatText(CChatNotify* notify, sbyte* szMsg)
        {
            ((ChatServer.IChatEvents)Module.GetEvents((EventsRoot*)((nint)notify + 4))).PrintChatText(new string(szMsg));
            // Every handler returns 1 after dispatching. An exception from the event handler is
            // not caught here and would cross into native code.
            return 0x1;
        }
        public static unsafe int OnPrintSnoop(CChatNotify* notify, sbyte* szMsg)
        {
            ((ChatServer.IChatEvents)Module.GetEvents((EventsRoot*)((nint)notify + 4))).PrintSnoop(new string(szMsg));
            return 0x1;
        }
        public static unsafe int OnPrintChatMessage(CChatNotify* notify, sbyte* szMsg)
        {
            ((ChatServer.IChatEvents)Module.GetEvents((EventsRoot*)((nint)notify + 4))).PrintChatMessage(new string(szMsg));
            return 0x1;
        }
        public static unsafe int OnExecuteCommand(CChatNotify* notify, sbyte* szMsg)
        {
            ((ChatServer.IChatEvents)Module.GetEvents((EventsRoot*)((nint)notify + 4))).ExecuteCommand(new string(szMsg));
            return 0x1;
        }
    }
}
