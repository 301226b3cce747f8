/*
 * Wraps the module's C runtime initialize and terminate calls for managed callers. Each wrapper
 * prints any exception to the console and returns 0 on success or 1 on failure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;

public unsafe class ManagedWrapper
{
    public static int minitialize()
    {
        int result = 0;
        try
        {
            Module.__crt_dll_initialize();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            result = 1;
        }
        return result;
    }
    public static int mterminate()
    {
        int result = 0;
        try
        {
            Module.__crt_dll_terminate();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            result = 1;
        }
        return result;
    }
}
