using System;
using System.Runtime.CompilerServices;
using System.Security;

public unsafe partial class CPuttyWin : IPuttyWinNS.IPuttyWin
{
    private HWND__* hwnd;
    private HINSTANCE__* hmod;
    private TerminalFunctions putty;
    public CPuttyWin()
    {
        hmod = null;
    }
    /// <summary>
    /// Runs Finalize, the native cleanup, explicitly and suppresses the GC's later call, so native
    /// cleanup happens once and deterministically.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
        Finalize();
    }
}
