/*
 * A user control that wraps a multiline text box and catches its keystrokes through a NativeWindow
 * subclass before the text box sees them. Each key-down goes to TrackKey, which records Shift and
 * Ctrl, folds the modifiers into the key code and passes it to OverrideControl; a true result
 * swallows the key and its WM_CHAR. Handled keys do one of four things: submit the line through
 * the Input event, walk a history of submitted lines, complete the word before the caret via an
 * ITabComplete, or forward registered soft keys and paging keys as special Input events. Text from
 * outside enters through Insert, which sends carriage returns through the same key path.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using TabCompleteNS;

namespace WintinInput
{
	public class InputControl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Bit 31 of a keystroke message's lParam, which is set when the key is being released.
        /// </summary>
        const int KF_UP = unchecked((int)0x80000000);
        /// <summary>
        /// Bit 29 of the lParam, the context code, which is set while Alt is held.
        /// </summary>
        const int KF_ALTDOWN = unchecked((int)0x20000000);

		public delegate void InputControlEventHandler (object sender, InputControlEventArgs args);
		/// <summary>
		/// For a submitted line, special is false and text holds the line; for a key event, special
		/// is true, control holds the translated key code and text holds its soft-key name.
		/// </summary>
		public class InputControlEventArgs: System.EventArgs
		{
			public readonly string text;
			public readonly bool special;
			public readonly int control;

			public InputControlEventArgs(string text)
			{
				this.text=text;
				special=false;
			}
			public InputControlEventArgs (int control, string desc)
			{
				special=true;
				text=desc;
				this.control=control;
			}
		}
		public event InputControlEventHandler Input;
		protected virtual void OnInput(InputControlEventArgs e)
		{
			if(Input!=null)
				Input(this,e);
		}

		public delegate void FocusEventHandler (object sender, bool hasFocus);
		public event FocusEventHandler FocusEvent;
		protected virtual void OnFocusEvent(bool hasFocus)
		{
			if(FocusEvent!=null)
				FocusEvent(this, hasFocus);
		}

		private System.Windows.Forms.TextBox textBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Submitted lines, oldest first; backindex counts back from the end, so 0 means the live
		/// line and 1 the newest entry.
		/// </summary>
		private ArrayList history;
		private TextBoxWindow textBoxWindow;

		private int backindex=0;
		/// <summary>
		/// Set by ControlKey when it handled a key, and cleared by the next Insert call, which then
		/// drops its text once.
		/// </summary>
		private bool suppressWMChar=false;
		private TabCompleteNS.ITabComplete tabComplete;

		/// <summary>
		/// Held state of Shift and Ctrl, updated from key-down and key-up messages in TrackKey; Alt
		/// is read from each message's flags instead.
		/// </summary>
		private bool shift=false;
		private bool ctrl=false;
		private bool leaveTextSelected=false;

		/// <summary>
		/// softkeys maps each named key code, including the modifier offsets, to its name;
		/// registeredSoftkeys maps the names a host asked for back to those codes.
		/// </summary>
		private SortedList softkeys;
		private SortedList registeredSoftkeys;

		public InputControl()
		{
			InitializeComponent();
			textBox.Multiline=true;
			textBox.AcceptsTab=true;
			leaveTextSelected=false;

			history=new ArrayList();
			registeredSoftkeys=new SortedList();

            textBoxWindow = new TextBoxWindow(this);
            // From here on, every message to the text box passes through TextBoxWindow.WndProc
            // first.
            textBoxWindow.AssignHandle(this.textBox.Handle);
            // Mono keeps the subclass registered for the destroyed window, and a key message
            // still queued for it (the key-up of the Return that closed the program) then fails.
            textBox.HandleDestroyed += (s, e) => textBoxWindow.ReleaseHandle();
            // Mono's text box inserts Return and Tab from its key-press event, before the window
            // procedure below can drop their WM_CHAR.
            textBox.KeyPress += (s, e) => e.Handled = e.KeyChar == '\r' || e.KeyChar == '\t';
            // Its key-down inserts Tab too, before the window procedure below sees the key.
            textBox.KeyDown += (s, e) => e.Handled = e.KeyCode == Keys.Tab;

            SetupSoftkeys();
        }

		private class TextBoxWindow : System.Windows.Forms.NativeWindow
		{
            InputControl inputControl;
            bool suppressChar;

            public TextBoxWindow(InputControl inputControl)
			{
				this.inputControl = inputControl;
                suppressChar = false;
			}

            /// <summary>
            /// Key-up messages never reach the text box; both key-up kinds only update modifier
            /// state and clear suppressChar.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                const int WM_KEYDOWN = 0x100;
                const int WM_KEYUP = 0x0101;
                const int WM_SYSKEYDOWN = 0x0104;
                const int VK_RETURN = 0x0D;
                const int WM_CHAR = 0x0102;
                const int VK_TAB = 0x09;
                const int WM_SYSKEYUP = 0x0105;

                switch (m.Msg)
                {
                    case WM_SYSKEYDOWN:
                        // suppressChar stays set until the matching key-up, so the WM_CHAR
                        // produced by a key this control handled never reaches the text box.
                        suppressChar = inputControl.TrackKey((int)m.WParam, (int)m.LParam);

                        if (!suppressChar)
                            base.WndProc(ref m);
                        break;

                    case WM_KEYDOWN:
                        suppressChar = inputControl.TrackKey((int)m.WParam, (int)m.LParam);

                        if (!suppressChar)
                            base.WndProc(ref m);
                        break;

                    case WM_KEYUP:
                    case WM_SYSKEYUP:
                        // A key-up's lParam has bit 31 set; reading it as Int64 and truncating to
                        // int keeps that bit as the sign, so the KF_UP test in TrackKey still sees
                        // it.
                        inputControl.TrackKey((int)m.WParam, (int)m.LParam.ToInt64());
                        suppressChar = false;
                        break;

                    case WM_CHAR:
                        // Return and Tab characters are always dropped, because Enter and Tab act
                        // through OverrideControl instead of inserting text.
                        if ((int)m.WParam != VK_RETURN && (int)m.WParam != VK_TAB && !suppressChar)
                            base.WndProc(ref m);
                        break;

                    default:
                        base.WndProc(ref m);
                        break;
                }
            }
		}

		/// <summary>
		/// Returns true when the key was handled here. Shift and Ctrl key-downs only update state
		/// and then return false, since no soft key or switch case carries their codes.
		/// </summary>
		public bool TrackKey(int keycode, int flags)
		{
            bool up = (flags & KF_UP) != 0;
            bool alt = (flags & KF_ALTDOWN) != 0;

            if (keycode == (int)Keys.ControlKey)
                ctrl = !up;

            if (keycode == (int)Keys.ShiftKey)
                shift = !up;

            if (!up)
            {
                // Example: Ctrl+A down gives 0x41 + 0x200 = 0x241, the code stored under VK_A_C.
                keycode = TranslateShiftCodes(keycode, shift, ctrl, alt);
                return OverrideControl(keycode);
            }

            return false;
		}

		public System.Collections.SortedList SoftKeys
		{
			get
			{
				return softkeys;
			}
		}
		/// <summary>
		/// Takes a soft-key name, not a code. Returns true if the name is registered afterwards,
		/// including when it already was, and false if the name is not in softkeys.
		/// </summary>
		public bool RegisterSoftKey(string key)
		{
			if (registeredSoftkeys[key]!=null)
				return true;
			int i=softkeys.IndexOfValue (key);
			if (i>=0)
			{
				registeredSoftkeys.Add(key, softkeys.GetKey(i));
				return true;
			}
			return false;
		}

		public void UnRegisterSoftKey(string key)
		{
			registeredSoftkeys.Remove(key);
		}

		/// <summary>
		/// Numpad and function keys (0x60 to 0x87) also get Shift, Ctrl and Alt variants at offsets
		/// 0x100, 0x200 and 0x400, the same offsets TranslateShiftCodes adds. SortedList.Add throws
		/// on a repeated code, so every name must map to a distinct code.
		/// </summary>
		private void Add (string text, int key)
		{
			softkeys.Add (key, text);
			if (key>=96 && key<=135)
			{
				softkeys.Add (key+256, text+"_S");
				softkeys.Add (key+512, text+"_C");
				softkeys.Add (key+1024, text+"_A");
			}
		}

		private void SetupSoftkeys()
		{
			softkeys=new SortedList();

			// Digits 0x30-0x39 and letters 0x41-0x5A get only Ctrl and Alt names; their plain and
			// shifted codes have no name and so can never be registered.
			for  (int i=0x30;i<0x5B;i++)
				if (i<0x3A || i>0x40)
				{
					softkeys.Add (i+512, "VK_"+((char)i)+"_C");
					softkeys.Add (i+1024, "VK_"+((char)i)+"_A");
				}

			Add("VK_TAB",	0x09);

			Add("VK_RETURN",	0x0D);
			Add("VK_ESCAPE",	0x1B);
			Add("VK_UP",	0x26);
			Add("VK_DOWN",	0x28);
			Add("VK_PRIOR",	0x21);
			Add("VK_NEXT",	0x22);
			Add("VK_HOME",	0x24);
			Add("VK_END",	0x23);
			Add("VK_LEFT",	0x25);
			Add("VK_RIGHT",	0x27);

			Add("VK_NUMPAD0",	0x60);
			Add("VK_NUMPAD1",	0x61);
			Add("VK_NUMPAD2",	0x62);
			Add("VK_NUMPAD3",	0x63);
			Add("VK_NUMPAD4",	0x64);
			Add("VK_NUMPAD5",	0x65);
			Add("VK_NUMPAD6",	0x66);
			Add("VK_NUMPAD7",	0x67);
			Add("VK_NUMPAD8",	0x68);
			Add("VK_NUMPAD9",	0x69);
			Add("VK_MULTIPLY",	0x6A);
			Add("VK_ADD",	0x6B);
			Add("VK_SEPARATOR",	0x6C);
			Add("VK_SUBTRACT",	0x6D);
			Add("VK_DECIMAL",	0x6E);
			Add("VK_DIVIDE",	0x6F);
			Add("VK_F1",	0x70);
			Add("VK_F2",	0x71);
			Add("VK_F3",	0x72);
			Add("VK_F4",	0x73);
			Add("VK_F5",	0x74);
			Add("VK_F6",	0x75);
			Add("VK_F7",	0x76);
			Add("VK_F8",	0x77);
			Add("VK_F9",	0x78);
			Add("VK_F10",	0x79);
			Add("VK_F11",	0x7A);
			Add("VK_F12",	0x7B);
			Add("VK_F13",	0x7C);
			Add("VK_F14",	0x7D);
			Add("VK_F15",	0x7E);
			Add("VK_F16",	0x7F);
			Add("VK_F17",	0x80);
			Add("VK_F18",	0x81);
			Add("VK_F19",	0x82);
			Add("VK_F20",	0x83);
			Add("VK_F21",	0x84);
			Add("VK_F22",	0x85);
			Add("VK_F23",	0x86);
			Add("VK_F24",	0x87);

			Add("VK_LSHIFT",	0xA0);
			Add("VK_RSHIFT",	0xA1);
			Add("VK_LCONTROL",	0xA2);
			Add("VK_RCONTROL",	0xA3);
			Add("VK_LMENU",	0xA4);
			Add("VK_RMENU",	0xA5);
		}

		public TabCompleteNS.ITabComplete TabComplete
		{
			get
			{
				return tabComplete;
			}
			set
			{
				tabComplete=value;
			}
		}

		public bool LeaveTextSelected
		{
			get
			{
				return leaveTextSelected;
			}
			set
			{
				leaveTextSelected=value;
			}
		}

		public string SelectedText
		{
			get
			{
				return textBox.SelectedText;
			}
		}

		public void OnEnterPressed()
		{
			// The event fires before the text is cleared, so handlers read the submitted line;
			// empty lines are raised too but are not stored.
			InputControlEventArgs e=new InputControlEventArgs(textBox.Text);
			OnInput(e);

			if (textBox.Text.Length>0)
				if (history.Count==0 || textBox.Text!=(string)history[history.Count-1])
					history.Add(textBox.Text);
			// With LeaveTextSelected, the text stays selected and backindex is not reset, so the
			// next Up continues from the current history position.
			if (!leaveTextSelected)
			{
				textBox.Text="";
				backindex=0;
			}
			else textBox.SelectAll();
		}

		public void OnControlPressed(int key)
		{
			// For a code with no name, the lookup gives null, so text is null.
			InputControlEventArgs e=new InputControlEventArgs(key, (string)softkeys[key]);

			OnInput(e);
		}

		public void OnUparrowPressed()
		{
			// Example: with three entries, successive presses show history[2], history[1] and
			// history[0], then stop.
			if (history.Count>backindex)
			{
				backindex++;
				textBox.Text=(string)history[history.Count-backindex];
				// SelectionStart is clamped to the text length, so this puts the caret at the end.
				textBox.SelectionStart=textBox.Text.Length+1;
				textBox.SelectionLength=0;
			}
		}
		public void OnDownarrowPressed()
		{
			// Example: at backindex 2, a press shows history[2]; at backindex 1, it returns to 0
			// and clears the line rather than restoring what had been typed.
			if (backindex > 0)
				backindex--;

			if (backindex > 0 && history.Count >= backindex)
			{
				textBox.Text = (string)history[history.Count - backindex];
				textBox.SelectionStart = textBox.Text.Length + 1;
				textBox.SelectionLength = 0;
			}
			else
			if (backindex == 0)
				textBox.Text = "";
		}
		private void OnTabPressed()
		{
			if (textBox.Text.Length == 0
			|| textBox.SelectionStart <= 0)
				return;
			// Searches backwards from just before the caret over SelectionStart - 1 characters, so
			// index 0 is never examined and a leading space counts as no space.
			int space = textBox.Text.LastIndexOf(" ", textBox.SelectionStart - 1, textBox.SelectionStart - 1);


			if (space == textBox.SelectionStart)
				// -- all selected --
				return;


			// Example: for text "look at gu" with the caret at 10, the space is found at 7, so
			// search is "gu"; a completion "guard" inserts "ard" at the caret, replacing any
			// selection.
			string search;
			if (space < 1)
				search = textBox.Text.Substring(0, textBox.SelectionStart);
			else
				search = textBox.Text.Substring(space + 1, textBox.SelectionStart - (space + 1));

			// Only the part of the completion past search.Length is inserted, so the completion is
			// expected to begin with search; tabComplete is used without a null check.
			string completion = tabComplete.Complete(search);
			if (completion != null && completion != "")
				textBox.SelectedText = completion.Substring(search.Length);
		}
		public void OnHomePressed()
		{
			// Ctrl, as tracked from the key messages, is down now; Ctrl+Home and Ctrl+End go
			// to the host instead of moving the caret.
			if (ctrl)
				OnControlPressed((int)Keys.Home);
			else
			{
				textBox.SelectionStart=0;
				textBox.SelectionLength=0;
			}
		}
		public void OnEndPressed()
		{
			if (ctrl)
				OnControlPressed((int)Keys.End);
			else
			{
				textBox.SelectionStart=textBox.Text.Length+1;
				textBox.SelectionLength=0;
			}
		}

		/// <summary>
		/// Entry point for callers that know the modifiers. It acts only when neither Ctrl nor Alt
		/// is held, and records the result so the next Insert skips the character that key
		/// produced.
		/// </summary>
		public void ControlKey(int key, bool shift, bool ctrl, bool alt)
		{
			key=TranslateShiftCodes(key,shift,ctrl,alt);
            if (!ctrl && !alt)
                suppressWMChar = OverrideControl(key);
		}

		/// <summary>
		/// Only codes 0x30 to 0x87, digits through F24, get offsets; Enter, the arrows and other
		/// codes below 0x30 come back unchanged, so Ctrl+Home still arrives as Home.
		/// </summary>
		private int TranslateShiftCodes(int key, bool shift, bool ctrl, bool alt)
		{
			if (key>=0x30 && key<=0x87)
			{
				if (shift) key+=0x100;
				if (ctrl) key+=0x200;
				if (alt) key+=0x400;
			}
			return key;
		}

		/// <summary>
		/// Handles a (translated) key code: registered soft keys and
		/// navigation keys are acted upon here.
		/// </summary>
		/// <param name="key"></param>
		public bool OverrideControl(int key)
		{
			bool ret=true;

			// Registered soft keys take priority over the built-in actions, so registering VK_UP
			// makes Up raise an Input event instead of walking the history.
			if (registeredSoftkeys.ContainsValue(key))
			{
				OnControlPressed(key);
				return true;
			}

			switch(key)
			{
				case (int)Keys.Down:
					OnDownarrowPressed();
					break;
				case (int)Keys.Up:
					OnUparrowPressed();
					break;
				case (int)Keys.Enter:
					OnEnterPressed();
					break;
				case (int)Keys.Tab:
					OnTabPressed();
					break;
				case (int)Keys.Home:
					OnHomePressed();
					break;
				case (int)Keys.End:
					OnEndPressed();
					break;
				// Page Up and Page Down have no local action and are always forwarded to the host
				// as special Input events.
				case (int)Keys.PageUp:
				case (int)Keys.PageDown:
					OnControlPressed(key);
					break;
				default:
					// A false result leaves the key to the text box's normal handling.
					ret=false;
					break;
			}
			return ret;
		}

		public void Insert(string s)
		{
			if (suppressWMChar)
			{
				suppressWMChar=false;
				return;
			}
			// Each carriage return is replayed as a key-down and key-up of code 13, which
			// OverrideControl treats as Enter, so inserted text can submit lines; every other
			// character replaces the selection one at a time.
			for (int i=0;i<s.Length;i++)
			{
				if (s[i]=='\r')
				{
					TrackKey(s[i], 0);
					TrackKey(s[i], KF_UP);
				}
				else
					textBox.SelectedText = s[i].ToString();
			}
			textBox.SelectionLength=0;
		}

		public void Deselect()
		{
			textBox.SelectionLength=0;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.textBox.AcceptsTab = true;
			this.textBox.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.textBox.AutoSize = false;
			this.textBox.Font = new System.Drawing.Font("Courier New", 9, (System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular), (System.Drawing.GraphicsUnit)(System.Drawing.GraphicsUnit.Point), ((System.Byte)(0)));
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(344, 32);
			this.textBox.TabIndex = 0;
			this.textBox.Text = "";
			this.textBox.GotFocus += new System.EventHandler(this.textBox_GotFocus);
			this.textBox.LostFocus += new System.EventHandler(this.textBox_LostFocus);
			this.Controls.Add(this.textBox);
			this.Name = "InputControl";
			this.Size = new System.Drawing.Size(344, 32);
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Focus changes of the inner text box are reported through FocusEvent, as true on gain and
		/// false on loss.
		/// </summary>
		private void textBox_GotFocus(object sender, System.EventArgs e)
		{
			this.OnFocusEvent (true);
		}

		private void textBox_LostFocus(object sender, System.EventArgs e)
		{
            this.OnFocusEvent(false);
        }
    }
}
