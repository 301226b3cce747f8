using System;
using System.Runtime.CompilerServices;
using System.Security;

public unsafe partial class CPuttyWin : IPuttyWinNS.IPuttyWin
{
    private HWND__* hwnd;
    private HINSTANCE__* hmod;
    private fncalls putty;
    public CPuttyWin()
    {
        hmod = null;
    }
    /// <summary>
    /// Runs the finalizer explicitly and suppresses the GC's later call, so native cleanup happens
    /// once and deterministically.
    /// </summary>
    public void __dtor()
    {
        GC.SuppressFinalize(this);
        Finalize();
    }
}
