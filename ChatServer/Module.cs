using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable 1591

namespace ChatServer
{
    internal unsafe partial class Module
    {
        /// <param name="p0">Type: <c>HINSTANCE</c></param>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int _DllMainCRTStartup(void* p0, uint p1, void* p2);
        
        /// <param name="p0">Type: <c>DWORD</c></param>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void Sleep(uint p0);
        
        /// <param name="p0">Type: <c>LONG*</c></param>
        /// <param name="p1">Type: <c>LONG</c></param>
        /// <returns>Type: <c>LONG</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int InterlockedExchange(int* p0, int p1);

        /// <returns>Type: <c>DWORD</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern uint GetCurrentThreadId();
    }

    internal unsafe partial class Module
    {
        #region class ChatServer::Wrapper
        /// <returns>Type: <c>ChatServer::Wrapper*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SpecialName]
        [SuppressUnmanagedCodeSecurity]
        public static extern Wrapper* WrapperConstruct(Wrapper* p0, IChatNotify* p1);
        
        /// <returns>Type: <c>void*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void* OperatorNew(uint p0);
        
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod01(Wrapper* p0);
        
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod02(Wrapper* p0);
        
        /// <param name="p1">Type: <c>bool</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod03(Wrapper* p0, bool p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod04(Wrapper* p0, sbyte* p1, sbyte* p2);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod05(Wrapper* p0, sbyte* p1, sbyte* p2);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod06(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod07(Wrapper* p0, int p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod08(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod09(Wrapper* p0, int p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod10(Wrapper* p0, sbyte* p1, sbyte* p2);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod11(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod12(Wrapper* p0, sbyte* p1, sbyte* p2);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod13(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod14(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod15(Wrapper* p0, int p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod16(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod17(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod18(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod19(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void WrapperMethod20(Wrapper* p0, sbyte* p1);
        
        /// <returns>Type: <c>const char*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern sbyte* WrapperMethod21(Wrapper* p0);
        
        /// <returns>Type: <c>const char*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern sbyte* WrapperMethod22(Wrapper* p0);
        
        /// <param name="p1">Type: <c>const bool</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod23(Wrapper* p0, bool p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod24(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod25(Wrapper* p0, sbyte* p1, sbyte* p2);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod26(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod27(Wrapper* p0, sbyte* p1, sbyte* p2);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod28(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>const char*</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern sbyte* WrapperMethod29(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod30(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod31(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod32(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod33(Wrapper* p0, sbyte* p1, sbyte* p2);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <param name="p2">Type: <c>const int</c></param>
        /// <param name="p3">Type: <c>const int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod34(Wrapper* p0, sbyte* p1, int p2, int p3);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod35(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const int</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod36(Wrapper* p0, int p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod37(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod38(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod39(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod40(Wrapper* p0, sbyte* p1);
        
        /// <param name="p1">Type: <c>const char*</c></param>
        /// <returns>Type: <c>int</c></returns>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int WrapperMethod41(Wrapper* p0, sbyte* p1);
        #endregion
    }
}
