using System;

namespace IPuttyWinNS
{
    /// <summary>
    /// The terminal window as CPuttyWin offers it to PuttyControl.
    /// </summary>
    public interface IPuttyWin
    {
        void Main(IntPtr hwnd, string cmdLine, int show, IPuttyEvents eventsTarget, IPuttyStore storeTarget);
        bool Connect(string host, int port, string termType, bool enableMxp);
        bool CheckConfig();
        void StartTelnet();
        void Disconnect();
        void PWndProc(System.Windows.Forms.Message m);
        void InString(string s);
        void Inject(string s);
        string GetScreenLine(int linenum);
        string GetScrollbackLine(int linenum);
        uint GetColour(int i);
        bool DoConfig();
        bool SaveConfig(string session);
        bool LoadConfig(string session);
        bool IsEditOn();
        bool IsEchoOn();
        void SetEcho(bool echo, bool edit);
    }

    /// <summary>
    /// What the terminal reports to its control (PuttyControl): received text, connect and
    /// disconnect, link clicks and link tooltips.
    /// </summary>
    public interface IPuttyEvents
    {
        void RawTextBuffer(string s);
        void ConnectEvent();
        void DisconnectEvent();
        void MouseLabelEvent(string text, string hint, bool left);
        void ToolTipEvent(string text, string hint);
    }

    /// <summary>
    /// The settings store the terminal saves its sessions in (ScriptEngine's PuttyStore). The
    /// comment on each member gives its managed_store command number.
    /// </summary>
    public interface IPuttyStore
    {
        void OpenSettingsW(string sessionName);                             // 1
        void WriteSettingS(string sessionName, string key, string value);   // 2
        void WriteSettingI(string sessionName, string key, int value);      // 3
        void CloseSettingsW(string sessionName);                            // 4
        bool OpenSettingsR(string sessionName);                             // 5
        string ReadSettingS(string sessionName, string key, string value);  // 6, null when missing
        int ReadSettingI(string sessionName, string key, int value);        // 7
        void CloseSettingsR(string sessionName);                            // 8
        void DelSettings(string sessionName);                               // 9
        int EnumSettingsStart();                                            // 10
        string EnumSettingsNext();                                          // 11, "" after the last
        void EnumSettingsFinish();                                          // 12
    }

    /// <summary>
    /// Window messages the program posts to the terminal: WM_VSCROLL with a scroll action in
    /// WParam (the Win32 SB_PAGEUP, SB_PAGEDOWN, SB_TOP and SB_BOTTOM codes).
    /// </summary>
    public class PuttyInterface
    {
        public const int WM_VSCROLL = 0x115;
        public const int WM_VSCROLL_PAGEUP = 2;
        public const int WM_VSCROLL_PAGEDOWN = 3;
        public const int WM_VSCROLL_HOME = 6;
        public const int WM_VSCROLL_END = 7;
    }
}
