using System;
using System.Runtime.InteropServices;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	public class KeyboardHook : AbstractService
	{
	    const int        WH_KEYBOARD = 2;
	
	    const int        KF_UP = unchecked((int)0x80000000);
	    const int        KF_ALTDOWN = 0x20000000;
		private WorkBench workbench;

		// hook handles
	    public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);
	    private HookProc proc;
	    private IntPtr hhook;
		
		// kernel dll functions for getting the thread
	    [DllImport("kernel32")]
	    public static extern int GetCurrentThreadId();

		// user32 dll functions for hooking
	    [DllImport("user32.dll", CharSet=CharSet.Auto)]
	    private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

	    [DllImport("user32.dll")]
	    private static extern bool UnhookWindowsHookEx(IntPtr hhk);

	    [DllImport("user32.dll")]
	    private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

	    [DllImport("user32.dll")]
	    public static extern bool ToAscii(
	        int VirtualKey, 
	        int ScanCode, 
	        byte[] lpKeyState, 
	        ref uint lpChar, 
	        int uFlags
	        );
	   
	    [DllImport("user32.dll")]
	    public static extern int GetKeyboardState(byte[] lpKeyState);

		// a boolean to control where keypresses go
		// and one to signal if the host window wants to alter it
		private bool capture = true;
		private bool overRide = false;
		
		private bool ctrl = false;
		private bool shift = false;
		
		// an event handler so external people can get notified of keypresses
	    public class KeyPressedEventArgs : EventArgs {
			public readonly char c,asc;
			public readonly bool ctrl,alt,shift;
	    	
			public KeyPressedEventArgs(char c, char a, bool ctrl, bool alt, bool shift) {
				this.c = c;
				this.asc = a;
				this.ctrl = ctrl;
				this.alt =alt;
				this.shift = shift;
			}
	    }
	    public delegate void KeyPressedEventHandler(object sender, KeyboardHook.KeyPressedEventArgs k);
	    
	    public event KeyPressedEventHandler KeyPressed;
	    
	    public void OnKeyPressed(KeyPressedEventArgs k) { 
	    	if( KeyPressed != null ) {
	    		    KeyPressed(this, k);
	    	}
	    }
	
	    // create the class and register for initialisation of the hook
	    public KeyboardHook() {
	    	this.Initialize += new EventHandler(KeyboardHook_Initialize);
			this.Unload += new EventHandler(KeyboardHook_Unload);
	    }
	    
	    void KeyboardHook_Initialize(object sender, EventArgs e)
	    {
	    	workbench = (WorkBench)GetSessionService(typeof(WorkBench));

			proc = new HookProc(KeyboardProc);
			hhook = SetWindowsHookEx(WH_KEYBOARD, proc, IntPtr.Zero, GetCurrentThreadId());
	    }
		void KeyboardHook_Unload(object sender, EventArgs e)
		{
			// unhook the keyboard hook
			UnhookWindowsHookEx(hhook);
		}

		public IntPtr KeyboardProc(int nCode, IntPtr wParam, IntPtr lParam) {
			lock(this) {
				string s = "";
				s += "key pressed: capture "+(capture ? "on" : "off");
				bool up = ( (int)lParam & KF_UP ) != 0;
				bool alt = ( (int)lParam & KF_ALTDOWN ) != 0;
				
				s += "  up: "+(up?"true":"false")+"  alt: "+(alt?"true":"false");
		    	char asc = (char)GetAsciiCharacter( (int)wParam, (int)lParam );
								
		    	s += "  code : "+asc.ToString();
		    	
		    	if( (char)((int)wParam) == '\x11' ) ctrl = !up;
		    	if( (char)((int)wParam) == '\x10' ) shift = !up;
		    	
				if( !capture ) {
		        	return CallNextHookEx( hhook, nCode, wParam, lParam );
				} else {
			    	if( !up ) {
				    	KeyPressedEventArgs k = new KeyPressedEventArgs( (char)((int)wParam), asc, ctrl, alt, shift );
						OnKeyPressed( k );
			    	}
		        	return CallNextHookEx( hhook, nCode, wParam, lParam );
				}
			}
		}
		
	    private char GetAsciiCharacter(int iKeyCode, int iFlags)   
	    {  
	      uint iReturnedChar = 0;
	      byte[] bytKeyState = new byte[256];
	      GetKeyboardState(bytKeyState);   
	      ToAscii(iKeyCode, iFlags, bytKeyState, ref iReturnedChar, 0 );    // 0 specifies normal menu activity
	      return (char)iReturnedChar;
	    }

		public void SetCapture( bool cap ) {
			lock(this) {
				if( overRide ) return;
				capture = cap;
			}
		}
		
		public void SetOverride( bool over ) {
			lock(this) {
				overRide = over;
				if( overRide ) capture = false;
				else capture = true;
			}
		} 
    }
}
