/*
 * Edits one mud's settings in a modal, fixed-size dialog. The constructor copies each MudInfo
 * field into its control, and only a successful OK copies every control back into that same
 * MudInfo. OK first checks that the name is non-empty and is not used by another mud in the
 * MudList. Cancel closes the form through its CancelButton and writes nothing. The two '...'
 * buttons pass the current path text to ConnectionHandler's chooser methods and show whatever
 * string they return.
 */
using System;
using System.Windows.Forms;

namespace ConnectionHandler
{
	/// <summary>
	/// Dialog that edits a mud's connection details; on OK they are written back into mudInfo.
	/// </summary>
	public class MudProps : Form
	{
		/// <summary>
		/// The mud being edited, changed only when the dialog closes with OK.
		/// </summary>
		public MudInfo mudInfo;
		/// <summary>
		/// Consulted only by bOK_Click to look for a name clash; the dialog never changes the list.
		/// </summary>
		private MudList mudList;

		private System.Windows.Forms.Label lName;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label lAddress;
		private System.Windows.Forms.TextBox tbAddress;
		private System.Windows.Forms.Label lPort;
		private System.Windows.Forms.NumericUpDown nudPort;
		private System.Windows.Forms.CheckBox cbReconnect;
		private System.Windows.Forms.CheckBox cbAutoLogon;
		private System.Windows.Forms.Label lNamePrompt;
		private System.Windows.Forms.TextBox tbNamePrompt;
		private System.Windows.Forms.Label lPasswordPrompt;
		private System.Windows.Forms.TextBox tbPasswordPrompt;
		private System.Windows.Forms.Label lScriptFile;
		private System.Windows.Forms.TextBox tbScriptFile;
		private System.Windows.Forms.Button bScriptFile;
		private System.Windows.Forms.Label lWindowFile;
		private System.Windows.Forms.TextBox tbWindowFile;
		private System.Windows.Forms.Button bWindowFile;
		private System.Windows.Forms.Label lInfoUrl;
		private System.Windows.Forms.TextBox tbInfoUrl;
		private System.Windows.Forms.Label lRating;
		private System.Windows.Forms.TextBox tbRating;
		private System.Windows.Forms.Button bOK;
		private System.Windows.Forms.Button bCancel;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first, because the lines that follow write into the
		/// controls it creates.
		/// </summary>
		public MudProps(MudInfo info, MudList list)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			mudInfo = info;
			mudList = list;

			tbName.Text = mudInfo.name;
			tbAddress.Text = mudInfo.address;
			// The control keeps its default Minimum of 0 and has a Maximum of IPEndPoint.MaxPort
			// (65535), so a stored port outside that range makes this assignment throw
			// ArgumentOutOfRangeException.
			nudPort.Value = mudInfo.port;
			cbReconnect.Checked = mudInfo.reconnect;
			cbAutoLogon.Checked = mudInfo.autoLogon;
			tbNamePrompt.Text = mudInfo.namePrompt;
			tbPasswordPrompt.Text = mudInfo.passwordPrompt;
			tbScriptFile.Text = mudInfo.scriptFile;
			tbWindowFile.Text = mudInfo.windowFile;
			tbInfoUrl.Text = mudInfo.infoUrl;
			tbRating.Text = mudInfo.rating;
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// bCancel carries DialogResult.Cancel, so it closes the form on its own. bOK has no
		/// DialogResult, so the form stays open until bOK_Click sets one.
		/// </summary>
		private void InitializeComponent()
		{
			lName = new System.Windows.Forms.Label();
			tbName = new System.Windows.Forms.TextBox();
			lAddress = new System.Windows.Forms.Label();
			tbAddress = new System.Windows.Forms.TextBox();
			lPort = new System.Windows.Forms.Label();
			nudPort = new System.Windows.Forms.NumericUpDown();
			cbReconnect = new System.Windows.Forms.CheckBox();
			cbAutoLogon = new System.Windows.Forms.CheckBox();
			lNamePrompt = new System.Windows.Forms.Label();
			tbNamePrompt = new System.Windows.Forms.TextBox();
			lPasswordPrompt = new System.Windows.Forms.Label();
			tbPasswordPrompt = new System.Windows.Forms.TextBox();
			lScriptFile = new System.Windows.Forms.Label();
			tbScriptFile = new System.Windows.Forms.TextBox();
			bScriptFile = new System.Windows.Forms.Button();
			lWindowFile = new System.Windows.Forms.Label();
			tbWindowFile = new System.Windows.Forms.TextBox();
			bWindowFile = new System.Windows.Forms.Button();
			lInfoUrl = new System.Windows.Forms.Label();
			tbInfoUrl = new System.Windows.Forms.TextBox();
			lRating = new System.Windows.Forms.Label();
			tbRating = new System.Windows.Forms.TextBox();
			bOK = new System.Windows.Forms.Button();
			bCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(nudPort)).BeginInit();
			SuspendLayout();
			// 
			// lName
			// 
			lName.Location = new System.Drawing.Point(8, 12);
			lName.Name = "lName";
			lName.Size = new System.Drawing.Size(104, 16);
			lName.Text = "Name";
			// 
			// tbName
			// 
			tbName.Location = new System.Drawing.Point(112, 8);
			tbName.Name = "tbName";
			tbName.Size = new System.Drawing.Size(232, 20);
			tbName.TabIndex = 0;
			// 
			// lAddress
			// 
			lAddress.Location = new System.Drawing.Point(8, 40);
			lAddress.Name = "lAddress";
			lAddress.Size = new System.Drawing.Size(104, 16);
			lAddress.Text = "Address";
			// 
			// tbAddress
			// 
			tbAddress.Location = new System.Drawing.Point(112, 36);
			tbAddress.Name = "tbAddress";
			tbAddress.Size = new System.Drawing.Size(232, 20);
			tbAddress.TabIndex = 1;
			// 
			// lPort
			// 
			lPort.Location = new System.Drawing.Point(8, 68);
			lPort.Name = "lPort";
			lPort.Size = new System.Drawing.Size(104, 16);
			lPort.Text = "Port";
			// 
			// nudPort
			// 
			nudPort.Location = new System.Drawing.Point(112, 64);
			nudPort.Maximum = System.Net.IPEndPoint.MaxPort;
			nudPort.Name = "nudPort";
			nudPort.Size = new System.Drawing.Size(80, 20);
			nudPort.TabIndex = 2;
			// 
			// cbReconnect
			// 
			cbReconnect.Location = new System.Drawing.Point(112, 88);
			cbReconnect.Name = "cbReconnect";
			cbReconnect.Size = new System.Drawing.Size(232, 24);
			cbReconnect.TabIndex = 3;
			cbReconnect.Text = "Reconnect automatically";
			// 
			// cbAutoLogon
			// 
			cbAutoLogon.Location = new System.Drawing.Point(112, 112);
			cbAutoLogon.Name = "cbAutoLogon";
			cbAutoLogon.Size = new System.Drawing.Size(232, 24);
			cbAutoLogon.TabIndex = 4;
			cbAutoLogon.Text = "Log on automatically";
			// 
			// lNamePrompt
			// 
			lNamePrompt.Location = new System.Drawing.Point(8, 144);
			lNamePrompt.Name = "lNamePrompt";
			lNamePrompt.Size = new System.Drawing.Size(104, 16);
			lNamePrompt.Text = "Name prompt";
			// 
			// tbNamePrompt
			// 
			tbNamePrompt.Location = new System.Drawing.Point(112, 140);
			tbNamePrompt.Name = "tbNamePrompt";
			tbNamePrompt.Size = new System.Drawing.Size(232, 20);
			tbNamePrompt.TabIndex = 5;
			// 
			// lPasswordPrompt
			// 
			lPasswordPrompt.Location = new System.Drawing.Point(8, 172);
			lPasswordPrompt.Name = "lPasswordPrompt";
			lPasswordPrompt.Size = new System.Drawing.Size(104, 16);
			lPasswordPrompt.Text = "Password prompt";
			// 
			// tbPasswordPrompt
			// 
			tbPasswordPrompt.Location = new System.Drawing.Point(112, 168);
			tbPasswordPrompt.Name = "tbPasswordPrompt";
			tbPasswordPrompt.Size = new System.Drawing.Size(232, 20);
			tbPasswordPrompt.TabIndex = 6;
			// 
			// lScriptFile
			// 
			lScriptFile.Location = new System.Drawing.Point(8, 200);
			lScriptFile.Name = "lScriptFile";
			lScriptFile.Size = new System.Drawing.Size(104, 16);
			lScriptFile.Text = "Script file";
			// 
			// tbScriptFile
			// 
			tbScriptFile.Location = new System.Drawing.Point(112, 196);
			tbScriptFile.Name = "tbScriptFile";
			tbScriptFile.Size = new System.Drawing.Size(200, 20);
			tbScriptFile.TabIndex = 7;
			// 
			// bScriptFile
			// 
			bScriptFile.Location = new System.Drawing.Point(316, 195);
			bScriptFile.Name = "bScriptFile";
			bScriptFile.Size = new System.Drawing.Size(28, 22);
			bScriptFile.TabIndex = 8;
			bScriptFile.Text = "...";
			bScriptFile.Click += new System.EventHandler(this.bScriptFile_Click);
			// 
			// lWindowFile
			// 
			lWindowFile.Location = new System.Drawing.Point(8, 228);
			lWindowFile.Name = "lWindowFile";
			lWindowFile.Size = new System.Drawing.Size(104, 16);
			lWindowFile.Text = "Window file";
			// 
			// tbWindowFile
			// 
			tbWindowFile.Location = new System.Drawing.Point(112, 224);
			tbWindowFile.Name = "tbWindowFile";
			tbWindowFile.Size = new System.Drawing.Size(200, 20);
			tbWindowFile.TabIndex = 9;
			// 
			// bWindowFile
			// 
			bWindowFile.Location = new System.Drawing.Point(316, 223);
			bWindowFile.Name = "bWindowFile";
			bWindowFile.Size = new System.Drawing.Size(28, 22);
			bWindowFile.TabIndex = 10;
			bWindowFile.Text = "...";
			bWindowFile.Click += new System.EventHandler(this.bWindowFile_Click);
			// 
			// lInfoUrl
			// 
			lInfoUrl.Location = new System.Drawing.Point(8, 256);
			lInfoUrl.Name = "lInfoUrl";
			lInfoUrl.Size = new System.Drawing.Size(104, 16);
			lInfoUrl.Text = "Info URL";
			// 
			// tbInfoUrl
			// 
			tbInfoUrl.Location = new System.Drawing.Point(112, 252);
			tbInfoUrl.Name = "tbInfoUrl";
			tbInfoUrl.Size = new System.Drawing.Size(232, 20);
			tbInfoUrl.TabIndex = 11;
			// 
			// lRating
			// 
			lRating.Location = new System.Drawing.Point(8, 284);
			lRating.Name = "lRating";
			lRating.Size = new System.Drawing.Size(104, 16);
			lRating.Text = "Rating";
			// 
			// tbRating
			// 
			tbRating.Location = new System.Drawing.Point(112, 280);
			tbRating.Name = "tbRating";
			tbRating.Size = new System.Drawing.Size(232, 20);
			tbRating.TabIndex = 12;
			// 
			// bOK
			// 
			bOK.Location = new System.Drawing.Point(184, 312);
			bOK.Name = "bOK";
			bOK.Size = new System.Drawing.Size(76, 24);
			bOK.TabIndex = 13;
			bOK.Text = "OK";
			bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bCancel
			// 
			bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			bCancel.Location = new System.Drawing.Point(268, 312);
			bCancel.Name = "bCancel";
			bCancel.Size = new System.Drawing.Size(76, 24);
			bCancel.TabIndex = 14;
			bCancel.Text = "Cancel";
			// 
			// MudProps
			// 
			AcceptButton = bOK;
			CancelButton = bCancel;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(352, 344);
			Controls.Add(lName);
			Controls.Add(tbName);
			Controls.Add(lAddress);
			Controls.Add(tbAddress);
			Controls.Add(lPort);
			Controls.Add(nudPort);
			Controls.Add(cbReconnect);
			Controls.Add(cbAutoLogon);
			Controls.Add(lNamePrompt);
			Controls.Add(tbNamePrompt);
			Controls.Add(lPasswordPrompt);
			Controls.Add(tbPasswordPrompt);
			Controls.Add(lScriptFile);
			Controls.Add(tbScriptFile);
			Controls.Add(bScriptFile);
			Controls.Add(lWindowFile);
			Controls.Add(tbWindowFile);
			Controls.Add(bWindowFile);
			Controls.Add(lInfoUrl);
			Controls.Add(tbInfoUrl);
			Controls.Add(lRating);
			Controls.Add(tbRating);
			Controls.Add(bOK);
			Controls.Add(bCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "MudProps";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Mud Properties";
			((System.ComponentModel.ISupportInitialize)(nudPort)).EndInit();
			ResumeLayout(false);

		}

		private void bScriptFile_Click(object sender, System.EventArgs e)
		{
			tbScriptFile.Text = ConnectionHandler.ChooseScriptFile(tbScriptFile.Text);
		}

		private void bWindowFile_Click(object sender, System.EventArgs e)
		{
			tbWindowFile.Text = ConnectionHandler.ChooseWindowFile(tbWindowFile.Text);
		}

		private void bOK_Click(object sender, System.EventArgs e)
		{
			// The name is the mud list's key, so it must be given and not belong to another mud.
			if (tbName.Text == "")
			{
				MessageBox.Show("Please enter a name for this mud.");
				return;
			}
			MudInfo other = mudList.FindMud(tbName.Text);
			// Finding the mud that is being edited is allowed, so saving under an unchanged name
			// passes.
			if (other != null && other != mudInfo)
			{
				MessageBox.Show("There is already a mud named '" + tbName.Text + "'.");
				return;
			}

			// Reached only after both checks pass, so a rejected name leaves mudInfo untouched and
			// the dialog open.
			mudInfo.name = tbName.Text;
			mudInfo.address = tbAddress.Text;
			mudInfo.port = (int) nudPort.Value;
			mudInfo.reconnect = cbReconnect.Checked;
			mudInfo.autoLogon = cbAutoLogon.Checked;
			mudInfo.namePrompt = tbNamePrompt.Text;
			mudInfo.passwordPrompt = tbPasswordPrompt.Text;
			mudInfo.scriptFile = tbScriptFile.Text;
			mudInfo.windowFile = tbWindowFile.Text;
			mudInfo.infoUrl = tbInfoUrl.Text;
			mudInfo.rating = tbRating.Text;

			// Assigning DialogResult on a modal form closes it and makes ShowDialog return OK.
			DialogResult = DialogResult.OK;
		}
	}
}
