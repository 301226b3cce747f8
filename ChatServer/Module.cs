using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591

namespace ChatServer
{
    internal unsafe partial class Module
    {
        /// <param name="hModule">Type: <c>HINSTANCE</c></param>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int _DllMainCRTStartup(void* hModule, uint dwReason, void* lpvReserved);
        
        /// <param name="dwMilliseconds">Type: <c>DWORD</c></param>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void Sleep(uint dwMilliseconds);
        
        /// <param name="target">Type: <c>LONG*</c></param>
        /// <param name="value">Type: <c>LONG</c></param>
        /// <returns>Type: <c>LONG</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int InterlockedExchange(int* target, int value);

        /// <returns>Type: <c>DWORD</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern uint GetCurrentThreadId();
    }

    internal unsafe partial class Module
    {
        #region other entrypoints
        public static unsafe int DllMain(HINSTANCE__* hModule, uint dwReason, void* lpvReserved)
        {
            Console.WriteLine("DllMain is called...");
            // Returning nonzero reports a successful load; zero would make the loader fail the
            // attach.
            return 1;
        }
        #endregion
    }

    internal unsafe partial class Module
    {
        #region class ChatServer::Wrapper
        // The C++ Wrapper class's constructor, operator new and methods. No library is bound to
        // them and nothing calls them: Commands calls its own managed Wrapper_ methods of the same
        // names (Wrapper.cs).
        /// <returns>Type: <c>ChatServer::Wrapper*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SpecialName]
        [SuppressUnmanagedCodeSecurity]
        public static extern Wrapper* Wrapper_ctor(Wrapper* wrapper, IChatNotify* notify);
        
        /// <returns>Type: <c>void*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void* @new(uint size);
        
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_StartChatServer(Wrapper* wrapper);
        
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_StopChatServer(Wrapper* wrapper);
        
        /// <param name="on">Type: <c>bool</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_AutoAccept(Wrapper* wrapper, bool on);
        
        /// <param name="address">Type: <c>const char*</c></param>
        /// <param name="port">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_Call(Wrapper* wrapper, sbyte* address, sbyte* port);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <param name="line">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_Chat(Wrapper* wrapper, sbyte* name, sbyte* line);
        
        /// <param name="line">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatAll(Wrapper* wrapper, sbyte* line);
        
        /// <param name="nBack">Type: <c>int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatBack(Wrapper* wrapper, int nBack);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatCommands(Wrapper* wrapper, sbyte* name);
        
        /// <param name="nFore">Type: <c>int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatFore(Wrapper* wrapper, int nFore);
        
        /// <param name="group">Type: <c>const char*</c></param>
        /// <param name="line">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatGroup(Wrapper* wrapper, sbyte* group, sbyte* line);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatGroupRemove(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <param name="group">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatGroupSet(Wrapper* wrapper, sbyte* name, sbyte* group);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatIgnore(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatName(Wrapper* wrapper, sbyte* name);
        
        /// <param name="port">Type: <c>int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatPort(Wrapper* wrapper, int port);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatPrivate(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatServe(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatSnoop(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_ChatTransfers(Wrapper* wrapper, sbyte* name);
        
        /// <param name="data">Type: <c>const char*</c></param>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void Wrapper_DeleteData(Wrapper* wrapper, sbyte* data);
        
        /// <returns>Type: <c>const char*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern sbyte* Wrapper_ChatList(Wrapper* wrapper);
        
        /// <returns>Type: <c>const char*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern sbyte* Wrapper_ChatVersions(Wrapper* wrapper);
        
        /// <param name="on">Type: <c>const bool</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_DND(Wrapper* wrapper, bool on);
        
        /// <param name="path">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_DownloadPath(Wrapper* wrapper, sbyte* path);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <param name="line">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_Emote(Wrapper* wrapper, sbyte* name, sbyte* line);
        
        /// <param name="line">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_EmoteAll(Wrapper* wrapper, sbyte* line);
        
        /// <param name="group">Type: <c>const char*</c></param>
        /// <param name="line">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_EmoteGroup(Wrapper* wrapper, sbyte* group, sbyte* line);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_FileCancel(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>const char*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern sbyte* Wrapper_FileStatus(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_PeekConnections(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_Ping(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_RequestConnects(Wrapper* wrapper, sbyte* name);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <param name="file">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_SendFile(Wrapper* wrapper, sbyte* name, sbyte* file);
        
        /// <param name="line">Type: <c>const char*</c></param>
        /// <param name="fore">Type: <c>const int</c></param>
        /// <param name="back">Type: <c>const int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_SendSnoop(Wrapper* wrapper, sbyte* line, int fore, int back);
        
        /// <param name="address">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_SetIP(Wrapper* wrapper, sbyte* address);
        
        /// <param name="port">Type: <c>const int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_SetPort(Wrapper* wrapper, int port);
        
        /// <param name="version">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_SetVersion(Wrapper* wrapper, sbyte* version);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_Snoop(Wrapper* wrapper, sbyte* name);
        
        /// <param name="path">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_SoundPath(Wrapper* wrapper, sbyte* path);
        
        /// <param name="name">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_UnChat(Wrapper* wrapper, sbyte* name);
        
        /// <param name="path">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int Wrapper_UploadPath(Wrapper* wrapper, sbyte* path);
        #endregion
    }
}
