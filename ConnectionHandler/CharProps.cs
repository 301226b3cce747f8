/*
 * Edits one character's details in a dialog. The constructor copies the CharInfo fields into text
 * boxes, and the two browse buttons fill the file boxes through ConnectionHandler's choosers. OK
 * checks the name against the mud list, then writes every box back and closes with
 * DialogResult.OK. Cancel closes without touching charInfo, since the fields are written only in
 * the OK handler.
 */
using System;
using System.Windows.Forms;

namespace ConnectionHandler
{
	/// <summary>
	/// Dialog that edits a character of a mud; on OK the details are written back into charInfo.
	/// </summary>
	public class CharProps : Form
	{
		/// <summary>
		/// The character being edited, changed only when the dialog closes with OK.
		/// </summary>
		public CharInfo charInfo;
		/// <summary>
		/// Used only to check the new name against the mud's other characters.
		/// </summary>
		private MudList mudList;

		private System.Windows.Forms.Label lMudName;
		private System.Windows.Forms.TextBox tbMudName;
		private System.Windows.Forms.Label lName;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label lPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Label lScriptFile;
		private System.Windows.Forms.TextBox tbScriptFile;
		private System.Windows.Forms.Button bScriptFile;
		private System.Windows.Forms.Label lWindowFile;
		private System.Windows.Forms.TextBox tbWindowFile;
		private System.Windows.Forms.Button bWindowFile;
		private System.Windows.Forms.Label lNotes;
		private System.Windows.Forms.TextBox tbNotes;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
		private System.ComponentModel.Container components = null;

		public CharProps(CharInfo info, MudList list)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			charInfo = info;
			mudList = list;

			// The mud is fixed: the caller lists the character under the mud it was opened from.
			tbMudName.Text = charInfo.mudName;
			tbName.Text = charInfo.name;
			tbPassword.Text = charInfo.password;
			tbScriptFile.Text = charInfo.scriptFile;
			tbWindowFile.Text = charInfo.windowFile;
			tbNotes.Text = charInfo.notes;
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// The mud box is read-only and skipped by Tab, and bCancel carries DialogResult.Cancel, so
		/// it and Escape close the dialog without writing back.
		/// </summary>
		private void InitializeComponent()
		{
			lMudName = new System.Windows.Forms.Label();
			tbMudName = new System.Windows.Forms.TextBox();
			lName = new System.Windows.Forms.Label();
			tbName = new System.Windows.Forms.TextBox();
			lPassword = new System.Windows.Forms.Label();
			tbPassword = new System.Windows.Forms.TextBox();
			lScriptFile = new System.Windows.Forms.Label();
			tbScriptFile = new System.Windows.Forms.TextBox();
			bScriptFile = new System.Windows.Forms.Button();
			lWindowFile = new System.Windows.Forms.Label();
			tbWindowFile = new System.Windows.Forms.TextBox();
			bWindowFile = new System.Windows.Forms.Button();
			lNotes = new System.Windows.Forms.Label();
			tbNotes = new System.Windows.Forms.TextBox();
			bOK = new System.Windows.Forms.Button();
			bCancel = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// lMudName
			// 
			lMudName.Location = new System.Drawing.Point(8, 12);
			lMudName.Name = "lMudName";
			lMudName.Size = new System.Drawing.Size(88, 16);
			lMudName.Text = "Mud";
			// 
			// tbMudName
			// 
			tbMudName.Location = new System.Drawing.Point(96, 8);
			tbMudName.Name = "tbMudName";
			tbMudName.ReadOnly = true;
			tbMudName.Size = new System.Drawing.Size(248, 20);
			tbMudName.TabStop = false;
			// 
			// lName
			// 
			lName.Location = new System.Drawing.Point(8, 40);
			lName.Name = "lName";
			lName.Size = new System.Drawing.Size(88, 16);
			lName.Text = "Name";
			// 
			// tbName
			// 
			tbName.Location = new System.Drawing.Point(96, 36);
			tbName.Name = "tbName";
			tbName.Size = new System.Drawing.Size(248, 20);
			tbName.TabIndex = 0;
			// 
			// lPassword
			// 
			lPassword.Location = new System.Drawing.Point(8, 68);
			lPassword.Name = "lPassword";
			lPassword.Size = new System.Drawing.Size(88, 16);
			lPassword.Text = "Password";
			// 
			// tbPassword
			// 
			tbPassword.Location = new System.Drawing.Point(96, 64);
			tbPassword.Name = "tbPassword";
			tbPassword.PasswordChar = '*';
			tbPassword.Size = new System.Drawing.Size(248, 20);
			tbPassword.TabIndex = 1;
			// 
			// lScriptFile
			// 
			lScriptFile.Location = new System.Drawing.Point(8, 96);
			lScriptFile.Name = "lScriptFile";
			lScriptFile.Size = new System.Drawing.Size(88, 16);
			lScriptFile.Text = "Script file";
			// 
			// tbScriptFile
			// 
			tbScriptFile.Location = new System.Drawing.Point(96, 92);
			tbScriptFile.Name = "tbScriptFile";
			tbScriptFile.Size = new System.Drawing.Size(216, 20);
			tbScriptFile.TabIndex = 2;
			// 
			// bScriptFile
			// 
			bScriptFile.Location = new System.Drawing.Point(316, 91);
			bScriptFile.Name = "bScriptFile";
			bScriptFile.Size = new System.Drawing.Size(28, 22);
			bScriptFile.TabIndex = 3;
			bScriptFile.Text = "...";
			bScriptFile.Click += new System.EventHandler(this.bScriptFile_Click);
			// 
			// lWindowFile
			// 
			lWindowFile.Location = new System.Drawing.Point(8, 124);
			lWindowFile.Name = "lWindowFile";
			lWindowFile.Size = new System.Drawing.Size(88, 16);
			lWindowFile.Text = "Window file";
			// 
			// tbWindowFile
			// 
			tbWindowFile.Location = new System.Drawing.Point(96, 120);
			tbWindowFile.Name = "tbWindowFile";
			tbWindowFile.Size = new System.Drawing.Size(216, 20);
			tbWindowFile.TabIndex = 4;
			// 
			// bWindowFile
			// 
			bWindowFile.Location = new System.Drawing.Point(316, 119);
			bWindowFile.Name = "bWindowFile";
			bWindowFile.Size = new System.Drawing.Size(28, 22);
			bWindowFile.TabIndex = 5;
			bWindowFile.Text = "...";
			bWindowFile.Click += new System.EventHandler(this.bWindowFile_Click);
			// 
			// lNotes
			// 
			lNotes.Location = new System.Drawing.Point(8, 152);
			lNotes.Name = "lNotes";
			lNotes.Size = new System.Drawing.Size(88, 16);
			lNotes.Text = "Notes";
			// 
			// tbNotes
			// 
			tbNotes.AcceptsReturn = true;
			tbNotes.Location = new System.Drawing.Point(96, 148);
			tbNotes.Multiline = true;
			tbNotes.Name = "tbNotes";
			tbNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			tbNotes.Size = new System.Drawing.Size(248, 96);
			tbNotes.TabIndex = 6;
			// 
			// bOK
			// 
			bOK.Location = new System.Drawing.Point(184, 256);
			bOK.Name = "bOK";
			bOK.Size = new System.Drawing.Size(76, 24);
			bOK.TabIndex = 7;
			bOK.Text = "OK";
			bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bCancel
			// 
			bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			bCancel.Location = new System.Drawing.Point(268, 256);
			bCancel.Name = "bCancel";
			bCancel.Size = new System.Drawing.Size(76, 24);
			bCancel.TabIndex = 8;
			bCancel.Text = "Cancel";
			// 
			// CharProps
			// 
			AcceptButton = bOK;
			CancelButton = bCancel;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(352, 288);
			Controls.Add(lMudName);
			Controls.Add(tbMudName);
			Controls.Add(lName);
			Controls.Add(tbName);
			Controls.Add(lPassword);
			Controls.Add(tbPassword);
			Controls.Add(lScriptFile);
			Controls.Add(tbScriptFile);
			Controls.Add(bScriptFile);
			Controls.Add(lWindowFile);
			Controls.Add(tbWindowFile);
			Controls.Add(bWindowFile);
			Controls.Add(lNotes);
			Controls.Add(tbNotes);
			Controls.Add(bOK);
			Controls.Add(bCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "CharProps";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Character Properties";
			ResumeLayout(false);

		}

		private void bScriptFile_Click(object sender, System.EventArgs e)
		{
			// The chooser is given the current path, and what it returns replaces it.
			tbScriptFile.Text = ConnectionHandler.ChooseScriptFile(tbScriptFile.Text);
		}

		private void bWindowFile_Click(object sender, System.EventArgs e)
		{
			tbWindowFile.Text = ConnectionHandler.ChooseWindowFile(tbWindowFile.Text);
		}

		private void bOK_Click(object sender, System.EventArgs e)
		{
			// A mud's characters are found by name, so the name must be given and not be another's.
			if (tbName.Text == "")
			{
				MessageBox.Show("Please enter a name for this character.");
				return;
			}
			// Finding this same character is allowed, so keeping the name unchanged passes.
			CharInfo other = mudList.FindChar(charInfo.mudName, tbName.Text);
			if (other != null && other != charInfo)
			{
				MessageBox.Show("The mud '" + charInfo.mudName + "' already has a character named '" + tbName.Text + "'.");
				return;
			}

			charInfo.name = tbName.Text;
			charInfo.password = tbPassword.Text;
			charInfo.scriptFile = tbScriptFile.Text;
			charInfo.windowFile = tbWindowFile.Text;
			charInfo.notes = tbNotes.Text;

			// Setting DialogResult closes the dialog; bOK has no DialogResult of its own, so an
			// invalid name keeps the dialog open.
			DialogResult = DialogResult.OK;
		}
	}
}
