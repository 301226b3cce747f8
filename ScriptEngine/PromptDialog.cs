/*
 * A small form with a prompt label, a text box that can be masked, and OK and Cancel buttons whose
 * DialogResult values go back to the caller; Result follows the box text through TextChanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScriptEngine
{
	public class PromptDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label;
		private System.Windows.Forms.TextBox textBox;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private string result;
		/// <summary>
		/// Updated on every keystroke and initially the old value, so it holds the typed text even
		/// when the dialog is cancelled.
		/// </summary>
		public string Result {get {return result;}}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PromptDialog(string oldValue, string prompt, char passwordChar)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			label.Text=prompt;
			// A space means no masking; any other character, such as '*', hides the typed text.
			if (passwordChar!=' ')
				textBox.PasswordChar=passwordChar;
			textBox.Text=oldValue;
			// Set directly because TextChanged fires only on an actual change, so an empty
			// oldValue would otherwise leave result null.
			result=oldValue;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PromptDialog));
			this.label = new System.Windows.Forms.Label();
			this.textBox = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(16, 16);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(288, 16);
			this.label.TabIndex = 0;
			this.label.Text = "Prompt Text";
			// 
			// textBox
			// 
			this.textBox.Location = new System.Drawing.Point(16, 40);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(288, 20);
			this.textBox.TabIndex = 1;
			this.textBox.Text = "";
			this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(136, 72);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 24);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(224, 72);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 24);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// PromptDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 110);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.label);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PromptDialog";
			this.Text = "Script Prompt";
			this.ResumeLayout(false);

		}
		#endregion

		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			result = textBox.Text;
		}
	}
}
