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
        MxpResult result = Processor(proc).NextResult();
        if (result == null)
            return null;
        switch (result.Type)
        {
            case MxpResultType.Warning: return new warning(result.Text);
            case MxpResultType.Error: return new error(result.Text);
            case MxpResultType.Text: return new disptext(result.Text);
            case MxpResultType.LineTag: return new line(result.Number);
            case MxpResultType.Flag: return new flag(result.Begin, result.Name);
            case MxpResultType.Variable: return new mxpdll.var(result.Name, result.Text, result.Erase);
            case MxpResultType.Link: return new link(result.Name, result.Target, result.Text, result.Hint);
            case MxpResultType.Send: return new send(result.Name, result.Target, result.Text, result.Hint, result.ToPrompt, result.IsMenu);
            case MxpResultType.Expire: return new expire(result.Text);
            case MxpResultType.SendToMud: return new sendtomud(result.Text);
            case MxpResultType.HorizontalLine: return new horizontal();
            case MxpResultType.Format: return ToFormat(result);
        }
        return null;
    }

    static format ToFormat(MxpResult result)
    {
        format converted = new format();
        converted.usemask = result.UseMask;
        converted.attributes = result.Attributes;
        converted.fg = new Rgb(result.Fg >> 16 & 255, result.Fg >> 8 & 255, result.Fg & 255);
        converted.bg = new Rgb(result.Bg >> 16 & 255, result.Bg >> 8 & 255, result.Bg & 255);
        converted.font = result.Font;
        converted.size = result.Size;
        return converted;
    }

    static int ToColor(Rgb color)
    {
        return color.red << 16 | color.green << 8 | color.blue;
    }
}
