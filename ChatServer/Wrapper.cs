/*
 * Bridges the pointer-based calling code to ChatEngine through a table of managed objects.
 * CChatNotify_ctor stores the caller's IChatEvents in the table and writes its key into the
 * notifier block. Wrapper_ctor reads that key back to build a ChatEngine and stores the engine's
 * key in the Wrapper, so the notifier must be built first. Every other Wrapper_ method looks the
 * engine up by that key and forwards one call, turning zero-terminated sbyte strings into managed
 * strings. Text results go out as global-heap buffers for the caller to hand back to
 * Wrapper_DeleteData.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ChatServer
{
	/// <summary>
	/// What the chat engine reports to its caller: status lines, a snooped peer's output, chat text
	/// from peers, and commands sent by peers that are allowed to run them.
	/// </summary>
	public interface IChatEvents
	{
		/// <summary>
		/// Status and error lines, such as refusals and transfer progress.
		/// </summary>
		void PrintChatText(string msg);
		/// <summary>
		/// Lines sent by a peer we snoop, already wrapped in ANSI colour codes.
		/// </summary>
		void PrintSnoop(string msg);
		/// <summary>
		/// Chat from peers and our own echoes, coloured with the chat colours.
		/// </summary>
		void PrintChatMessage(string msg);
		/// <summary>
		/// Receives only the quoted part of a personal chat.
		/// </summary>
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
		/// <summary>
		/// 1-based key into the handle table; zero never names an engine.
		/// </summary>
		internal int engineKey;
	}

	/// <summary>
	/// The pieces Commands calls: malloc, the notifier and engine constructors, and one Wrapper_
	/// method per engine call. The unmanaged blocks hold only keys into a handle table, not
	/// pointers or GCHandles.
	/// </summary>
	public unsafe partial class Commands
	{
		/// <summary>
		/// Shared by every thread that builds or calls an engine, so each access takes its lock.
		/// </summary>
		private static readonly List<object> handles = new List<object>();

		/// <summary>
		/// The key is the new count, one more than the index: the first object gets key 1.
		/// </summary>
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
			// Subtracts the 1 that AddHandle added.
			lock(handles) return handles[key - 1];
		}

		private static ChatEngine Engine(Wrapper* wrapper)
		{
			// The cast holds because Wrapper_ctor stores only ChatEngine objects under engine
			// keys.
			return (ChatEngine) GetHandle(wrapper->engineKey);
		}

		// Engine text handed back as an ANSI buffer, released again by Wrapper_DeleteData.
		private static sbyte* Buffer(string text)
		{
			// The buffer ends with a zero byte, so the caller can read it as a C string.
			return (sbyte*) Marshal.StringToHGlobalAnsi(text);
		}

		private static void* malloc(int size)
		{
			// Global-heap memory that the garbage collector does not move or free;
			// Marshal.FreeHGlobal releases it.
			return (void*) Marshal.AllocHGlobal(size);
		}

		// The notifier's first slot keeps the key of the caller's IChatEvents.
		private static CChatNotify* CChatNotify_ctor(CChatNotify* notify, IChatEvents events)
		{
			*(int*) notify = AddHandle(events);
			return notify;
		}

		private static Wrapper* Wrapper_ctor(Wrapper* wrapper, IChatNotify* notify)
		{
			// Reads the events key from the notifier's first int, so CChatNotify_ctor must already
			// have run on that block.
			wrapper->engineKey = AddHandle(new ChatEngine((IChatEvents) GetHandle(*(int*) notify)));
			return wrapper;
		}

		/// <summary>
		/// Every forwarder resolves the engine anew on each call, so each needs a Wrapper built by
		/// Wrapper_ctor.
		/// </summary>
		private static int Wrapper_StartChatServer(Wrapper* wrapper) { return Engine(wrapper).StartChatServer(); }
		private static int Wrapper_StopChatServer(Wrapper* wrapper) { return Engine(wrapper).StopChatServer(); }
		private static int Wrapper_AutoAccept(Wrapper* wrapper, bool on) { return Engine(wrapper).AutoAccept(on); }
		/// <summary>
		/// new string(sbyte*) reads up to the zero byte and decodes with the system's default code
		/// page.
		/// </summary>
		private static int Wrapper_Call(Wrapper* wrapper, sbyte* address, sbyte* port) { return Engine(wrapper).Call(new string(address), new string(port)); }
		private static int Wrapper_Chat(Wrapper* wrapper, sbyte* name, sbyte* line) { return Engine(wrapper).Chat(new string(name), new string(line)); }
		private static int Wrapper_ChatAll(Wrapper* wrapper, sbyte* line) { return Engine(wrapper).ChatAll(new string(line)); }
		private static int Wrapper_ChatBack(Wrapper* wrapper, int nBack) { return Engine(wrapper).ChatBack(nBack); }
		private static int Wrapper_ChatCommands(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatCommands(new string(name)); }
		private static int Wrapper_ChatFore(Wrapper* wrapper, int nFore) { return Engine(wrapper).ChatFore(nFore); }
		private static int Wrapper_ChatGroup(Wrapper* wrapper, sbyte* group, sbyte* line) { return Engine(wrapper).ChatGroup(new string(group), new string(line)); }
		private static int Wrapper_ChatGroupRemove(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatGroupRemove(new string(name)); }
		private static int Wrapper_ChatGroupSet(Wrapper* wrapper, sbyte* name, sbyte* group) { return Engine(wrapper).ChatGroupSet(new string(name), new string(group)); }
		private static int Wrapper_ChatIgnore(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatIgnore(new string(name)); }
		private static int Wrapper_ChatName(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatName(new string(name)); }
		private static int Wrapper_ChatPort(Wrapper* wrapper, int port) { return Engine(wrapper).ChatPort(port); }
		private static int Wrapper_ChatPrivate(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatPrivate(new string(name)); }
		private static int Wrapper_ChatServe(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatServe(new string(name)); }
		private static int Wrapper_ChatSnoop(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatSnoop(new string(name)); }
		private static int Wrapper_ChatTransfers(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).ChatTransfers(new string(name)); }
		/// <summary>
		/// Releases the buffers that Wrapper_ChatList, Wrapper_ChatVersions and Wrapper_FileStatus
		/// return.
		/// </summary>
		private static void Wrapper_DeleteData(Wrapper* wrapper, sbyte* data) { Marshal.FreeHGlobal((IntPtr) data); }
		private static sbyte* Wrapper_ChatList(Wrapper* wrapper) { return Buffer(Engine(wrapper).ChatList()); }
		private static sbyte* Wrapper_ChatVersions(Wrapper* wrapper) { return Buffer(Engine(wrapper).ChatVersions()); }
		private static int Wrapper_DND(Wrapper* wrapper, bool on) { return Engine(wrapper).DND(on); }
		private static int Wrapper_DownloadPath(Wrapper* wrapper, sbyte* path) { return Engine(wrapper).DownloadPath(new string(path)); }
		private static int Wrapper_Emote(Wrapper* wrapper, sbyte* name, sbyte* line) { return Engine(wrapper).Emote(new string(name), new string(line)); }
		private static int Wrapper_EmoteAll(Wrapper* wrapper, sbyte* line) { return Engine(wrapper).EmoteAll(new string(line)); }
		private static int Wrapper_EmoteGroup(Wrapper* wrapper, sbyte* group, sbyte* line) { return Engine(wrapper).EmoteGroup(new string(group), new string(line)); }
		private static int Wrapper_FileCancel(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).FileCancel(new string(name)); }
		private static sbyte* Wrapper_FileStatus(Wrapper* wrapper, sbyte* name) { return Buffer(Engine(wrapper).FileStatus(new string(name))); }
		private static int Wrapper_PeekConnections(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).PeekConnections(new string(name)); }
		private static int Wrapper_Ping(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).Ping(new string(name)); }
		private static int Wrapper_RequestConnects(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).RequestConnects(new string(name)); }
		private static int Wrapper_SendFile(Wrapper* wrapper, sbyte* name, sbyte* file) { return Engine(wrapper).SendFile(new string(name), new string(file)); }
		private static int Wrapper_SendSnoop(Wrapper* wrapper, sbyte* line, int fore, int back) { return Engine(wrapper).SendSnoop(new string(line), fore, back); }
		private static int Wrapper_SetIP(Wrapper* wrapper, sbyte* address) { return Engine(wrapper).SetIP(new string(address)); }
		private static int Wrapper_SetPort(Wrapper* wrapper, int port) { return Engine(wrapper).SetPort(port); }
		private static int Wrapper_SetVersion(Wrapper* wrapper, sbyte* version) { return Engine(wrapper).SetVersion(new string(version)); }
		private static int Wrapper_Snoop(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).Snoop(new string(name)); }
		private static int Wrapper_SoundPath(Wrapper* wrapper, sbyte* path) { return Engine(wrapper).SoundPath(new string(path)); }
		private static int Wrapper_UnChat(Wrapper* wrapper, sbyte* name) { return Engine(wrapper).UnChat(new string(name)); }
		private static int Wrapper_UploadPath(Wrapper* wrapper, sbyte* path) { return Engine(wrapper).UploadPath(new string(path)); }
	}
}
