using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;

/// <summary>
/// The running program, started once per test process from the shipped Wintin.addin the way
/// 007's MainForm.Main starts it, on one STA UI thread whose message loop runs until the process
/// ends. Use it with [Collection("Program")] and a constructor parameter ProgramFixture.
///   WorkBench        the main window (the global WorkBench service)
///   Session          the session of the main page the program opened ("Untitled")
///   ConfigDirectory  the fresh per-user config folder in use (PropertyService.ConfigDirectory)
///   Run(action), Run(func)  run code on the UI thread and wait; its exception is rethrown
///   Pump()           let the UI thread handle everything posted to it so far
/// </summary>
public class ProgramFixture : IDisposable
{
	readonly string configRoot;
	readonly Thread uiThread;
	Exception startError;

	public WorkBench WorkBench { get; private set; }
	public string Session { get; private set; }
	public string ConfigDirectory { get { return PropertyService.ConfigDirectory; } }

	public ProgramFixture()
	{
		// Under Mono, ApplicationData (the base of the config folder) follows XDG_CONFIG_HOME;
		// it must be set before the PropertyService type is first touched.
		configRoot = Path.Combine(Path.GetTempPath(), "wintin-tests-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configRoot);
		string wintinDir = Path.Combine(configRoot, "Wintin");
		Directory.CreateDirectory(wintinDir);
		// An empty window layout: without any layout file the program reports the missing file in
		// a modal message box, which would stop the UI thread.
		File.WriteAllText(Path.Combine(wintinDir, "defaultwindow.wnd"), "<DockingConfig/>");

		ManualResetEvent ready = new ManualResetEvent(false);
		uiThread = new Thread(() => UiMain(ready));
		uiThread.SetApartmentState(ApartmentState.STA);
		uiThread.IsBackground = true;
		uiThread.Start();
		if (!ready.WaitOne(TimeSpan.FromSeconds(120)))
			throw new TimeoutException("The program did not start");
		if (startError != null)
			throw new Exception("The program did not start", startError);
		if (!ConfigDirectory.StartsWith(configRoot))
			throw new Exception("Config folder is " + ConfigDirectory + ", not under " + configRoot);
	}

	void UiMain(ManualResetEvent ready)
	{
		try
		{
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += (s, e) => Console.Error.WriteLine(e.Exception);

			ServiceManager.Services.InitializeServicesSubsystem("/Workspace/Services");
			var autoStartItems = AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/Autostart").BuildChildItems(null);
			for (int i = 0; i < autoStartItems.Count; ++i)
				((ICSharpCode.Core.AddIns.Codons.ICommand)autoStartItems[i]).Run(null, null);
			AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/Commands").BuildChildItems(null);
			AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/Explorer").BuildChildItems(null);

			WorkBench = (WorkBench)ServiceManager.Services.GetService(typeof(WorkBench));
			WorkBench.InitialDisplay();
			WorkBench.Show();
			WorkBench.SetFocusToInput();
			Session = WorkBench.CurrentInstance();
			WorkBench.BeginInvoke((Action)(() => ready.Set()));
		}
		catch (Exception e)
		{
			startError = e;
			ready.Set();
			return;
		}
		Application.Run(WorkBench);
	}

	public void Run(Action action)
	{
		Run<object>(() => { action(); return null; });
	}

	public T Run<T>(Func<T> func)
	{
		T result = default(T);
		Exception error = null;
		WorkBench.Invoke((Action)(() =>
		{
			try { result = func(); }
			catch (Exception e) { error = e; }
		}));
		if (error != null)
			throw new Exception("On the UI thread: " + error.Message, error);
		return result;
	}

	public void Pump()
	{
		Run(() => Application.DoEvents());
	}

	public void Dispose()
	{
		try { Directory.Delete(configRoot, true); } catch (IOException) { }
	}
}

[CollectionDefinition("Program")]
public class ProgramCollection : ICollectionFixture<ProgramFixture>
{
}
