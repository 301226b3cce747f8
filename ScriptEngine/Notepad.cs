/*
 * A rich text box that turns off the keyboard hook's capture while it has focus and turns it back
 * on when focus leaves, so typing goes into the pad itself; read-only pads never touch the hook.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// A text pad; while an editable one has the focus, keys are not redirected to the input line.
	/// </summary>
	public class Notepad : System.Windows.Forms.RichTextBox
	{
		private System.ComponentModel.IContainer components = null;

		public Notepad()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			components = new System.ComponentModel.Container();

			this.Enter += new System.EventHandler(this.Notepad_Enter);
			this.Leave += new System.EventHandler(this.Notepad_Leave);
		}
		#endregion

		/// <summary>
		/// ReadOnly is checked on each event, so the Enter and Leave calls only pair up while it
		/// keeps the same value.
		/// </summary>
		private void Notepad_Enter(object sender, System.EventArgs e)
		{
			if(ReadOnly==false) {
				KeyboardHook keyboardHook=(KeyboardHook)ServiceManager.Services.GetService(typeof(KeyboardHook));
				keyboardHook.SetCapture(false);
			}
		
		}

		private void Notepad_Leave(object sender, System.EventArgs e)
		{
		
			if(ReadOnly==false) {
				KeyboardHook keyboardHook=(KeyboardHook)ServiceManager.Services.GetService(typeof(KeyboardHook));
				keyboardHook.SetCapture(true);
			}
		}
	}
}
