using System;
using System.Text;

// The Module members of the terminal glue: the C runtime start-up hooks, the line-ending state of
// the raw-text callback, the raw-text callback itself, and StoreReadSettingS and
// StoreEnumSettingsNext, which copy store strings into the terminal's buffers. None of them calls
// the C runtime externs, which do not run under Mono.
internal unsafe partial class Module
{
    // Whether the last byte of the previous packet was a CR, or an LF that got a CR added.
    public static int lastcrseen;
    public static int lastlfseen;

    public static void __crt_dll_initialize()
    {
    }

    public static void __crt_dll_terminate()
    {
    }

    // Strings cross to the managed side through new string(sbyte*), which decodes UTF-8 under Mono.
    private static void CopyOut(string s, sbyte* buf, int buflen)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(s == null ? "" : s);
        int length = Math.Min(bytes.Length, buflen - 1);
        for (int i = 0; i < length; i++)
            buf[i] = (sbyte)bytes[i];
        buf[length] = 0;
    }

    // ReadSettingS into buf; a missing key leaves buf empty.
    public static void StoreReadSettingS(CPuttyStore* store, sbyte* sessionname, sbyte* key, sbyte* buf, int buflen)
    {
        CopyOut(GetStoreTarget((StoreRoot*)store).ReadSettingS(new string(sessionname), new string(key), ""), buf, buflen);
    }

    // EnumSettingsNext into buf; "" after the last session.
    public static void StoreEnumSettingsNext(CPuttyStore* store, sbyte* buf, int buflen)
    {
        CopyOut(GetStoreTarget((StoreRoot*)store).EnumSettingsNext(), buf, buflen);
    }

    /// <summary>
    /// The terminal hands each received packet (Latin-1 bytes) here. Every line end leaves as
    /// CR LF: a lone LF gets its CR, the CR of an LF CR pair is dropped, also when the pair is split
    /// across packets; NUL (as in telnet's CR NUL) is dropped.
    /// </summary>
    public static void raw_text_buffer(void* events, sbyte* buf, int len)
    {
        StringBuilder s = new StringBuilder(len + 16);
        for (int i = 0; i < len; i++)
        {
            char ch = (char)(byte)buf[i];
            if (ch == '\n')
            {
                if (lastcrseen == 0)
                    s.Append('\r');
                s.Append('\n');
                lastlfseen = (lastcrseen == 0) ? 1 : 0;
                lastcrseen = 0;
            }
            else if (ch == '\r')
            {
                if (lastlfseen == 0)
                {
                    s.Append('\r');
                    lastcrseen = 1;
                }
                lastlfseen = 0;
            }
            else if (ch != '\0')
            {
                s.Append(ch);
                lastcrseen = lastlfseen = 0;
            }
        }
        if (s.Length == 0)
            return;
        s.Append('\0');
        fixed (byte* p = Encoding.UTF8.GetBytes(s.ToString()))
            RaiseRawTextBuffer((CPuttyEvents*)events, (sbyte*)p);
    }
}
