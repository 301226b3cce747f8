using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

// Named by "using IChatEvents;" in Commands.cs, once the events assembly; the interface itself now
// lives in ChatServer, so the namespace stays empty.
namespace IChatEvents
{
}

/// <summary>
/// Stands for the C runtime start-up of the mixed-mode image that ManagedWrapper runs; a managed
/// assembly has nothing to start, so it reports success.
/// </summary>
internal static class Module
{
	public static int __crt_dll_initialize()
	{
		return 1;
	}
}

namespace ChatServer
{
	/// <summary>
	/// What the chat engine reports to its caller: status lines, a snooped peer's output, chat text
	/// from peers, and commands sent by peers that are allowed to run them.
	/// </summary>
	public interface IChatEvents
	{
		void PrintChatText(string msg);
		void PrintSnoop(string msg);
		void PrintChatMessage(string msg);
		void ExecuteCommand(string msg);
	}

	/// <summary>
	/// The Win32 module handle in DllMain's signature.
	/// </summary>
	public struct HINSTANCE__
	{
	}

	/// <summary>
	/// The callback interface the engine is built with; opaque, it is always a CChatNotify.
	/// </summary>
	public struct IChatNotify
	{
	}

	/// <summary>
	/// The engine object Commands points to: it holds the handle-table key of its ChatEngine.
	/// </summary>
	public struct Wrapper
	{
		internal int handle;
	}

	/// <summary>
	/// The native pieces Commands calls, in managed code: malloc, the notifier and engine
	/// constructors, and one Wrapper_ method per engine call. The unmanaged blocks hold only keys
	/// into a handle table, never a pointer or GCHandle squeezed into an int.
	/// </summary>
	public unsafe partial class Commands
	{
		private static readonly List<object> handles = new List<object>();

		private static int AddHandle(object target)
		{
			lock(handles)
			{
				handles.Add(target);
				return handles.Count;
			}
		}

		private static object GetHandle(int key)
		{
			lock(handles) return handles[key - 1];
		}

		private static ChatEngine Engine(Wrapper* p)
		{
			return (ChatEngine) GetHandle(p->handle);
		}

		// Engine text handed back as an ANSI buffer, released again by Wrapper_DeleteData.
		private static sbyte* Buffer(string s)
		{
			return (sbyte*) Marshal.StringToHGlobalAnsi(s);
		}

		private static void* malloc(int size)
		{
			return (void*) Marshal.AllocHGlobal(size);
		}

		// The notifier's first slot keeps the key of the caller's IChatEvents.
		private static CChatNotify* CChatNotify_ctor(CChatNotify* notify, IChatEvents pE)
		{
			*(int*) notify = AddHandle(pE);
			return notify;
		}

		private static Wrapper* Wrapper_ctor(Wrapper* p, IChatNotify* notify)
		{
			p->handle = AddHandle(new ChatEngine((IChatEvents) GetHandle(*(int*) notify)));
			return p;
		}

		private static int Wrapper_StartChatServer(Wrapper* p) { return Engine(p).StartChatServer(); }
		private static int Wrapper_StopChatServer(Wrapper* p) { return Engine(p).StopChatServer(); }
		private static int Wrapper_AutoAccept(Wrapper* p, bool acc) { return Engine(p).AutoAccept(acc); }
		private static int Wrapper_Call(Wrapper* p, sbyte* address, sbyte* port) { return Engine(p).Call(new string(address), new string(port)); }
		private static int Wrapper_Chat(Wrapper* p, sbyte* name, sbyte* line) { return Engine(p).Chat(new string(name), new string(line)); }
		private static int Wrapper_ChatAll(Wrapper* p, sbyte* line) { return Engine(p).ChatAll(new string(line)); }
		private static int Wrapper_ChatBack(Wrapper* p, int nBack) { return Engine(p).ChatBack(nBack); }
		private static int Wrapper_ChatCommands(Wrapper* p, sbyte* name) { return Engine(p).ChatCommands(new string(name)); }
		private static int Wrapper_ChatFore(Wrapper* p, int nFore) { return Engine(p).ChatFore(nFore); }
		private static int Wrapper_ChatGroup(Wrapper* p, sbyte* group, sbyte* line) { return Engine(p).ChatGroup(new string(group), new string(line)); }
		private static int Wrapper_ChatGroupRemove(Wrapper* p, sbyte* name) { return Engine(p).ChatGroupRemove(new string(name)); }
		private static int Wrapper_ChatGroupSet(Wrapper* p, sbyte* name, sbyte* group) { return Engine(p).ChatGroupSet(new string(name), new string(group)); }
		private static int Wrapper_ChatIgnore(Wrapper* p, sbyte* name) { return Engine(p).ChatIgnore(new string(name)); }
		private static int Wrapper_ChatName(Wrapper* p, sbyte* name) { return Engine(p).ChatName(new string(name)); }
		private static int Wrapper_ChatPort(Wrapper* p, int port) { return Engine(p).ChatPort(port); }
		private static int Wrapper_ChatPrivate(Wrapper* p, sbyte* name) { return Engine(p).ChatPrivate(new string(name)); }
		private static int Wrapper_ChatServe(Wrapper* p, sbyte* name) { return Engine(p).ChatServe(new string(name)); }
		private static int Wrapper_ChatSnoop(Wrapper* p, sbyte* name) { return Engine(p).ChatSnoop(new string(name)); }
		private static int Wrapper_ChatTransfers(Wrapper* p, sbyte* name) { return Engine(p).ChatTransfers(new string(name)); }
		private static void Wrapper_DeleteData(Wrapper* p, sbyte* data) { Marshal.FreeHGlobal((IntPtr) data); }
		private static sbyte* Wrapper_ChatList(Wrapper* p) { return Buffer(Engine(p).ChatList()); }
		private static sbyte* Wrapper_ChatVersions(Wrapper* p) { return Buffer(Engine(p).ChatVersions()); }
		private static int Wrapper_DND(Wrapper* p, bool flg) { return Engine(p).DND(flg); }
		private static int Wrapper_DownloadPath(Wrapper* p, sbyte* path) { return Engine(p).DownloadPath(new string(path)); }
		private static int Wrapper_Emote(Wrapper* p, sbyte* name, sbyte* line) { return Engine(p).Emote(new string(name), new string(line)); }
		private static int Wrapper_EmoteAll(Wrapper* p, sbyte* line) { return Engine(p).EmoteAll(new string(line)); }
		private static int Wrapper_EmoteGroup(Wrapper* p, sbyte* group, sbyte* line) { return Engine(p).EmoteGroup(new string(group), new string(line)); }
		private static int Wrapper_FileCancel(Wrapper* p, sbyte* name) { return Engine(p).FileCancel(new string(name)); }
		private static sbyte* Wrapper_FileStatus(Wrapper* p, sbyte* name) { return Buffer(Engine(p).FileStatus(new string(name))); }
		private static int Wrapper_PeekConnections(Wrapper* p, sbyte* name) { return Engine(p).PeekConnections(new string(name)); }
		private static int Wrapper_Ping(Wrapper* p, sbyte* name) { return Engine(p).Ping(new string(name)); }
		private static int Wrapper_RequestConnects(Wrapper* p, sbyte* name) { return Engine(p).RequestConnects(new string(name)); }
		private static int Wrapper_SendFile(Wrapper* p, sbyte* name, sbyte* file) { return Engine(p).SendFile(new string(name), new string(file)); }
		private static int Wrapper_SendSnoop(Wrapper* p, sbyte* line, int fore, int back) { return Engine(p).SendSnoop(new string(line), fore, back); }
		private static int Wrapper_SetIP(Wrapper* p, sbyte* address) { return Engine(p).SetIP(new string(address)); }
		private static int Wrapper_SetPort(Wrapper* p, int port) { return Engine(p).SetPort(port); }
		private static int Wrapper_SetVersion(Wrapper* p, sbyte* version) { return Engine(p).SetVersion(new string(version)); }
		private static int Wrapper_Snoop(Wrapper* p, sbyte* name) { return Engine(p).Snoop(new string(name)); }
		private static int Wrapper_SoundPath(Wrapper* p, sbyte* path) { return Engine(p).SoundPath(new string(path)); }
		private static int Wrapper_UnChat(Wrapper* p, sbyte* name) { return Engine(p).UnChat(new string(name)); }
		private static int Wrapper_UploadPath(Wrapper* p, sbyte* path) { return Engine(p).UploadPath(new string(path)); }
	}
}
