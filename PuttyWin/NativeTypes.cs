using System;

// The native types the glue names. HWND__ and HINSTANCE__ are the opaque Win32 handle types.
internal struct HWND__
{
    public int unused;
}

internal struct HINSTANCE__
{
    public int unused;
}

// EventsRoot and StoreRoot hold a GCHandle to the events and store targets in their first int
// (see Module.InitEventsRoot and InitStoreRoot).
internal struct EventsRoot
{
    public int root;
}

internal struct StoreRoot
{
    public int root;
}

// The per-window objects the terminal hands back to its callbacks as their context pointers.
internal struct CPuttyEvents
{
    public EventsRoot events;
}

internal struct CPuttyStore
{
    public StoreRoot store;
}

// The terminal's function table, filled by CPuttyWin.LoadTerminal from the terminal instance
// each window has of its own.
internal struct TerminalFunctions
{
    public Action<IntPtr, string, int, TerminalEngine.Callbacks> init;
    public Func<IntPtr, int, IntPtr, IntPtr, IntPtr> wndproc;
    public Func<string, int, string, bool, bool> connect;
    public Func<bool> checkconfig;
    public Action start;
    public Action disconnect;
    public Action<string> send;
    public Action<string> inject;
    public Func<bool> is_echo;
    public Func<bool> is_edit;
    public Action<bool, bool> set_echo;
    public Func<int, uint> get_colour;
    public Func<int, string> get_screen_line;
    public Func<int, string> get_scrollback_line;
    public Func<bool> do_config;
    public Func<string, bool> save_config;
    public Func<string, bool> load_config;
    public Action cleanup;
}
