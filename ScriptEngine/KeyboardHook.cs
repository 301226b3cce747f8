/*
 * Watches the application's key messages and raises KeyPressed for each key-down while capture is
 * on, tracking Ctrl and Shift itself. It registers as a message filter on service Initialize and
 * removes itself on Unload. PreFilterMessage passes each key-down or key-up to KeyboardProc
 * through the proc delegate. If that handler moved focus away from the window the key was sent to,
 * the WM_CHAR that follows is redirected to the newly focused control. Capture is switched by
 * SetCapture, which SetOverride can lock off, and all three share one lock.
 */
using System;
using System.Runtime.InteropServices;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	public class KeyboardHook : AbstractService, System.Windows.Forms.IMessageFilter
	{
	    const int        WH_KEYBOARD = 2;
	    const int        HC_NOREMOVE = 3;
	
	    /// <summary>
	    /// Bit 31 of a key message's lParam is the transition state, set while the key is being
	    /// released. Bit 29 is the context code, set when Alt is held.
	    /// </summary>
	    const int        KF_UP = unchecked((int)0x80000000);
	    const int        KF_ALTDOWN = 0x20000000;
		private WorkBench workBench;

		// hook handles
	    public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);
	    private HookProc proc;
	    private IntPtr hookHandle;
		
		// a boolean to control where keypresses go
		// and one to signal if the host window wants to alter it
		private bool capture = true;
		private bool captureOverridden = false;
		
		private bool ctrl = false;
		private bool shift = false;
		
		// an event handler so external people can get notified of keypresses
	    public class KeyPressedEventArgs : EventArgs {
			public readonly char keyCode,character;
			public readonly bool ctrl,alt,shift;
	    	
			public KeyPressedEventArgs(char keyCode, char character, bool ctrl, bool alt, bool shift) {
				this.keyCode = keyCode;
				this.character = character;
				this.ctrl = ctrl;
				this.alt =alt;
				this.shift = shift;
			}
	    }
	    public delegate void KeyPressedEventHandler(object sender, KeyboardHook.KeyPressedEventArgs e);
	    
	    public event KeyPressedEventHandler KeyPressed;
	    
	    public void OnKeyPressed(KeyPressedEventArgs e) { 
	    	if( KeyPressed != null ) {
	    		    KeyPressed(this, e);
	    	}
	    }
	
	    // create the class and register for initialisation of the hook
	    public KeyboardHook() {
	    	this.Initialize += new EventHandler(KeyboardHook_Initialize);
			this.Unload += new EventHandler(KeyboardHook_Unload);
	    }
	    
	    void KeyboardHook_Initialize(object sender, EventArgs e)
	    {
	    	workBench = (WorkBench)GetSessionService(typeof(WorkBench));

			// proc must be set before the filter is added, since PreFilterMessage calls it for
			// every key message.
			proc = new HookProc(KeyboardProc);
			System.Windows.Forms.Application.AddMessageFilter(this);
	    }
		void KeyboardHook_Unload(object sender, EventArgs e)
		{
			// unhook the keyboard hook
			System.Windows.Forms.Application.RemoveMessageFilter(this);
		}

		// the window a key was sent to when the key-pressed handler moved the focus away from it
		private IntPtr movedFrom;

		// The application's message filter sees this thread's key-down and key-up messages with
		// the key code and flags a thread keyboard hook gets, and lets each message through.
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			System.Windows.Forms.Control target = System.Windows.Forms.Control.FromHandle(m.HWnd);
			if (m.Msg == PuttyControl.KeyMessages.WM_KEYDOWN || m.Msg == PuttyControl.KeyMessages.WM_KEYUP || m.Msg == PuttyControl.KeyMessages.WM_SYSKEYDOWN || m.Msg == PuttyControl.KeyMessages.WM_SYSKEYUP)
			{
				bool focused = target != null && target.Focused;
				proc(0, m.WParam, m.LParam);
				// movedFrom is set only when the target had focus before the handler ran and lost
				// it during the call; otherwise it is cleared.
				movedFrom = focused && !target.Focused ? m.HWnd : IntPtr.Zero;
			}
			// A Windows hook ran before its key was given to the focused window, so the key went where
			// the handler moved the focus; here the key was given already, so its character is handed on.
			else if (m.Msg == PuttyControl.KeyMessages.WM_CHAR && m.HWnd == movedFrom)
			{
				System.Windows.Forms.Control focus = target.FindForm();
				// Descends the ActiveControl chain from the form to the innermost active control,
				// which then receives the character.
				while (focus is System.Windows.Forms.ContainerControl && ((System.Windows.Forms.ContainerControl)focus).ActiveControl != null)
					focus = ((System.Windows.Forms.ContainerControl)focus).ActiveControl;
				m.HWnd = focus.Handle;
				focus.WindowTarget.OnMessage(ref m);
				// Returning true stops the original dispatch, so the character reaches only the
				// new focus.
				return true;
			}
			return false;
		}

		public IntPtr KeyboardProc(int nCode, IntPtr wParam, IntPtr lParam) {
			// Negative codes and HC_NOREMOVE are passed over without touching the modifier state.
			if( nCode < 0 || nCode == HC_NOREMOVE ) return IntPtr.Zero;
			lock(this) {
				bool up = ( (int)lParam & KF_UP ) != 0;
				bool alt = ( (int)lParam & KF_ALTDOWN ) != 0;
				
		    	char character = GetAsciiCharacter( (int)wParam, (int)lParam );
		    	
		    	// Modifier state is updated before the capture check, so it stays right while
		    	// capture is off.
		    	if( (char)((int)wParam) == (char)System.Windows.Forms.Keys.ControlKey ) ctrl = !up;
		    	if( (char)((int)wParam) == (char)System.Windows.Forms.Keys.ShiftKey ) shift = !up;
		    	
				if( !capture ) {
		        	return IntPtr.Zero;
				} else {
			    	if( !up ) {
				    	// Only key-downs are reported. For example, the A key (code 'A') with
				    	// Shift up gives keyCode 'A' and character 'a'.
				    	KeyPressedEventArgs e = new KeyPressedEventArgs( (char)((int)wParam), character, ctrl, alt, shift );
						OnKeyPressed( e );
			    	}
		        	return IntPtr.Zero;
				}
			}
		}
		
	    private char GetAsciiCharacter(int keyCode, int flags)   
	    {  
	      // The key code of a letter or digit is its upper-case character.
	      char c = (char)keyCode;
	      return char.IsLetterOrDigit(c) ? (shift ? c : char.ToLower(c)) : '\0';
	    }

		public void SetCapture( bool on ) {
			lock(this) {
				// While overridden, capture stays off whatever is requested.
				if( captureOverridden ) return;
				capture = on;
			}
		}
		
		public void SetOverride( bool on ) {
			lock(this) {
				captureOverridden = on;
				// Clearing the override turns capture on, not back to its earlier value.
				if( captureOverridden ) capture = false;
				else capture = true;
			}
		} 
    }
}
