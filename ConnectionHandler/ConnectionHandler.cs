/*
 * Runs the Connect dialog: stored muds and their characters come from the shared MudList service,
 * are edited through MudProps and CharProps dialogs, and one is connected under a session name the
 * user can change. Picking a mud refills the character list, re-enables the buttons and proposes a
 * session name that no connected session already uses. Connecting may load a window configuration
 * file, creates or reuses a main window titled with the session name, then asks the ISession
 * service registered under that name to connect. Loading the form turns the keyboard hook override
 * on, and closing writes the mud list and turns the override off. A refresh button downloads a mud
 * list as XML and merges it into the stored one.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Xml;
using System.Net;
using System.Windows.Forms;
using ScriptEngine;
using ICSharpCode.Core.Services;

namespace ConnectionHandler
{
	/// <summary>
	/// The Connect dialog: the stored muds and their characters, and the session to connect.
	/// </summary>
	public class ConnectionHandler : Form
	{
		private System.Windows.Forms.ListBox listMuds;
		private System.Windows.Forms.Button bNewMud;
		private System.Windows.Forms.Button bModifyMud;
		private System.Windows.Forms.Button bConnectMud;
		private System.Windows.Forms.Button bDeleteMud;
		private System.Windows.Forms.Button bDeleteChar;
		private System.Windows.Forms.Button bConnectChar;
		private System.Windows.Forms.Button bModifyChar;
		private System.Windows.Forms.Button bNewChar;
		private System.Windows.Forms.ListBox listChars;
		private System.Windows.Forms.GroupBox groupMuds;
		private System.Windows.Forms.GroupBox groupChars;
		private System.Windows.Forms.Button bCancel;
		/// <summary>
		/// Shared service fetched in the constructor; every edit made in this dialog goes through
		/// it and reaches disk only when the form closes.
		/// </summary>
		private MudList mudList;
		private System.Windows.Forms.TextBox tbSession;
		private System.Windows.Forms.Label lSession;
		private System.Windows.Forms.CheckBox cbAddToWindows;
		private System.Windows.Forms.Button bRefresh;
		private System.Windows.Forms.LinkLabel linkInfo;
		private System.Windows.Forms.PictureBox pbMudLists;
		private System.Windows.Forms.Label lRank;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The mud list is read before the list box is filled, and the first mud is selected when
		/// any exist so the buttons start out enabled for it.
		/// </summary>
		public ConnectionHandler()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			mudList = (MudList) GetSessionService(typeof(MudList));

			listMuds.Items.AddRange(mudList.MudNames());
			if (listMuds.Items.Count > 0)
				listMuds.SelectedIndex = 0;

			EnableMudButtons();
			EnableCharButtons();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConnectionHandler));
			listMuds = new System.Windows.Forms.ListBox();
			bNewMud = new System.Windows.Forms.Button();
			bModifyMud = new System.Windows.Forms.Button();
			bConnectMud = new System.Windows.Forms.Button();
			bDeleteMud = new System.Windows.Forms.Button();
			bDeleteChar = new System.Windows.Forms.Button();
			bConnectChar = new System.Windows.Forms.Button();
			bModifyChar = new System.Windows.Forms.Button();
			bNewChar = new System.Windows.Forms.Button();
			listChars = new System.Windows.Forms.ListBox();
			groupMuds = new System.Windows.Forms.GroupBox();
			lRank = new System.Windows.Forms.Label();
			pbMudLists = new System.Windows.Forms.PictureBox();
			linkInfo = new System.Windows.Forms.LinkLabel();
			bRefresh = new System.Windows.Forms.Button();
			groupChars = new System.Windows.Forms.GroupBox();
			bCancel = new System.Windows.Forms.Button();
			tbSession = new System.Windows.Forms.TextBox();
			lSession = new System.Windows.Forms.Label();
			cbAddToWindows = new System.Windows.Forms.CheckBox();
			groupMuds.SuspendLayout();
			SuspendLayout();
			// 
			// listMuds
			// 
			this.listMuds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			listMuds.DisplayMember = "Address";
			listMuds.Location = new System.Drawing.Point(16, 88);
			listMuds.Name = "listMuds";
			listMuds.Size = new System.Drawing.Size(208, 121);
			listMuds.Sorted = true;
			listMuds.TabIndex = 0;
			listMuds.DoubleClick += new System.EventHandler(this.listMuds_DoubleClick);
			listMuds.SelectedIndexChanged += new System.EventHandler(this.listMuds_SelectedIndexChanged);
			// 
			// bNewMud
			// 
			this.bNewMud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			bNewMud.Location = new System.Drawing.Point(232, 88);
			bNewMud.Name = "bNewMud";
			bNewMud.Size = new System.Drawing.Size(72, 24);
			bNewMud.TabIndex = 2;
			bNewMud.Text = "New...";
			this.bNewMud.Click += new System.EventHandler(this.bNewMud_Click);
			// 
			// bModifyMud
			// 
			this.bModifyMud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			bModifyMud.Location = new System.Drawing.Point(232, 120);
			bModifyMud.Name = "bModifyMud";
			bModifyMud.Size = new System.Drawing.Size(72, 24);
			bModifyMud.TabIndex = 3;
			bModifyMud.Text = "Modify...";
			this.bModifyMud.Click += new System.EventHandler(this.bModifyMud_Click);
			// 
			// bConnectMud
			// 
			this.bConnectMud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			bConnectMud.Location = new System.Drawing.Point(232, 152);
			bConnectMud.Name = "bConnectMud";
			bConnectMud.Size = new System.Drawing.Size(72, 24);
			bConnectMud.TabIndex = 4;
			bConnectMud.Text = "Connect";
			this.bConnectMud.Click += new System.EventHandler(this.bConnectMud_Click);
			// 
			// bDeleteMud
			// 
			this.bDeleteMud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			bDeleteMud.Location = new System.Drawing.Point(232, 184);
			bDeleteMud.Name = "bDeleteMud";
			bDeleteMud.Size = new System.Drawing.Size(72, 24);
			bDeleteMud.TabIndex = 5;
			bDeleteMud.Text = "Delete";
			this.bDeleteMud.Click += new System.EventHandler(this.bDeleteMud_Click);
			// 
			// bDeleteChar
			// 
			this.bDeleteChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			bDeleteChar.Location = new System.Drawing.Point(232, 368);
			bDeleteChar.Name = "bDeleteChar";
			bDeleteChar.Size = new System.Drawing.Size(72, 24);
			bDeleteChar.TabIndex = 11;
			bDeleteChar.Text = "Delete";
			this.bDeleteChar.Click += new System.EventHandler(this.bDeleteChar_Click);
			// 
			// bConnectChar
			// 
			this.bConnectChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			bConnectChar.Location = new System.Drawing.Point(232, 336);
			bConnectChar.Name = "bConnectChar";
			bConnectChar.Size = new System.Drawing.Size(72, 24);
			bConnectChar.TabIndex = 10;
			bConnectChar.Text = "Connect";
			this.bConnectChar.Click += new System.EventHandler(this.bConnectChar_Click);
			// 
			// bModifyChar
			// 
			this.bModifyChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			bModifyChar.Location = new System.Drawing.Point(232, 304);
			bModifyChar.Name = "bModifyChar";
			bModifyChar.Size = new System.Drawing.Size(72, 24);
			bModifyChar.TabIndex = 9;
			bModifyChar.Text = "Modify...";
			this.bModifyChar.Click += new System.EventHandler(this.bModifyChar_Click);
			// 
			// bNewChar
			// 
			this.bNewChar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			bNewChar.Location = new System.Drawing.Point(232, 272);
			bNewChar.Name = "bNewChar";
			bNewChar.Size = new System.Drawing.Size(72, 24);
			bNewChar.TabIndex = 8;
			bNewChar.Text = "New...";
			this.bNewChar.Click += new System.EventHandler(this.bNewChar_Click);
			// 
			// listChars
			// 
			this.listChars.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			listChars.Location = new System.Drawing.Point(16, 272);
			listChars.Name = "listChars";
			listChars.Size = new System.Drawing.Size(208, 121);
			listChars.Sorted = true;
			listChars.TabIndex = 7;
			listChars.DoubleClick += new System.EventHandler(this.listChars_DoubleClick);
			listChars.SelectedIndexChanged += new System.EventHandler(this.listChars_SelectedIndexChanged);
			// 
			// groupMuds
			// 
			this.groupMuds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			groupMuds.Controls.Add(lRank);
			groupMuds.Controls.Add(pbMudLists);
			groupMuds.Controls.Add(linkInfo);
			groupMuds.Controls.Add(bRefresh);
			groupMuds.Location = new System.Drawing.Point(8, 72);
			groupMuds.Name = "groupMuds";
			groupMuds.Size = new System.Drawing.Size(304, 184);
			groupMuds.TabIndex = 12;
			groupMuds.TabStop = false;
			groupMuds.Text = "Muds";
			// 
			// lRank
			// 
			lRank.Location = new System.Drawing.Point(152, 165);
			lRank.Name = "lRank";
			lRank.Size = new System.Drawing.Size(64, 16);
			lRank.TabIndex = 20;
			lRank.Text = "Rank: 999";
			// 
			// pbMudLists
			// 
			this.pbMudLists.Image = ((System.Drawing.Image)(resources.GetObject("pbMudLists.Image")));
			this.pbMudLists.Location = new System.Drawing.Point(8, 144);
			this.pbMudLists.Name = "pbMudLists";
			this.pbMudLists.Size = new System.Drawing.Size(136, 32);
			this.pbMudLists.TabIndex = 2;
			this.pbMudLists.TabStop = false;
			this.pbMudLists.Click += new System.EventHandler(this.pbMudLists_Click);
			this.pbMudLists.MouseEnter += new System.EventHandler(this.pbMudLists_MouseEnter);
			this.pbMudLists.MouseLeave += new System.EventHandler(this.pbMudLists_MouseLeave);
			// 
			// linkInfo
			// 
			this.linkInfo.Location = new System.Drawing.Point(152, 144);
			this.linkInfo.Name = "linkInfo";
			this.linkInfo.Size = new System.Drawing.Size(32, 16);
			this.linkInfo.TabIndex = 0;
			this.linkInfo.TabStop = true;
			this.linkInfo.Text = "Info";
			this.linkInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkInfo_LinkClicked);
			// 
			// bRefresh
			// 
			this.bRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bRefresh.Location = new System.Drawing.Point(224, 144);
			this.bRefresh.Name = "bRefresh";
			this.bRefresh.Size = new System.Drawing.Size(72, 32);
			this.bRefresh.TabIndex = 19;
			this.bRefresh.Text = "Refresh Mud List";
			this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
			// 
			// groupChars
			// 
			this.groupChars.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			groupChars.Location = new System.Drawing.Point(8, 256);
			groupChars.Name = "groupChars";
			groupChars.Size = new System.Drawing.Size(304, 144);
			groupChars.TabIndex = 14;
			groupChars.TabStop = false;
			groupChars.Text = "Characters";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			bCancel.Location = new System.Drawing.Point(240, 408);
			bCancel.Name = "bCancel";
			bCancel.Size = new System.Drawing.Size(72, 24);
			bCancel.TabIndex = 15;
			bCancel.Text = "Close";
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// tbSession
			// 
			this.tbSession.Location = new System.Drawing.Point(8, 24);
			this.tbSession.Name = "tbSession";
			this.tbSession.Size = new System.Drawing.Size(288, 20);
			this.tbSession.TabIndex = 16;
			this.tbSession.Text = "";
			// 
			// lSession
			// 
			lSession.Location = new System.Drawing.Point(8, 8);
			lSession.Name = "lSession";
			lSession.Size = new System.Drawing.Size(160, 16);
			lSession.TabIndex = 17;
			lSession.Text = "Connection Name";
			// 
			// cbAddToWindows
			// 
			this.cbAddToWindows.Location = new System.Drawing.Point(8, 48);
			this.cbAddToWindows.Name = "cbAddToWindows";
			this.cbAddToWindows.Size = new System.Drawing.Size(288, 24);
			this.cbAddToWindows.TabIndex = 18;
			this.cbAddToWindows.Text = "Add to current windows";
			// 
			// ConnectionHandler
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(320, 437);
			Controls.Add(cbAddToWindows);
			Controls.Add(lSession);
			Controls.Add(tbSession);
			Controls.Add(bCancel);
			Controls.Add(bDeleteChar);
			Controls.Add(bConnectChar);
			Controls.Add(bModifyChar);
			Controls.Add(bNewChar);
			Controls.Add(listChars);
			Controls.Add(bDeleteMud);
			Controls.Add(bConnectMud);
			Controls.Add(bModifyMud);
			Controls.Add(bNewMud);
			Controls.Add(listMuds);
			Controls.Add(groupMuds);
			Controls.Add(groupChars);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(0, 8);
			Name = "ConnectionHandler";
			Text = "New Connection";
			Closing += new CancelEventHandler(this.ConnectionHandler_Closing);
			Load += new EventHandler(this.ConnectionHandler_Load);
			groupMuds.ResumeLayout(false);
			ResumeLayout(false);

		}

		/// <summary>
		/// With a mud selected, the info link is enabled only when its infoUrl is non-empty and the
		/// rank label shows its rating; with no selection the rank label keeps its last text.
		/// </summary>
		private void EnableMudButtons()
		{
			bool hasSelection = listMuds.SelectedIndex >= 0;

			bModifyMud.Enabled = hasSelection;
			bDeleteMud.Enabled = hasSelection;
			bConnectMud.Enabled = hasSelection;

			if (hasSelection)
			{
				MudInfo mudInfo = mudList.FindMud( listMuds.SelectedItem.ToString() );

				linkInfo.Enabled = (mudInfo.infoUrl != "");

				lRank.Text = "Rank: " + mudInfo.rating;
			}
			else
				linkInfo.Enabled = false;
		}

		/// <summary>
		/// The character list is cleared first so it stays empty when no mud is selected; the
		/// session name is then recomputed from the new selection.
		/// </summary>
		private void listMuds_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			listChars.Items.Clear();
			if (listMuds.SelectedIndex >= 0)
				listChars.Items.AddRange( mudList.MudChars( listMuds.SelectedItem.ToString() ) );

			EnableMudButtons();
			EnableCharButtons();

			tbSession.Text = FindSuitableSessionName();
		}

		/// <summary>
		/// MudProps fills a fresh MudInfo; only on OK is it added and the list rebuilt, and the new
		/// mud is reselected with FindString, which matches the first item starting with that text.
		/// </summary>
		private void bNewMud_Click(object sender, System.EventArgs e)
		{
			MudInfo mudInfo = new MudInfo();
			MudProps mudProps = new MudProps(mudInfo, mudList);

			mudProps.ShowDialog();

			if (mudProps.DialogResult == DialogResult.OK)
			{
				mudList.AddMud(mudProps.mudInfo);

				// Refill the muds.
				listMuds.Items.Clear();
				listMuds.Items.AddRange(mudList.MudNames());
				listMuds.SetSelected(listMuds.FindString(mudProps.mudInfo.name), true);
			}
			EnableMudButtons();
			EnableCharButtons();
		}

		/// <summary>
		/// MudProps edits the stored MudInfo in place, so the old name is captured before the
		/// dialog opens; on OK the entry is removed under that old name, added under the current
		/// one, and ChangeMudName is called only when the name differs.
		/// </summary>
		private void bModifyMud_Click(object sender, System.EventArgs e)
		{
			MudInfo mudInfo = mudList.FindMud( listMuds.SelectedItem.ToString() );
			string oldName = mudInfo.name;
			MudProps mudProps = new MudProps(mudInfo, mudList);

			mudProps.ShowDialog();

			if (mudProps.DialogResult == DialogResult.OK)
			{
				mudList.RemoveMud(oldName);
				mudList.AddMud(mudInfo);
				if (mudInfo.name != oldName)
					mudList.ChangeMudName(oldName, mudInfo.name);

				// Refill the muds.
				listMuds.Items.Clear();
				listMuds.Items.AddRange(mudList.MudNames());
				listMuds.SetSelected(listMuds.FindString(mudInfo.name), true);
			}
			EnableMudButtons();
			EnableCharButtons();
		}

		/// <summary>
		/// The dialog closes only when ConnectToMud returns true; it returns false only when the
		/// session name is empty.
		/// </summary>
		private void bConnectMud_Click(object sender, System.EventArgs e)
		{
			if (ConnectToMud(false))
				Close();
		}

		/// <summary>
		/// After the rebuild nothing is selected, so the character list is cleared explicitly and
		/// the buttons fall back to disabled.
		/// </summary>
		private void bDeleteMud_Click(object sender, System.EventArgs e)
		{
			mudList.RemoveMud( listMuds.SelectedItem.ToString() );

			// Refill the muds.
			listMuds.Items.Clear();
			listMuds.Items.AddRange(mudList.MudNames());

			listChars.Items.Clear();
			EnableMudButtons();
			EnableCharButtons();
		}

		/// <summary>
		/// A new character needs only a mud; modify, delete and connect need a selected character.
		/// </summary>
		private void EnableCharButtons()
		{
			bNewChar.Enabled     = listMuds.SelectedIndex >= 0;
			bModifyChar.Enabled  = listChars.SelectedIndex >= 0;
			bDeleteChar.Enabled  = listChars.SelectedIndex >= 0;
			bConnectChar.Enabled = listChars.SelectedIndex >= 0;
		}

		private void listChars_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			EnableCharButtons();

			tbSession.Text = FindSuitableSessionName();
		}

		/// <summary>
		/// The new CharInfo is tied to the selected mud before CharProps opens; on OK the character
		/// list is rebuilt and the new entry reselected.
		/// </summary>
		private void bNewChar_Click(object sender, System.EventArgs e)
		{
			CharInfo charInfo = new CharInfo();
			charInfo.mudName = listMuds.SelectedItem.ToString();
			CharProps charProps = new CharProps(charInfo, mudList);
			
			charProps.ShowDialog();

			if (charProps.DialogResult == DialogResult.OK)
			{
				mudList.AddChar(charProps.charInfo);

				// Refill the chars.
				listChars.Items.Clear();
				listChars.Items.AddRange( mudList.MudChars(listMuds.SelectedItem.ToString()) );
				listChars.SetSelected( listChars.FindString(charProps.charInfo.name), true );
			}

			EnableCharButtons();
		}

		/// <summary>
		/// CharProps edits the stored CharInfo in place; on OK the entry is removed and added again
		/// under its current mud and name, then the list is rebuilt and the edited character
		/// reselected.
		/// </summary>
		private void bModifyChar_Click(object sender, System.EventArgs e)
		{
			CharInfo charInfo = mudList.FindChar( listMuds.SelectedItem.ToString(), listChars.SelectedItem.ToString() );
			CharProps charProps = new CharProps(charInfo, mudList);

			charProps.ShowDialog();

			if (charProps.DialogResult == DialogResult.OK)
			{
				mudList.RemoveChar(charInfo.mudName, charInfo.name);
				mudList.AddChar(charInfo);

				// Refill the chars.
				listChars.Items.Clear();
				listChars.Items.AddRange( mudList.MudChars(listMuds.SelectedItem.ToString()) );
				listChars.SetSelected( listChars.FindString(charProps.charInfo.name), true );
			}
			EnableCharButtons();
		}

		private void bConnectChar_Click(object sender, System.EventArgs e)
		{
			if (ConnectToMud(true))
				Close();
		}

		private void bDeleteChar_Click(object sender, System.EventArgs e)
		{
			mudList.RemoveChar( listMuds.SelectedItem.ToString(), listChars.SelectedItem.ToString() );

			// Refill the chars.
			listChars.Items.Clear();
			listChars.Items.AddRange( mudList.MudChars(listMuds.SelectedItem.ToString()) );

			EnableCharButtons();
		}

		private void bCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// permitAuto is true when connecting with a character, which makes the character's window
		/// file and name part of the connection. Every path past the empty-name check returns true.
		/// </summary>
		private bool ConnectToMud(bool permitAuto)
		{
			string session = tbSession.Text;

			if (session == "")
			{
				MessageBox.Show("Please enter a name for this connection.");
				return false;
			}

			// Select the appropriate window configuration file.
			string windowFile = "";
			// Window files are loaded only when "Add to current windows" is unchecked. The
			// character's file wins and the mud's is the fallback: a character file of "" with a
			// mud file of "main.wnd" loads "main.wnd"; both empty loads nothing.
			if ( !cbAddToWindows.Checked )
			{
				MudInfo mudInfo = mudList.FindMud( listMuds.SelectedItem.ToString() );
				if (permitAuto)
				{
					CharInfo charInfo = mudList.FindChar( mudInfo.name, listChars.SelectedItem.ToString() );
					windowFile = charInfo.windowFile;
				}
				if (windowFile == "")
					windowFile = mudInfo.windowFile;

				if (windowFile != "")
				{
					WorkBench workbench = (WorkBench) GetSessionService(typeof(WorkBench));
					workbench.LoadWindowSettings(windowFile);
				}
			}
			// Check for existing window.
			IViewManager viewManager = (IViewManager) ServiceManager.Services.GetService(typeof(IViewManager), "");
			// A window with this title that is not a main window blocks the connection and only
			// shows the message.
			if (viewManager.IsWindow(session) && !viewManager.IsMainWindow(session))
				MessageBox.Show("An incompatible window with that title already exists. Please close the window or choose another title.");
			else
			{
				// An existing main window with this name is reused; otherwise one is created with
				// the session name as both arguments.
				if (!viewManager.IsMainWindow(session))
					viewManager.NewMainWindow(session, session);
				// The default window might end up as the current window if the
				// main window configuration can't be loaded (for example, if
				// the configuration size doesn't match the muds).
				viewManager.MakeWindowCurrent(session);
				// Get rid of the default console. 
				viewManager.DeleteWindow("Untitled");
				// A mud-only connection passes an empty character name.
				ConnectSessionToMud(listMuds.SelectedItem.ToString(),
						permitAuto ? listChars.SelectedItem.ToString() : "",
						session);
			}
			return true;
		}

        /// <summary>
        /// Initiate connection of a session to a mud.
        /// </summary>
        public void ConnectSessionToMud(string mudName, string charName, string sessionName)
        {
            // Connect to the mud.
            ISession session = (ISession)ServiceManager.Services.GetService(typeof(ISession), sessionName);
            // The ISession service is looked up by the same session name the window was given.
            session.Connect(mudName, charName, sessionName);
        }
	
		/// <summary>
		/// Runs on every close, including after a successful connect, so the list is written here;
		/// it also undoes the override set in ConnectionHandler_Load.
		/// </summary>
		private void ConnectionHandler_Closing(object sender, CancelEventArgs e)
		{
			// First, save all the info.
			mudList.WriteFile();

			// Stop interception of standard keyboard shortcuts.

			KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
			keyboardHook.SetOverride(false);
		}

		/// <summary>
		/// Null sender and arguments are passed because the connect handlers ignore them.
		/// </summary>
		private void listMuds_DoubleClick(object sender, System.EventArgs e)
		{
			// Don't invoke if there is no selection.
			if (listMuds.SelectedIndex >= 0)
				bConnectMud_Click(null, null);
		}

		private void listChars_DoubleClick(object sender, System.EventArgs e)
		{
			// Don't invoke if there is no selection.
			if (listChars.SelectedIndex >= 0)
				bConnectChar_Click(null, null);
		}
	
		/// <summary>
		/// Cancelling, or picking the file already set, returns existing. A missing file the user
		/// agrees to create gets one line, "#nop" followed by its path.
		/// </summary>
		public static string ChooseScriptFile(string existing)
		{
			string fileName = ChooseFile(existing, "script files (*.ws)|*.ws|All files (*.*)|*.*");

			// Check if non-existent file, create with #nop if so.
			if (fileName == existing || fileName == "")
				return existing;

			if (!File.Exists(fileName))
			{
				// Prompt user to create.
				if ( MessageBox.Show("Script file '" + fileName + "' does not exist. Create it?",
					"No Such File", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) !=
					DialogResult.OK)
					return existing;

				StreamWriter writer = new StreamWriter(fileName);
				writer.WriteLine("#nop " + fileName);
				writer.Close();
			}

			return fileName;
		}

		/// <summary>
		/// A missing window file the user agrees to create is written from the current window
		/// layout by the WorkBench service.
		/// </summary>
		public static string ChooseWindowFile(string existing)
		{
			string fileName = ChooseFile(existing, "window files (*.wnd)|*.wnd|All files (*.*)|*.*");

			// Check if non-existent file, create with current config if so.
			if (fileName == existing || fileName == "")
				return existing;

			if (!File.Exists(fileName))
			{
				// Prompt user to create.
				if ( MessageBox.Show("Window Configuration File '" + fileName + "' does not exist. Create it?",
					"No Such File", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) !=
					DialogResult.OK)
					return existing;
				
				WorkBench workbench = (WorkBench) ServiceManager.Services.GetService(typeof(WorkBench));
				workbench.SaveWindowSettings(fileName);
			}

			return fileName;
		}

		/// <summary>
		/// CheckFileExists is false so a name that does not exist yet can be typed, which the two
		/// callers then offer to create; cancelling returns existing unchanged.
		/// </summary>
		public static string ChooseFile(string existing, string filter)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			if (existing != "")
				dialog.FileName = existing;
			dialog.InitialDirectory = PropertyService.ConfigDirectory;
			dialog.Filter = filter;
			dialog.FilterIndex = 1;
			dialog.CheckFileExists = false;
			if (dialog.ShowDialog() == DialogResult.OK)
				return dialog.FileName;
			else
				return existing;
		}

		private void ConnectionHandler_Load(object sender, System.EventArgs e)
		{
			// Intercept standard keyboard shortcuts.

			KeyboardHook keyboardHook = (KeyboardHook) GetSessionService(typeof(KeyboardHook));
			keyboardHook.SetOverride(true);
		}

		/// <summary>
		/// Looks up by type alone, unlike the per-session lookups of ISession and LogonService.
		/// </summary>
		private IService GetSessionService(Type type)
		{
			return ServiceManager.Services.GetService(type);
		}

		/// <summary>
		/// Appends ".1" to ".99" until a name is not connected: if "Foo/bob" and "Foo/bob.1" are
		/// connected the result is "Foo/bob.2". If all hundred are taken it returns "", which
		/// ConnectToMud rejects.
		/// </summary>
		private string FindSuitableSessionName()
		{
			string baseName = FindSuitableSessionBaseName();

			if (!IsSessionConnected(baseName))
				return baseName;

			for(int i=1; i<100; i++)
				if (!IsSessionConnected(baseName + "." + i.ToString())) return baseName + "." + i.ToString();
		
			return "";
		}

		/// <summary>
		/// A name with no LogonService registered counts as not connected.
		/// </summary>
		private bool IsSessionConnected(string session)
		{
			LogonService logonService = (LogonService) ServiceManager.Services.GetService(typeof(LogonService), session);
			if (logonService == null)
				return false;
			return logonService.connected;
		}

		/// <summary>
		/// A mud "Foo" with character "bob" gives "Foo/bob", the mud alone gives "Foo", and nothing
		/// selected gives "Session".
		/// </summary>
		private string FindSuitableSessionBaseName()
		{
			/* Creates a name like "mud/character". */

			string mudName;
			if (listMuds.SelectedItem != null)
				mudName = listMuds.SelectedItem.ToString();
			else
				mudName = "";

			string charName;
			if (listChars.SelectedItem != null)
				charName = listChars.SelectedItem.ToString();
			else
				charName = "";

			string name = mudName;
			if (charName != "")
				name = name + "/" + charName;
			if (name == "")
				name = "Session";

			return name;
		}

		/// <summary>
		/// The first request's result is ignored. A null download means the error was already
		/// shown; a parse failure returns silently, and in both cases the stored list is left
		/// unchanged.
		/// </summary>
		private void bRefresh_Click(object sender, System.EventArgs e)
		{
			// Call MudLists.Com to get stats on this mud.  This will help them
			// keep their muds more accurate.  The results are ignored
			GetHtmlPageSource("http://www.mudlists.com/cgi-bin/wintin/generate_wintin.pl", "", "");
			
			// Download the MudList connection file
			string connectionData = GetHtmlPageSource("http://www.mudlists.com/resources/clients/wintin/ConnectionData.dat", "", "");
			if (connectionData == null)
				return;

			// Set this file to our currently loaded muds so we can change, modify, and remove certain muds
			MudList downloaded = new MudList();
			XmlTextReader reader = new XmlTextReader(new StringReader(connectionData));
			// With no resolver, external resources referenced by the downloaded XML are not
			// fetched.
			reader.XmlResolver = null;
			try
			{
				downloaded.ReadXml(reader);
			}
			catch (Exception)
			{
				return;
			}

			// variables to track how many muds get updated
			int mudAdded = 0;
			int mudUpdated = 0;

			// blank out any muds that are no longer on the list
			foreach (MudInfo mudInfo in mudList.muds.Values)
			{
				if (downloaded.FindMud( mudInfo.name ) == null)
					mudInfo.rating = "";
			}
			// look though all muds in the list and see if they're on our mud list
			foreach(MudInfo newMud in downloaded.muds.Values)
			{
				// Address, infoUrl, port and rating are taken from the download, while prompts are
				// filled only where the local one is empty: a local namePrompt of "login:" stays
				// even if the download differs.
				MudInfo mudInfo = mudList.FindMud( newMud.name );

				if (mudInfo != null)			// mud in our list exists
				{
					bool modified = false;

					// Update basic listings which may have been altered
                    //  (Uh-oh... this means that users can't edit these fields!)
					if(mudInfo.address != newMud.address) {
						mudInfo.address = newMud.address;
						modified = true;
					}
					if(mudInfo.infoUrl != newMud.infoUrl) {
						mudInfo.infoUrl = newMud.infoUrl;
						modified = true;
					}
					if(newMud.namePrompt != "" && mudInfo.namePrompt == "") {
						mudInfo.namePrompt = newMud.namePrompt;
						modified = true;
					}
					if(newMud.passwordPrompt != "" && mudInfo.passwordPrompt == "") {
                        mudInfo.passwordPrompt = newMud.passwordPrompt;
                        modified = true;
					}
					if(mudInfo.port != newMud.port) {
						mudInfo.port = newMud.port;
						modified = true;
					}
					if(mudInfo.rating != newMud.rating) {
						mudInfo.rating = newMud.rating;
						modified = true;
					}

					// ReplaceMud is called and counted only when some field changed; muds not
					// stored locally are added whole.
					if(modified)
					{
						mudUpdated++;
						mudList.ReplaceMud(mudInfo);
					}
				}
				else
				{
					mudList.AddMud(newMud);
					mudAdded++;
				}
			}

			MessageBox.Show(mudAdded.ToString() + " new muds added\r\n" + mudUpdated.ToString() + " existing muds updated.");

			// The rebuilt list has no selection, so the character list is cleared and the buttons
			// are disabled.
			listMuds.Items.Clear();
			listMuds.Items.AddRange(mudList.MudNames());
			
			listChars.Items.Clear();
			EnableMudButtons();
			EnableCharButtons();
		}

		/// <summary>
		/// Returns the whole response body as a string, or null after showing the error.
		/// Credentials are set whenever both values are non-null, including empty strings. The
		/// finally block closes the reader, then the stream.
		/// </summary>
		private static string GetHtmlPageSource(string url, string username, string password)
		{
			Stream stream = null;
			StreamReader sourceReader = null;

			try
			{
				WebRequest webRequest = WebRequest.Create(url);
				if (username != null && password != null) {
					webRequest.Credentials = new NetworkCredential(username,password);
				}
				WebResponse response = webRequest.GetResponse();      
				stream = response.GetResponseStream();
				sourceReader = new StreamReader(stream);
				return sourceReader.ReadToEnd();
			}
			catch (Exception e)
			{
			    MessageBox.Show("Unable to retrieve file from MudLists.Com:\r\n" + e.Message);
				return null;
			}
			finally
			{
				if (sourceReader != null) sourceReader.Close();
				if (stream != null) stream.Close();
			}
		}

		/// <summary>
		/// Hands the command to the shell, so a URL opens in the associated program. A
		/// Win32Exception is written to the interpreter of the current workbench instance; other
		/// exceptions propagate.
		/// </summary>
		private void Exec( string command, string args )
		{
			Process process = new Process();
			process.EnableRaisingEvents = false;

			process.StartInfo.FileName = command;
			process.StartInfo.Arguments = args;
			try
			{
				process.Start();
			}
			catch (Win32Exception e)
			{
				WorkBench workbench = (WorkBench) ServiceManager.Services.GetService(typeof(WorkBench));
				Interpreter interpreter = (Interpreter) ServiceManager.Services.GetService(typeof(Interpreter), workbench.CurrentInstance());
				interpreter.Display ( e.Message + "\r\n" );
			}
		}

		/// <summary>
		/// Only absolute http or https URLs are handed to Exec; anything else in infoUrl is
		/// ignored.
		/// </summary>
		private void linkInfo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			MudInfo mudInfo = mudList.FindMud( listMuds.SelectedItem.ToString() );

			Uri infoUri;
			if (!Uri.TryCreate(mudInfo.infoUrl, UriKind.Absolute, out infoUri) ||
				(infoUri.Scheme != Uri.UriSchemeHttp && infoUri.Scheme != Uri.UriSchemeHttps))
				return;
			
			Exec( infoUri.AbsoluteUri, "" );
		}

		/// <summary>
		/// Opens the mud list site through Exec.
		/// </summary>
		private void pbMudLists_Click(object sender, System.EventArgs e)
		{
			// Visit the mud list site when this is clicked.
			Exec( "http://www.mudlists.com", "" );
		}

		/// <summary>
		/// Holds the form cursor saved on mouse enter over the picture box, restored on mouse
		/// leave.
		/// </summary>
		private Cursor normalCursor;

		private void pbMudLists_MouseEnter(object sender, System.EventArgs e)
		{
			// The current cursor is saved before switching to the hand.
			normalCursor = Cursor;
			Cursor = Cursors.Hand;
		}

		private void pbMudLists_MouseLeave(object sender, System.EventArgs e)
		{
			Cursor = normalCursor;
		}
	}
}
