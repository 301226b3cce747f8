/*
 * Edits one script item's trigger, payload and group in a modal form. The constructor takes the
 * caption, trigger label and payload label from the parent list's PropertyDialogStrings, fills the
 * fields from the item, and loads the group box from the GroupManager of the parent's service
 * instance. Every text change reruns ValidateEntry, which enables OK only when the overridable
 * validators pass. OK writes the fields back to the item and then calls CommitChanges, which
 * subclasses can override.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Summary description for ScriptItemDialog.
	/// </summary>
	public class ScriptItemDialog : System.Windows.Forms.Form
	{
		AbstractScriptItem scriptItem;
		GroupManager		groupManager;

		private System.Windows.Forms.TextBox tbTrigger;
		private System.Windows.Forms.TextBox tbPayload;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelGroup;
		private System.Windows.Forms.ComboBox cbGroup;
		private System.Windows.Forms.Label labelTrigger;
		private System.Windows.Forms.Label labelPayload;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScriptItemDialog(AbstractScriptItem item) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The string must hold at least three '|'-separated parts. "Substitute|Text From
			// Mud|Text To Substitute" gives the title "Substitute" and both labels, while an empty
			// third part hides the payload row, and ValidateEntry then skips it.
			string[] titles = item.Parent.PropertyDialogStrings().Split('|');
			Text = titles[0];
			labelTrigger.Text = titles[1];
			if (titles[2] != "")
				labelPayload.Text = titles[2];
			else
			{
				labelPayload.Visible = false;
				tbPayload.Visible = false;
			}
			scriptItem = item;

			tbTrigger.Text = scriptItem.Trigger;
			tbPayload.Text = scriptItem.Payload;

			// get the group manager service and load the group combo box...

			groupManager = (GroupManager)ServiceManager.Services.GetService(typeof(GroupManager), item.Parent.ServiceInstance );
			
			foreach( string group in groupManager.GroupList )
				cbGroup.Items.Add(group);

			int index = cbGroup.FindStringExact(scriptItem.Group);

			if( index >= 0 )
				cbGroup.SelectedIndex = index;

			// This is set even when no entry matched above, so a group missing from the list is
			// still shown and saved back unchanged.
			cbGroup.Text = scriptItem.Group;

			// Sets the OK button's state for the values just loaded, including an item whose
			// fields are empty.
			ValidateEntry(null, new EventArgs());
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScriptItemDialog));
			this.labelTrigger = new System.Windows.Forms.Label();
			this.labelPayload = new System.Windows.Forms.Label();
			this.tbTrigger = new System.Windows.Forms.TextBox();
			this.tbPayload = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelGroup = new System.Windows.Forms.Label();
			this.cbGroup = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// labelTrigger
			// 
			this.labelTrigger.Location = new System.Drawing.Point(8, 8);
			this.labelTrigger.Name = "labelTrigger";
			this.labelTrigger.Size = new System.Drawing.Size(168, 16);
			this.labelTrigger.TabIndex = 0;
			this.labelTrigger.Text = "Trigger";
			// 
			// labelPayload
			// 
			this.labelPayload.Location = new System.Drawing.Point(8, 56);
			this.labelPayload.Name = "labelPayload";
			this.labelPayload.Size = new System.Drawing.Size(168, 16);
			this.labelPayload.TabIndex = 1;
			this.labelPayload.Text = "Payload";
			// 
			// tbTrigger
			// 
			this.tbTrigger.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbTrigger.Location = new System.Drawing.Point(8, 24);
			this.tbTrigger.Name = "tbTrigger";
			this.tbTrigger.Size = new System.Drawing.Size(320, 20);
			this.tbTrigger.TabIndex = 1;
			this.tbTrigger.Text = "";
			this.tbTrigger.TextChanged += new System.EventHandler(this.ValidateEntry);
			// 
			// tbPayload
			// 
			this.tbPayload.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbPayload.Location = new System.Drawing.Point(8, 72);
			this.tbPayload.Name = "tbPayload";
			this.tbPayload.Size = new System.Drawing.Size(320, 20);
			this.tbPayload.TabIndex = 2;
			this.tbPayload.Text = "";
			this.tbPayload.TextChanged += new System.EventHandler(this.ValidateEntry);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(176, 152);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 152);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// labelGroup
			// 
			this.labelGroup.Location = new System.Drawing.Point(8, 104);
			this.labelGroup.Name = "labelGroup";
			this.labelGroup.Size = new System.Drawing.Size(168, 16);
			this.labelGroup.TabIndex = 6;
			this.labelGroup.Text = "Group";
			// 
			// cbGroup
			// 
			this.cbGroup.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.cbGroup.Location = new System.Drawing.Point(8, 120);
			this.cbGroup.Name = "cbGroup";
			this.cbGroup.Size = new System.Drawing.Size(320, 21);
			this.cbGroup.Sorted = true;
			this.cbGroup.TabIndex = 3;
			// 
			// ScriptItemDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 181);
			this.Controls.Add(this.cbGroup);
			this.Controls.Add(this.labelGroup);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tbPayload);
			this.Controls.Add(this.tbTrigger);
			this.Controls.Add(this.labelPayload);
			this.Controls.Add(this.labelTrigger);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ScriptItemDialog";
			this.Text = "Properties";
			this.ResumeLayout(false);

		}
		#endregion

		void ValidateEntry(object sender, EventArgs e)
		{
			bool valid = true;

			// validate payload if it's visible...

			if( tbPayload.Visible )
				if( !ValidatePayload(tbPayload.Text) )
					valid = false;

			// validate trigger...

			if( !ValidateTrigger(tbTrigger.Text) )
				valid = false;

			// enable or disable OK button as necessary...

			buttonOK.Enabled = valid;
		}


		// Validate payload. The default behaviour is that it must contain at least
		// one character.

		protected virtual bool ValidatePayload(string payload)
		{
			return payload.Length > 0;
		}


		// Validate trigger. The default behaviour is that it must contain at least
		// one character, and that it must not duplicate any other trigger.

		protected virtual bool ValidateTrigger(string trigger)
		{
			if( trigger.Length == 0 )
				return false;

			AbstractScriptItem existing = scriptItem.Parent.Search(trigger);

			// A match is allowed when it is this very item, so reopening an item with its trigger
			// unchanged still validates.
			return ( existing == null || existing == scriptItem);
		}

		/// <summary>
		/// This runs before the form closes with DialogResult.OK. The payload is written even when
		/// its row is hidden, which stores back the value that was loaded into it.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			scriptItem.Trigger = tbTrigger.Text; 
			scriptItem.Payload = tbPayload.Text;
			scriptItem.Group = cbGroup.Text;

			CommitChanges(scriptItem);
		}


		protected virtual void CommitChanges(AbstractScriptItem item)
		{
		}
	}
}
