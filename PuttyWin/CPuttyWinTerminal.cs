/*
 * Drives a native terminal through a table of delegates. Main must run first: it sets up the two
 * unmanaged roots, fills the table through LoadTerminal, and then hands the roots and Module's
 * callbacks to init. Every other public method forwards one call through that table and relies on
 * Main having filled it. Finalize undoes Main in reverse, asking the terminal to clean up before
 * the memory its callbacks point at is released.
 */
using System;
using System.Runtime.InteropServices;

// The rest of CPuttyWin: loading the terminal, and each method passed on through its function
// table. Main creates the events and store objects whose GCHandle roots the callbacks in Module
// look their targets up in.
public unsafe partial class CPuttyWin
{
    /// <summary>
    /// Each pointer owns a block from Marshal.AllocHGlobal from the time Main allocates it until
    /// Finalize frees it and sets the field back to null.
    /// </summary>
    private CPuttyEvents* events;
    private CPuttyStore* store;

    // Fills the function table from a new terminal instance, one for each window.
    private void LoadTerminal()
    {
        // Every entry is bound to this one Terminal instance, so the delegates held in putty keep
        // it reachable.
        TerminalEngine.Terminal terminal = new TerminalEngine.Terminal();
        putty.init = terminal.Init;
        putty.wndproc = terminal.WndProc;
        putty.connect = terminal.Connect;
        putty.checkconfig = terminal.CheckConfig;
        putty.start = terminal.Start;
        putty.disconnect = terminal.Disconnect;
        putty.send = terminal.Send;
        putty.inject = terminal.Inject;
        putty.is_echo = terminal.IsEcho;
        putty.is_edit = terminal.IsEdit;
        putty.set_echo = terminal.SetEcho;
        putty.get_colour = terminal.GetColour;
        putty.get_screen_line = terminal.GetScreenLine;
        putty.get_scrollback_line = terminal.GetScrollbackLine;
        putty.do_config = terminal.DoConfig;
        putty.save_config = terminal.SaveConfig;
        putty.load_config = terminal.LoadConfig;
        putty.cleanup = terminal.Cleanup;
    }

    public void Main(IntPtr hwnd, string cmdLine, int show, IPuttyWinNS.IPuttyEvents eventsTarget, IPuttyWinNS.IPuttyStore storeTarget)
    {
        this.hwnd = (HWND__*)hwnd.ToPointer();
        // AllocHGlobal returns uninitialised memory, so the block goes straight to InitEventsRoot,
        // and SetEventsTarget binds the root it returns to eventsTarget. The store block below
        // follows the same steps.
        events = (CPuttyEvents*)Marshal.AllocHGlobal(sizeof(CPuttyEvents));
        Module.SetEventsTarget(Module.InitEventsRoot((EventsRoot*)events), eventsTarget);
        store = (CPuttyStore*)Marshal.AllocHGlobal(sizeof(CPuttyStore));
        Module.SetStoreTarget(Module.InitStoreRoot((StoreRoot*)store), storeTarget);
        // The table is filled only after both roots have targets, and before init is called
        // through it.
        LoadTerminal();
        TerminalEngine.Callbacks callbacks = new TerminalEngine.Callbacks();
        // The terminal receives the raw addresses of both blocks, so they must stay allocated for
        // as long as it can call back. This is why Finalize frees them only after cleanup.
        callbacks.events = (IntPtr)events;
        callbacks.store = (IntPtr)store;
        callbacks.raw_text = Module.raw_text_buffer;
        callbacks.connect = Module.connect_event;
        callbacks.disconnect = Module.disconnect_event;
        callbacks.mouse_label = Module.mouse_label_event;
        callbacks.tooltip = Module.tooltip_event;
        callbacks.managed_store = Module.managed_store;
        putty.init(hwnd, cmdLine, show, callbacks);
    }

    public bool Connect(string host, int port, string termType, bool enableMxp)
    {
        return putty.connect(host, port, termType, enableMxp);
    }

    public bool CheckConfig()
    {
        return putty.checkconfig();
    }

    public void StartTelnet()
    {
        putty.start();
    }

    public void Disconnect()
    {
        putty.disconnect();
    }

    /// <summary>
    /// Only the handle, message and two parameters are passed on; the Message's Result field is
    /// neither read nor set.
    /// </summary>
    public void PWndProc(System.Windows.Forms.Message m)
    {
        putty.wndproc(m.HWnd, m.Msg, m.WParam, m.LParam);
    }

    public void InString(string s)
    {
        putty.send(s);
    }

    public void Inject(string s)
    {
        putty.inject(s);
    }

    public string GetScreenLine(int linenum)
    {
        return putty.get_screen_line(linenum);
    }

    public string GetScrollbackLine(int linenum)
    {
        return putty.get_scrollback_line(linenum);
    }

    public uint GetColour(int i)
    {
        return putty.get_colour(i);
    }

    public bool DoConfig()
    {
        return putty.do_config();
    }

    public bool SaveConfig(string session)
    {
        return putty.save_config(session);
    }

    public bool LoadConfig(string session)
    {
        return putty.load_config(session);
    }

    public bool IsEditOn()
    {
        return putty.is_edit();
    }

    public bool IsEchoOn()
    {
        return putty.is_echo();
    }

    public void SetEcho(bool echo, bool edit)
    {
        putty.set_echo(echo, edit);
    }

    // The native destructor: closes the terminal and frees the events and store roots.
    public void Finalize()
    {
        // Guarded because cleanup is null when LoadTerminal never ran. Each pointer below is reset
        // after freeing, so a repeated call skips those frees; the cleanup delegate is not reset.
        if (putty.cleanup != null)
            putty.cleanup();
        if (events != null)
        {
            Module.FreeEventsRoot((EventsRoot*)events);
            Marshal.FreeHGlobal((IntPtr)events);
            events = null;
        }
        if (store != null)
        {
            Module.FreeStoreRoot((StoreRoot*)store);
            Marshal.FreeHGlobal((IntPtr)store);
            store = null;
        }
    }
}
