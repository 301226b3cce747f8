/*
 * A script variable and its property dialog: VarItem writes itself as one #variable line, adding
 * group and change fields only when they are non-empty. VarItemDialog fills its fields from the
 * item, checks the name against the parent list on every edit, and on OK copies the edited values
 * out.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// A variable: the trigger is its name, the payload its value, and changeTrigger the commands
	/// run whenever a new value differs from the old one ("" for none).
	/// </summary>
	public class VarItem : AbstractScriptItem
	{
		public string changeTrigger;

		public VarItem(AbstractScriptList parent) : base(parent)
		{
			changeTrigger = "";
		}

		public override void SaveItem(StreamWriter sw)
		{
			// Example: trigger "hp", payload "10", group "stats" and an empty changeTrigger give
			// #variable {hp} {10} {G|stats}.
			string line = "#variable {" + trigger + "} {" + payload + "}";
			if (group != "")
				line += " {G|" + group + "}";
			if (changeTrigger != "")
				line += " {T|" + changeTrigger + "}";
			// The CRLF is written explicitly, so lines end the same way whatever sw.NewLine holds.
			sw.Write(line + "\r\n");
		}
	}

	/// <summary>
	/// Property dialog of a variable. The value is written to the item on OK; name, group and
	/// change action are left in the public fields for VarList.PropertyDialog to apply.
	/// </summary>
	public class VarItemDialog : System.Windows.Forms.Form
	{
		public string name;
		public string group;
		public string changeAction;

		VarItem varItem;

		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label labelValue;
		private System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.Label labelChange;
		private System.Windows.Forms.TextBox tbChange;
		private System.Windows.Forms.Label labelGroup;
		private System.Windows.Forms.ComboBox cbGroup;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public VarItemDialog(VarItem item)
		{
			InitializeComponent();

			// "title|name label|value label"
			string[] titles = item.Parent.PropertyDialogStrings().Split('|');
			Text = titles[0];
			labelName.Text = titles[1];
			labelValue.Text = titles[2];

			varItem = item;
			tbName.Text = item.Trigger;
			tbValue.Text = item.Payload;
			tbChange.Text = item.changeTrigger;

			// The group list comes from the GroupManager of the parent's service instance, and
			// cbGroup sorts it.
			GroupManager groupManager = (GroupManager)ServiceManager.Services.GetService(typeof(GroupManager), item.Parent.ServiceInstance);
			foreach (string g in groupManager.GroupList)
				cbGroup.Items.Add(g);
			// Setting Text rather than SelectedItem keeps a group name that is not in the list.
			cbGroup.Text = item.Group;

			// This runs once so that OK starts in the right state; afterwards only tbName's
			// TextChanged rechecks.
			ValidateEntry(null, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.labelValue = new System.Windows.Forms.Label();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.labelChange = new System.Windows.Forms.Label();
			this.tbChange = new System.Windows.Forms.TextBox();
			this.labelGroup = new System.Windows.Forms.Label();
			this.cbGroup = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 8);
			this.labelName.Size = new System.Drawing.Size(168, 16);
			this.labelName.Text = "Name";
			// 
			// tbName
			// 
			this.tbName.Location = new System.Drawing.Point(8, 24);
			this.tbName.Size = new System.Drawing.Size(320, 20);
			this.tbName.TabIndex = 1;
			this.tbName.TextChanged += new System.EventHandler(this.ValidateEntry);
			// 
			// labelValue
			// 
			this.labelValue.Location = new System.Drawing.Point(8, 56);
			this.labelValue.Size = new System.Drawing.Size(168, 16);
			this.labelValue.Text = "Value";
			// 
			// tbValue
			// 
			this.tbValue.Location = new System.Drawing.Point(8, 72);
			this.tbValue.Size = new System.Drawing.Size(320, 20);
			this.tbValue.TabIndex = 2;
			// 
			// labelChange
			// 
			this.labelChange.Location = new System.Drawing.Point(8, 104);
			this.labelChange.Size = new System.Drawing.Size(168, 16);
			this.labelChange.Text = "On change";
			// 
			// tbChange
			// 
			this.tbChange.Location = new System.Drawing.Point(8, 120);
			this.tbChange.Size = new System.Drawing.Size(320, 20);
			this.tbChange.TabIndex = 3;
			// 
			// labelGroup
			// 
			this.labelGroup.Location = new System.Drawing.Point(8, 152);
			this.labelGroup.Size = new System.Drawing.Size(168, 16);
			this.labelGroup.Text = "Group";
			// 
			// cbGroup
			// 
			this.cbGroup.Location = new System.Drawing.Point(8, 168);
			this.cbGroup.Size = new System.Drawing.Size(320, 21);
			this.cbGroup.Sorted = true;
			this.cbGroup.TabIndex = 4;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(176, 200);
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 200);
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			// 
			// VarItemDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 232);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.labelValue);
			this.Controls.Add(this.tbValue);
			this.Controls.Add(this.labelChange);
			this.Controls.Add(this.tbChange);
			this.Controls.Add(this.labelGroup);
			this.Controls.Add(this.cbGroup);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "VarItemDialog";
			this.Text = "Properties";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// OK needs a name that no other variable has; the list stays sorted by unique names.
		/// </summary>
		void ValidateEntry(object sender, EventArgs e)
		{
			// Search finds the item with this name; matching varItem itself lets the dialog keep
			// the current name. Renaming "hp" to "mp" while "mp" exists disables OK.
			AbstractScriptItem existing = varItem.Parent.Search(tbName.Text);
			buttonOK.Enabled = tbName.Text.Length > 0 && (existing == null || existing == varItem);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			name = tbName.Text;
			group = cbGroup.Text;
			changeAction = tbChange.Text;
			// Only the value is applied at once; name, group and change action wait in the public
			// fields.
			varItem.Payload = tbValue.Text;
		}
	}
}
