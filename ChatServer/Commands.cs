/*
 * Exposes the chat engine to managed callers as a set of int-returning commands and a few string
 * queries. The constructor builds two unmanaged objects in place: a notify object made from the
 * caller's IChatEvents, and the engine wrapper that is given it. Every later method passes the
 * stored wrapper pointer as its first argument, so the constructor must run first. String
 * arguments travel as ANSI copies in unmanaged memory, freed once the engine call returns. Text
 * the engine hands back is copied into a managed string and then released through
 * Wrapper_DeleteData.
 */
using System;
using System.Runtime.InteropServices;

namespace ChatServer
{
	/// <summary>
	/// Thin front end over the chat engine; every call forwards to the Wrapper instance built in
	/// the constructor, so the engine state lives behind it.
	/// </summary>
	public unsafe partial class Commands
	{
		/// <summary>
		/// Built in place from the IChatEvents given to the constructor; its only use here is as
		/// the argument to Wrapper_ctor.
		/// </summary>
		private CChatNotify* pNotify;
		/// <summary>
		/// Every method uses this as the engine handle; it is set once in the constructor and is
		/// never reassigned or freed in this class.
		/// </summary>
		private Wrapper* pWrapper;

		/// <summary>
		/// The events object is passed only to the notify constructor; this class keeps no field
		/// for it.
		/// </summary>
		public Commands(IChatEvents events)
		{
			// Unmanaged memory is taken with malloc and built in place by calling the constructor
			// directly; the garbage collector never frees or moves it.
			pNotify = (CChatNotify*) malloc(sizeof(CChatNotify));
			// The pointer the constructor returns replaces the one from malloc. If malloc returns
			// null, no constructor runs and the field stays null.
			if(pNotify != null) pNotify = CChatNotify_ctor(pNotify, events);

			pWrapper = (Wrapper*) malloc(sizeof(Wrapper));
			// This must come after the notify object is built, because the wrapper receives it
			// through the IChatNotify* type. Unlike the line above, the return value of
			// Wrapper_ctor is not kept.
			if(pWrapper != null) Wrapper_ctor(pWrapper, (IChatNotify*) pNotify);
		}

		public int StartChatServer()
		{
			// The engine's result is passed through unchanged.
			return Wrapper_StartChatServer(pWrapper);
		}

		public int StopChatServer()
		{
			Wrapper_StopChatServer(pWrapper);
			// The stop call's result is not passed on, so success is always reported as zero.
			return 0;
		}

		/// <summary>
		/// Marshalled as a one-byte value, the size of a C++ bool.
		/// </summary>
		public int AutoAccept([MarshalAs(UnmanagedType.U1)]bool on)
		{
			return Wrapper_AutoAccept(pWrapper, on);
		}

		public int Call(string address, string port)
		{
			// Copies the text into a newly allocated, zero-terminated ANSI buffer in unmanaged
			// memory. A null string yields IntPtr.Zero, so the engine then receives a null
			// pointer.
			IntPtr iptrAddress = Marshal.StringToHGlobalAnsi(address);
			// The same address, typed as the char* the engine's functions take; it stays valid
			// only until the FreeHGlobal call below.
			sbyte* szAddress = (sbyte*) iptrAddress.ToPointer();

			IntPtr iptrPort = Marshal.StringToHGlobalAnsi(port);
			sbyte* szPort = (sbyte*) iptrPort.ToPointer();

			int nResult = Wrapper_Call(pWrapper, szAddress, szPort);

			// Both buffers are freed only after the engine call returns, so the engine must not
			// keep these pointers; if it throws, the buffers are not freed.
			Marshal.FreeHGlobal(iptrAddress);
			Marshal.FreeHGlobal(iptrPort);

			return nResult;
		}

		public int Chat(string name, string line)
		{
			// Same pattern as Call: each string argument gets its own ANSI buffer, and each buffer
			// is freed after the engine call, in the order it was allocated.
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			IntPtr iptrLine = Marshal.StringToHGlobalAnsi(line);
			sbyte* szLine = (sbyte*) iptrLine.ToPointer();

			int nResult = Wrapper_Chat(pWrapper, szName, szLine);

			Marshal.FreeHGlobal(iptrName);
			Marshal.FreeHGlobal(iptrLine);

			return nResult;
		}

		public int ChatAll(string line)
		{
			IntPtr iptrLine = Marshal.StringToHGlobalAnsi(line);
			sbyte* szLine= (sbyte*) iptrLine.ToPointer();

			int nResult = Wrapper_ChatAll(pWrapper, szLine);

			Marshal.FreeHGlobal(iptrLine);

			return nResult;
		}

		/// <summary>
		/// The count goes to the engine unchanged; no range check is made here, so zero or negative
		/// values are left to the engine.
		/// </summary>
		public int ChatBack(int nBack)
		{
			return Wrapper_ChatBack(pWrapper, nBack);
		}

		public int ChatCommands(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatCommands(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		/// <summary>
		/// Like ChatBack, the integer is forwarded without any check.
		/// </summary>
		public int ChatFore(int nFore)
		{
			return Wrapper_ChatFore(pWrapper, nFore);
		}

		public int ChatGroup(string group, string line)
		{
			IntPtr iptrGroup = Marshal.StringToHGlobalAnsi(group);
			sbyte* szGroup = (sbyte*) iptrGroup.ToPointer();

			IntPtr iptrLine = Marshal.StringToHGlobalAnsi(line);
			sbyte* szLine = (sbyte*) iptrLine.ToPointer();

			int nResult = Wrapper_ChatGroup(pWrapper, szGroup, szLine);

			Marshal.FreeHGlobal(iptrGroup);
			Marshal.FreeHGlobal(iptrLine);

			return nResult;
		}

		public int ChatGroupRemove(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatGroupRemove(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int ChatGroupSet(string name, string group)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			IntPtr iptrGroup = Marshal.StringToHGlobalAnsi(group);
			sbyte* szGroup = (sbyte*) iptrGroup.ToPointer();

			int nResult = Wrapper_ChatGroupSet(pWrapper, szName, szGroup);

			Marshal.FreeHGlobal(iptrName);
			Marshal.FreeHGlobal(iptrGroup);

			return nResult;
		}

		public int ChatIgnore(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatIgnore(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int ChatName(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatName(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		/// <summary>
		/// Unlike SetPort further down, this returns the engine's own result code.
		/// </summary>
		public int ChatPort(int port)
		{
			return Wrapper_ChatPort(pWrapper, port);
		}

		public int ChatPrivate(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatPrivate(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int ChatServe(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatServe(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int ChatSnoop(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatSnoop(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int ChatTransfers(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_ChatTransfers(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		/// <summary>
		/// Returns a copy of text that the engine allocates on each call.
		/// </summary>
		public string ChatList()
		{
			sbyte* list = Wrapper_ChatList(pWrapper);
			// Copies the bytes up to the first zero byte, and the copy must be made before the
			// buffer is released on the next line.
			string manList = new string(list);
			// Released through the wrapper, which allocated it.
			Wrapper_DeleteData(pWrapper, list);

			return manList;
		}

		public string ChatVersions()
		{
			// Same copy-then-release order as ChatList, using the same wrapper release call.
			sbyte* versions = Wrapper_ChatVersions(pWrapper);
			string manVersions = new string(versions);
			Wrapper_DeleteData(pWrapper, versions);

			return manVersions;
		}

		/// <summary>
		/// Uses the same one-byte boolean marshalling as AutoAccept.
		/// </summary>
		public int DND([MarshalAs(UnmanagedType.U1)]bool on)
		{
			return Wrapper_DND(pWrapper, on);
		}

		public int DownloadPath(string path)
		{
			IntPtr iptrPath = Marshal.StringToHGlobalAnsi(path);
			sbyte* szPath = (sbyte*) iptrPath.ToPointer();

			int nResult = Wrapper_DownloadPath(pWrapper, szPath);

			Marshal.FreeHGlobal(iptrPath);

			return nResult;
		}

		public int Emote(string name, string line)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			IntPtr iptrLine = Marshal.StringToHGlobalAnsi(line);
			sbyte* szLine = (sbyte*) iptrLine.ToPointer();

			int nResult = Wrapper_Emote(pWrapper, szName, szLine);

			Marshal.FreeHGlobal(iptrName);
			Marshal.FreeHGlobal(iptrLine);

			return nResult;
		}

		public int EmoteAll(string line)
		{
			IntPtr iptrLine = Marshal.StringToHGlobalAnsi(line);
			sbyte* szLine= (sbyte*) iptrLine.ToPointer();

			int nResult = Wrapper_EmoteAll(pWrapper, szLine);

			Marshal.FreeHGlobal(iptrLine);

			return nResult;
		}

		public int EmoteGroup(string group, string line)
		{
			IntPtr iptrGroup = Marshal.StringToHGlobalAnsi(group);
			sbyte* szGroup = (sbyte*) iptrGroup.ToPointer();

			IntPtr iptrLine = Marshal.StringToHGlobalAnsi(line);
			sbyte* szLine = (sbyte*) iptrLine.ToPointer();

			int nResult = Wrapper_EmoteGroup(pWrapper, szGroup, szLine);

			Marshal.FreeHGlobal(iptrGroup);
			Marshal.FreeHGlobal(iptrLine);

			return nResult;
		}

		public int FileCancel(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_FileCancel(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		/// <summary>
		/// This method both passes a string in and gets a string back, so it holds two buffers with
		/// different owners: one from Marshal and one from the engine.
		/// </summary>
		public string FileStatus(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			sbyte* szStatus = Wrapper_FileStatus(pWrapper, szName);
			// Copied before either buffer is released, so the string does not depend on unmanaged
			// memory.
			string status = new string(szStatus);
			// Each buffer goes back to the allocator that made it: FreeHGlobal for the ANSI
			// argument and Wrapper_DeleteData for the engine's reply.
			Marshal.FreeHGlobal(iptrName);
			Wrapper_DeleteData(pWrapper, szStatus);

			return status;
		}

		public int PeekConnections(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_PeekConnections(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int Ping(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_Ping(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int RequestConnects(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_RequestConnects(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		public int SendFile(string name, string file)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			IntPtr iptrFile = Marshal.StringToHGlobalAnsi(file);
			sbyte* szFile = (sbyte*) iptrFile.ToPointer();

			int nResult = Wrapper_SendFile(pWrapper, szName, szFile);

			Marshal.FreeHGlobal(iptrName);
			Marshal.FreeHGlobal(iptrFile);

			return nResult;
		}
		
		/// <summary>
		/// The two integers are passed to the engine unchanged beside the string; only the line
		/// needs a buffer.
		/// </summary>
		public int SendSnoop(string line, int fore, int back)
		{
			IntPtr iptrLine = Marshal.StringToHGlobalAnsi(line);
			sbyte* szLine = (sbyte*) iptrLine.ToPointer();

			int nResult = Wrapper_SendSnoop(pWrapper, szLine, fore, back);

			Marshal.FreeHGlobal(iptrLine);

			return nResult;
		}

		/// <summary>
		/// The address is sent as ANSI text, and any parsing happens in the engine.
		/// </summary>
		public int SetIP(string address)
		{
			IntPtr iptrAddress = Marshal.StringToHGlobalAnsi(address);
			sbyte* szAddress = (sbyte*) iptrAddress.ToPointer();

			int nResult = Wrapper_SetIP(pWrapper, szAddress);

			Marshal.FreeHGlobal(iptrAddress);

			return nResult;
		}

		public int SetPort(int port)
		{
			// As with StopChatServer, the call's result is not passed on, so zero is always returned.
			Wrapper_SetPort(pWrapper, port);
			return 0;
		}

		/// <summary>
		/// Returns the engine's result, unlike SetPort just above.
		/// </summary>
		public int SetVersion(string version)
		{
			IntPtr iptrVersion = Marshal.StringToHGlobalAnsi(version);
			sbyte* szVersion = (sbyte*) iptrVersion.ToPointer();

			int nResult = Wrapper_SetVersion(pWrapper, szVersion);

			Marshal.FreeHGlobal(iptrVersion);

			return nResult;
		}

		public int Snoop(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_Snoop(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		/// <summary>
		/// Paths are converted by ANSI rules, so characters with no ANSI form may not reach the
		/// engine as written.
		/// </summary>
		public int SoundPath(string path)
		{
			IntPtr iptrPath = Marshal.StringToHGlobalAnsi(path);
			sbyte* szPath = (sbyte*) iptrPath.ToPointer();

			int nResult = Wrapper_SoundPath(pWrapper, szPath);

			Marshal.FreeHGlobal(iptrPath);

			return nResult;
		}

		/// <summary>
		/// Follows the single-string pattern: allocate one buffer, call the engine, free the
		/// buffer, return the result.
		/// </summary>
		public int UnChat(string name)
		{
			IntPtr iptrName = Marshal.StringToHGlobalAnsi(name);
			sbyte* szName = (sbyte*) iptrName.ToPointer();

			int nResult = Wrapper_UnChat(pWrapper, szName);

			Marshal.FreeHGlobal(iptrName);

			return nResult;
		}

		/// <summary>
		/// Counterpart of DownloadPath, with the same single-buffer handling.
		/// </summary>
		public int UploadPath(string path)
		{
			IntPtr iptrPath = Marshal.StringToHGlobalAnsi(path);
			sbyte* szPath = (sbyte*) iptrPath.ToPointer();

			int nResult = Wrapper_UploadPath(pWrapper, szPath);

			Marshal.FreeHGlobal(iptrPath);

			return nResult;
		}
	}
}
