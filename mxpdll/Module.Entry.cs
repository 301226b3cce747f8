// Mxp's entry points into the MXP library. The native library is not available, so each one runs
// the managed stand-in (stubs/MxpEngine). The processor pointer Mxp holds is a handle, the 1-based
// index of its processor in the table below; it is never dereferenced.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using MxpEngine;
using mxpdll;

internal unsafe partial class Module
{
    static readonly List<MxpProcessor> processors = new List<MxpProcessor>();

    /// <summary>
    /// The managed code needs no runtime startup or shutdown; processors live on after terminate,
    /// so one session's shutdown leaves the others' Mxp objects working.
    /// </summary>
    public static int __crt_dll_initialize()
    {
        return 1;
    }

    public static int __crt_dll_terminate()
    {
        return 1;
    }

    public static cMXPProcessor* CreateProcessor()
    {
        lock (processors)
        {
            processors.Add(new MxpProcessor());
            return (cMXPProcessor*)processors.Count;
        }
    }

    static MxpProcessor Processor(cMXPProcessor* proc)
    {
        lock (processors)
        {
            return processors[(int)proc - 1];
        }
    }

    public static void ProcessText(cMXPProcessor* proc, sbyte* text)
    {
        Processor(proc).ProcessText(Marshal.PtrToStringAnsi((IntPtr)text));
    }

    public static bool HasResults(cMXPProcessor* proc)
    {
        return Processor(proc).HasResults;
    }

    public static void SwitchToOpen(cMXPProcessor* proc)
    {
        Processor(proc).SwitchToOpen();
    }

    public static void SetNonProportFont(cMXPProcessor* proc, sbyte* font)
    {
        Processor(proc).SetNonProportFont(Marshal.PtrToStringAnsi((IntPtr)font));
    }

    public static void SetClient(cMXPProcessor* proc, sbyte* name, sbyte* version)
    {
        Processor(proc).SetClient(Marshal.PtrToStringAnsi((IntPtr)name), Marshal.PtrToStringAnsi((IntPtr)version));
    }

    /// <summary>
    /// Screen, window and font sizes only place frames and images, which the stand-in does not
    /// produce, so they are not kept.
    /// </summary>
    public static void SetScreenProps(cMXPProcessor* proc, int screenWidth, int screenHeight, int windowWidth, int windowHeight, int fontWidth, int fontHeight)
    {
    }

    public static void SupportsLink(cMXPProcessor* proc, bool supports)
    {
        Processor(proc).SupportsLink = supports;
    }

    public static void SupportsGauge(cMXPProcessor* proc, bool supports)
    {
        Processor(proc).SupportsGauge = supports;
    }

    public static void SupportsSound(cMXPProcessor* proc, bool supports)
    {
        Processor(proc).SupportsSound = supports;
    }

    public static void SupportsStatus(cMXPProcessor* proc, bool supports)
    {
        Processor(proc).SupportsStatus = supports;
    }

    public static void SupportsFrame(cMXPProcessor* proc, bool supports)
    {
        Processor(proc).SupportsFrame = supports;
    }

    public static void SupportsImage(cMXPProcessor* proc, bool supports)
    {
        Processor(proc).SupportsImage = supports;
    }

    public static void SupportsRelocate(cMXPProcessor* proc, bool supports)
    {
        Processor(proc).SupportsRelocate = supports;
    }

    public static void SetDefaultText(cMXPProcessor* proc, string font, int size, bool bold, bool underline, bool italic, bool strikeout, Rgb fg, Rgb bg)
    {
        Processor(proc).SetDefaultText(font, size, bold, underline, italic, strikeout, ToColor(fg), ToColor(bg));
    }

    /// <summary>
    /// Takes the next result as one of mxpdll's result classes, or null when there is none.
    /// </summary>
    public static object NextResult(cMXPProcessor* proc)
    {
        MxpResult r = Processor(proc).NextResult();
        if (r == null)
            return null;
        switch (r.Type)
        {
            case MxpResultType.Warning: return new warning(r.Text);
            case MxpResultType.Error: return new error(r.Text);
            case MxpResultType.Text: return new disptext(r.Text);
            case MxpResultType.LineTag: return new line(r.Number);
            case MxpResultType.Flag: return new flag(r.Begin, r.Name);
            case MxpResultType.Variable: return new mxpdll.var(r.Name, r.Text, r.Erase);
            case MxpResultType.Link: return new link(r.Name, r.Target, r.Text, r.Hint);
            case MxpResultType.Send: return new send(r.Name, r.Target, r.Text, r.Hint, r.ToPrompt, r.IsMenu);
            case MxpResultType.Expire: return new expire(r.Text);
            case MxpResultType.SendToMud: return new sendtomud(r.Text);
            case MxpResultType.HorizontalLine: return new horizontal();
            case MxpResultType.Format: return ToFormat(r);
        }
        return null;
    }

    static format ToFormat(MxpResult r)
    {
        format f = new format();
        f.usemask = r.UseMask;
        f.attributes = r.Attributes;
        f.fg = new Rgb(r.Fg >> 16 & 255, r.Fg >> 8 & 255, r.Fg & 255);
        f.bg = new Rgb(r.Bg >> 16 & 255, r.Bg >> 8 & 255, r.Bg & 255);
        f.font = r.Font;
        f.size = r.Size;
        return f;
    }

    static int ToColor(Rgb c)
    {
        return c.red << 16 | c.green << 8 | c.blue;
    }
}
