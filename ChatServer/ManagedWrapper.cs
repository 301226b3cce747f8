using System;

public unsafe class ManagedWrapper
{
	// called when the DLL is loaded
	public static int minitialize()
	{
		try
		{
			// Runs the C runtime's startup for the module, which must complete before any of its
			// code runs.
			return Module.__crt_dll_initialize();
		}

		catch(Exception e)
		{
			Console.WriteLine(e.Message);
			// Failures are turned into 0 after the message is printed, so callers only see the
			// code.
			return 0;
		}
	}

	// called when the DLL is unloaded
	// always returns true
	public static int mterminate()
	{
		// There is nothing to tear down, so unloading always reports success.
		return 1;
	}
}

/// <summary>
/// The C runtime start-up that ManagedWrapper runs; this assembly has nothing to start, so it
/// reports success. It stays apart from ChatServer.Module, whose extern declarations have no body
/// and would stop that class from loading on a runtime that checks them.
/// </summary>
internal static class Module
{
	public static int __crt_dll_initialize()
	{
		return 1;
	}
}
