using System;
using ChatServer;

public unsafe class ManagedWrapper
{
	// called when the DLL is loaded
	public static int minitialize()
	{
		// Starts at 1 (success) so that only the exception path reports failure.
		int nResult = 1;
		Exception e = null;

		try
		{
			// Runs the C runtime's startup for the mixed-mode module, which must complete before
			// any native code runs.
			nResult = Module.__crt_dll_initialize();
		}

		catch(Exception exc)
		{
			e = exc;
			Console.WriteLine(e.Message);
			// Failures are turned into 0 after the message is printed, so callers only see the
			// code.
			nResult = 0;
		}

		return nResult;
	}

	// called when the DLL is unloaded
	// always returns true
	public static int mterminate()
	{
		// There is nothing to tear down, so unloading always reports success.
		int nResult = 1;
		return nResult;
	}
}
