/*
 * Bridges native terminal callbacks to managed event and settings-store interfaces. Entry points
 * such as connect_event or managed_store receive untyped pointers and cast them to events or store
 * objects whose first four bytes hold a GCHandle stored as an int. That handle leads to the
 * managed IPuttyEvents or IPuttyStore target. The slot must be created by InitEventsRoot or
 * InitStoreRoot, bound with the matching Set method before any callback, and released last by the
 * Free method. Native strings are copied into managed strings on each call.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module
{
    /// <summary>
    /// Native routines declared with no managed body, down to delete below; PreserveSig hands back
    /// each native result unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _DllMainCRTStartup(void* hinstDLL, uint fdwReason, void* lpReserved);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint dwMilliseconds);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int InterlockedExchange(int* target, int value);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetCurrentThreadId();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memmove(void* dest, void* src, uint count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* strstr(sbyte* str, sbyte* strSearch);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint strlen(sbyte* str);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memchr(void* buf, int c, uint count);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* strncpy(sbyte* strDest, sbyte* strSource, uint count);

    /// <summary>
    /// The @ prefix lets the keyword new serve as the method name.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new(uint size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint FormatMessageA(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void OutputDebugStringA(sbyte* lpOutputString);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetLastError();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HINSTANCE__* LoadLibraryExA(sbyte* lpLibFileName, void* hFile, uint dwFlags);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int CopyFileA(sbyte* lpExistingFileName, sbyte* lpNewFileName, int bFailIfExists);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetTempPathA(uint nBufferLength, sbyte* lpBuffer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* strcpy(sbyte* strDestination, sbyte* strSource);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* strcat(sbyte* strDestination, sbyte* strSource);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetModuleFileNameA(HINSTANCE__* hModule, sbyte* lpFilename, uint nSize);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete(void* ptr);
    /// <summary>
    /// The arguments are not examined; returning 1, a nonzero value, reports success to the loader.
    /// </summary>
    public static int DllMain(HINSTANCE__* hModule, uint dwReason, void* lpvReserved)
    {
        Console.WriteLine("DllMain is called...");
        return 1;
    }
    /// <summary>
    /// Copies the NUL-terminated native buffer into a managed string before handing it to the bound
    /// target.
    /// </summary>
    public static void RaiseRawTextBuffer(CPuttyEvents* events, sbyte* buf)
    {
        GetEventsTarget((EventsRoot*)events).RawTextBuffer(new string(buf));
    }
    public static void RaiseMouseLabelEvent(CPuttyEvents* events, string text, string hint, [MarshalAs(UnmanagedType.U1)] bool left)
    {
        GetEventsTarget((EventsRoot*)events).MouseLabelEvent(text, hint, left);
    }
    public static void RaiseToolTipEvent(CPuttyEvents* events, string text, string hint)
    {
        GetEventsTarget((EventsRoot*)events).ToolTipEvent(text, hint);
    }
    /// <summary>
    /// Replaces every occurrence of orig in the NUL-terminated buf in place and returns the new
    /// length; len is ignored and recomputed with strlen, and when with is longer than orig, buf
    /// needs room for the growth. Example: with "a--b", "--" and "+", the match at offset 1 shifts
    /// "b" and the terminator left one byte, len drops from 4 to 3, "+" is copied in, and "a+b"
    /// with length 3 results.
    /// </summary>
    public static int replace(sbyte* buf, int len, sbyte* orig, sbyte* with)
    {
        sbyte* p;
        len = (int)(strlen(buf));
        int orig_len = (int)(strlen(orig));
        int with_len = (int)(strlen(with));
        // p starts with_len bytes before buf so the first search begins at buf; each later search
        // starts just past the inserted text, so replacement text is never rescanned.
        for (p = (buf - with_len); (p = strstr((p + with_len), orig)) != null;)
        {
            if (orig_len != with_len)
            {
                // Moves the tail after the match, terminator included (hence +1), to where the
                // replacement ends; memmove copes with the overlap in either direction.
                memmove((p + with_len), (p + orig_len), (uint)((len - ((p + orig_len) - buf)) + 1));
                len += (with_len - orig_len);
            }
            if (with_len != 0)
            {
                // With an empty replacement, the shift above has already removed the match.
                memmove(p, with, (uint)(with_len));
            }
            *(buf + len) = 0;
        }
        return len;
    }
    /// <summary>
    /// Both counters are zeroed before the target is told, so each connection starts from zero.
    /// </summary>
    public static void RaiseConnectEvent(CPuttyEvents* events)
    {
        lastcrseen = lastlfseen = 0;
        GetEventsTarget((EventsRoot*)events).ConnectEvent();
    }
    /// <summary>
    /// events must point to a CPuttyEvents whose leading bytes are an EventsRoot set up by
    /// InitEventsRoot, because the cast only reinterprets the pointer.
    /// </summary>
    public static void connect_event(void* events)
    {
        RaiseConnectEvent((CPuttyEvents*)events);
    }
    public static void RaiseDisconnectEvent(CPuttyEvents* events)
    {
        GetEventsTarget((EventsRoot*)events).DisconnectEvent();
    }
    public static void disconnect_event(void* events)
    {
        RaiseDisconnectEvent((CPuttyEvents*)events);
    }
    public static void mouse_label_event(void* events, sbyte* text, sbyte* hint, int left)
    {
        // Any nonzero native int flag means left; it is passed on as a U1 bool.
        RaiseMouseLabelEvent((CPuttyEvents*)events, new string(text), new string(hint), left != 0);
    }
    public static void tooltip_event(void* events, sbyte* text, sbyte* hint)
    {
        RaiseToolTipEvent((CPuttyEvents*)events, new string(text), new string(hint));
    }
    /// <summary>
    /// Allocates a normal GCHandle with no target and stores it as a 32-bit int in the first four
    /// bytes of root; a normal handle keeps any target set later alive until FreeEventsRoot.
    /// </summary>
    public static EventsRoot* InitEventsRoot(EventsRoot* root)
    {
        GCHandle h = GCHandle.Alloc(null);
        *((int*)root) = GCHandle.ToIntPtr(h).ToInt32();
        return root;
    }
    /// <summary>
    /// Zeroing the slot after Free marks the root as released; it must not be freed again or used
    /// until reinitialized.
    /// </summary>
    public static void FreeEventsRoot(EventsRoot* root)
    {
        GCHandle h = GCHandle.FromIntPtr(new IntPtr(*((int*)root)));
        h.Free();
        *((int*)root) = 0;
    }
    /// <summary>
    /// Rebinding reuses the existing handle, so this may be called repeatedly without allocating.
    /// </summary>
    public static EventsRoot* SetEventsTarget(EventsRoot* root, IPuttyWinNS.IPuttyEvents target)
    {
        GCHandle h = GCHandle.FromIntPtr(new IntPtr(*((int*)root)));
        h.Target = target;
        return root;
    }
    /// <summary>
    /// Returns null until SetEventsTarget has run, and the cast throws if the target is not an
    /// IPuttyEvents.
    /// </summary>
    public static IPuttyWinNS.IPuttyEvents GetEventsTarget(EventsRoot* root)
    {
        GCHandle h = GCHandle.FromIntPtr(new IntPtr(*((int*)root)));
        return (IPuttyWinNS.IPuttyEvents)h.Target;
    }
    /// <summary>
    /// Returns the constant pointer 1 as a non-null token; the target's outcome is not checked.
    /// </summary>
    public static void* StoreOpenSettingsW(CPuttyStore* store, sbyte* sessionname)
    {
        GetStoreTarget((StoreRoot*)store).OpenSettingsW(new string(sessionname));
        return (void*)1;
    }
    public static void StoreWriteSettingS(CPuttyStore* store, sbyte* sessionname, sbyte* key, sbyte* value)
    {
        GetStoreTarget((StoreRoot*)store).WriteSettingS(new string(sessionname), new string(key), new string(value));
    }
    public static void StoreWriteSettingI(CPuttyStore* store, sbyte* sessionname, sbyte* key, int value)
    {
        GetStoreTarget((StoreRoot*)store).WriteSettingI(new string(sessionname), new string(key), value);
    }
    public static void StoreCloseSettingsW(CPuttyStore* store, sbyte* sessionname)
    {
        GetStoreTarget((StoreRoot*)store).CloseSettingsW(new string(sessionname));
    }
    /// <summary>
    /// Unlike the write-side open, a false result from the target becomes null so callers can see
    /// the failure.
    /// </summary>
    public static void* StoreOpenSettingsR(CPuttyStore* store, sbyte* sessionname)
    {
        bool opened = GetStoreTarget((StoreRoot*)store).OpenSettingsR(new string(sessionname));
        if (!opened)
        {
            return null;
        }
        else
        {
            return (void*)1;
        }
    }
    public static int StoreReadSettingI(CPuttyStore* store, sbyte* sessionname, sbyte* key, int defvalue)
    {
        return GetStoreTarget((StoreRoot*)store).ReadSettingI(new string(sessionname), new string(key), defvalue);
    }
    public static void StoreCloseSettingsR(CPuttyStore* store, sbyte* sessionname)
    {
        GetStoreTarget((StoreRoot*)store).CloseSettingsR(new string(sessionname));
    }
    public static void StoreDelSettings(CPuttyStore* store, sbyte* sessionname)
    {
        GetStoreTarget((StoreRoot*)store).DelSettings(new string(sessionname));
    }
    public static void* StoreEnumSettingsStart(CPuttyStore* store)
    {
        GetStoreTarget((StoreRoot*)store).EnumSettingsStart();
        return (void*)1;
    }
    public static void StoreEnumSettingsFinish(CPuttyStore* store)
    {
        GetStoreTarget((StoreRoot*)store).EnumSettingsFinish();
    }
    /// <summary>
    /// Maps numeric commands to store calls: 1–4 open for writing, write buf as a string, write
    /// value, and close; 5–8 open for reading, pass key, buf and buflen to the string read, read an
    /// integer, and close; 9 deletes; 10–12 start, step with buf and buflen, and finish
    /// enumeration.
    /// </summary>
    public static int managed_store(sbyte* sessionname, int command, sbyte* key, sbyte* buf, int buflen, int value, void* puttystore)
    {
        CPuttyStore* store = (CPuttyStore*)puttystore;
        // Most commands return 1 whatever happened; only 5 can report 0 for a failed open, 7
        // returns data, and unknown codes return 0.
        switch (command)
        {
            case 1:
                StoreOpenSettingsW(store, sessionname);
                return 1;
            case 2:
                StoreWriteSettingS(store, sessionname, key, buf);
                return 1;
            case 3:
                StoreWriteSettingI(store, sessionname, key, value);
                return 1;
            case 4:
                StoreCloseSettingsW(store, sessionname);
                return 1;
            case 5:
                if (StoreOpenSettingsR(store, sessionname) != null)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            case 6:
                StoreReadSettingS(store, sessionname, key, buf, buflen);
                return 1;
            case 7:
            {
                // value is passed as the default to ReadSettingI, and its integer is returned in
                // place of a status.
                return StoreReadSettingI(store, sessionname, key, value);
            }
            case 8:
                StoreCloseSettingsR(store, sessionname);
                return 1;
            case 9:
                StoreDelSettings(store, sessionname);
                return 1;
            case 10:
                StoreEnumSettingsStart(store);
                return 1;
            case 11:
                StoreEnumSettingsNext(store, buf, buflen);
                return 1;
            case 12:
                StoreEnumSettingsFinish(store);
                return 1;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Uses the same handle-in-first-four-bytes scheme as InitEventsRoot, for the store root.
    /// </summary>
    public static StoreRoot* InitStoreRoot(StoreRoot* root)
    {
        GCHandle h = GCHandle.Alloc(null);
        *((int*)root) = GCHandle.ToIntPtr(h).ToInt32();
        return root;
    }
    /// <summary>
    /// Call once, after the last store callback; the zeroed slot shows the root is released.
    /// </summary>
    public static void FreeStoreRoot(StoreRoot* root)
    {
        GCHandle h = GCHandle.FromIntPtr(new IntPtr(*((int*)root)));
        h.Free();
        *((int*)root) = 0;
    }
    public static StoreRoot* SetStoreTarget(StoreRoot* root, IPuttyWinNS.IPuttyStore target)
    {
        GCHandle h = GCHandle.FromIntPtr(new IntPtr(*((int*)root)));
        h.Target = target;
        return root;
    }
    /// <summary>
    /// The Store methods cast their CPuttyStore pointer to StoreRoot to get here, so a store object
    /// must begin with an initialized StoreRoot.
    /// </summary>
    public static IPuttyWinNS.IPuttyStore GetStoreTarget(StoreRoot* root)
    {
        GCHandle h = GCHandle.FromIntPtr(new IntPtr(*((int*)root)));
        return (IPuttyWinNS.IPuttyStore)h.Target;
    }
}
