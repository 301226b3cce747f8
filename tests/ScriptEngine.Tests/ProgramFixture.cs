using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ConnectionHandler;
using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.Services;
using ScriptEngine;
using Xunit;

/// <summary>
/// The running program, started once per test process from the shipped Wintin.addin the way
/// 007's MainForm.Main starts it, on one STA UI thread whose message loop runs until the process
/// ends. Its main page is connected, as the user's Connect does, to a fake MUD on 127.0.0.1.
/// Use it with [Collection("Program")] and a constructor parameter ProgramFixture:
///   WorkBench        the main window (the global WorkBench service)
///   Session          the session of the main page ("Untitled")
///   Mud              the fake MUD: NextLine() = next line it received (null after 5 s),
///                    Send(text) = text from the MUD to the program
///   ConfigDirectory  the fresh per-user config folder in use (PropertyService.ConfigDirectory)
///   Run(action), Run(func)  run code on the UI thread and wait; its exception is rethrown
///   Pump()           let the UI thread handle everything posted to it so far
///   Service<T>(session)  the service T of the session (default: Session)
///   Type(lines)      type the lines into Session's interpreter; returns what it displayed meanwhile
///   MudLinesUntil(marker)  type the marker; returns what the MUD received before it
///   MudSends(text, last)   the MUD sends the text; returns what was displayed until a display holding last
///   MudReceives(line, mud)  the line once the MUD (default: Mud) receives it, skipping earlier
///                    lines; null if it does not come
///   Find<T>(root, match)  the first control T under root that matches (call on the UI thread)
/// </summary>
public class ProgramFixture : IDisposable
{
    readonly string configRoot;
    Exception startError;

    public WorkBench WorkBench { get; private set; }
    public string Session { get; private set; }
    public LoopbackMud Mud { get; private set; }
    public string ConfigDirectory { get { return PropertyService.ConfigDirectory; } }

    public ProgramFixture()
    {
        // Under Mono, ApplicationData (the base of the config folder) follows XDG_CONFIG_HOME;
        // it must be set before the PropertyService type is first touched.
        configRoot = Path.Combine(Path.GetTempPath(), "wintin-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configRoot);
        string wintinDir = Path.Combine(configRoot, "Wintin");
        Directory.CreateDirectory(wintinDir);
        // An empty window layout: with no layout file at all the program reports the missing file
        // in a modal message box, which would stop the UI thread.
        File.WriteAllText(Path.Combine(wintinDir, "defaultwindow.wnd"), "<DockingConfig/>");

        var ready = new ManualResetEvent(false);
        var uiThread = new Thread(() => UiMain(ready));
        uiThread.SetApartmentState(ApartmentState.STA);
        uiThread.IsBackground = true;
        uiThread.Start();
        if (!ready.WaitOne(TimeSpan.FromSeconds(120)))
            throw new TimeoutException("The program did not start");
        if (startError != null)
            throw new Exception("The program did not start", startError);
        if (!ConfigDirectory.StartsWith(configRoot))
            throw new Exception("Config folder is " + ConfigDirectory + ", not under " + configRoot);

        Mud = new LoopbackMud();
        Run(() =>
        {
            var mudList = (MudList)ServiceManager.Services.GetService(typeof(MudList));
            mudList.AddMud(new MudInfo { name = "Loopback", address = "127.0.0.1", port = Mud.Port });
            ((ISession)WorkBench).Connect("Loopback", "", Session);
        });
        Mud.Accept();
        Pump();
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

    public T Service<T>(string session = null)
    {
        return (T)ServiceManager.Services.GetService(typeof(T), session ?? Session);
    }

    public List<string> Type(params string[] lines)
    {
        var shown = new List<string>();
        InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
        Run(() =>
        {
            Service<Interpreter>().TextToDisplay += onShow;
            try
            {
                foreach (string line in lines)
                    Service<Interpreter>().Interpret(line, true);
            }
            finally { Service<Interpreter>().TextToDisplay -= onShow; }
        });
        return shown;
    }

    public List<string> MudLinesUntil(string marker)
    {
        Type(marker);
        var lines = new List<string>();
        string got;
        while ((got = Mud.NextLine()) != null && got != marker)
            lines.Add(got);
        Assert.Equal(marker, got);
        return lines;
    }

    public List<string> MudSends(string text, string last)
    {
        var shown = new List<string>();
        InterpreterEventHandler onShow = (s, e) => shown.Add(e.Text);
        Run(() => Service<Interpreter>().TextToDisplay += onShow);
        try
        {
            Mud.Send(text);
            for (int i = 0; i < 100 && !Run(() => shown.Exists(s => s.Contains(last))); i++)
                Thread.Sleep(50);
        }
        finally
        {
            Run(() => Service<Interpreter>().TextToDisplay -= onShow);
        }
        Assert.Contains(shown, s => s.Contains(last));
        return shown;
    }

    public string MudReceives(string line, LoopbackMud mud = null)
    {
        string got;
        while ((got = (mud ?? Mud).NextLine()) != null && got != line) { }
        return got;
    }

    public T Find<T>(Control root, Func<T, bool> match) where T : Control
    {
        foreach (Control c in root.Controls)
        {
            if (c is T && match((T)c))
                return (T)c;
            T found = Find(c, match);
            if (found != null)
                return found;
        }
        return null;
    }

    public void Dispose()
    {
        Mud.Dispose();
        try { Directory.Delete(configRoot, true); } catch (IOException) { }
    }
}

/// <summary>
/// A fake MUD listening on 127.0.0.1 for one client; it collects the lines the client sends.
/// </summary>
public class LoopbackMud : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly BlockingCollection<string> lines = new BlockingCollection<string>();
    TcpClient client;

    public int Port { get; private set; }

    public LoopbackMud()
    {
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    public void Accept()
    {
        var accept = listener.AcceptTcpClientAsync();
        if (!accept.Wait(TimeSpan.FromSeconds(30)))
            throw new TimeoutException("The program did not connect to the fake MUD");
        client = accept.Result;
        new Thread(ReadLines) { IsBackground = true }.Start();
    }

    void ReadLines()
    {
        var line = new StringBuilder();
        var buf = new byte[4096];
        int n;
        try
        {
            while ((n = client.GetStream().Read(buf, 0, buf.Length)) > 0)
                for (int i = 0; i < n; i++)
                {
                    if (buf[i] == '\n')
                    {
                        lines.Add(line.ToString().TrimEnd('\r'));
                        line.Length = 0;
                    }
                    else
                        line.Append((char)buf[i]);
                }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
    }

    public string NextLine()
    {
        string s;
        return lines.TryTake(out s, TimeSpan.FromSeconds(5)) ? s : null;
    }

    public void Send(string text)
    {
        byte[] b = Encoding.GetEncoding("iso-8859-1").GetBytes(text);
        client.GetStream().Write(b, 0, b.Length);
    }

    public void Dispose()
    {
        if (client != null)
            client.Close();
        listener.Stop();
    }
}

[CollectionDefinition("Program")]
public class ProgramCollection : ICollectionFixture<ProgramFixture>
{
}
