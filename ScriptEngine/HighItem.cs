using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// A highlight: the trigger is the text to colour (an action-style pattern), the payload the
	/// colour list such as "red, b blue, bold".
	/// </summary>
	public class HighItem : AbstractScriptItem
	{
		public HighItem(AbstractScriptList parent) : base(parent)
		{
		}

		/// <summary>
		/// Colours the first stretch of the line the trigger matches, then puts back the colours
		/// that were in force there. lineStart is the colour state at the start of the line.
		/// </summary>
		public void Apply(ref EncodedString line, ColourState lineStart)
		{
			if (!Enabled)
				return;

			if (!Parent.varList.CheckOneAction(line.ClearText, trigger, Parent.args))
				return;

			// The matched text, with %n filled in, as SubstItem finds it.
			string text = Parent.varList.PrepareActionAlias(trigger, Parent.args);
			if (text.Length > 0 && text[0] == '^')
				text = text.Substring(1);

			int clearPos = line.ClearText.IndexOf(text);
			if (text == "" || clearPos < 0)
				return;

			string codes = ((HighList)Parent).ConvertHighlightCode(payload);
			string encoded = line.EncodedText;
			int start = line.EncodedPos(clearPos);
			int end = line.EncodedPos(clearPos + text.Length - 1) + 1;

			ColourState atEnd = new ColourState(lineStart);
			atEnd.Track(encoded.Substring(0, end));

			line = new EncodedString(encoded.Substring(0, start) + codes
				+ encoded.Substring(start, end - start) + atEnd.RevertCode(codes)
				+ encoded.Substring(end));
		}

		public override void SaveItem(StreamWriter sw)
		{
			// #highlight takes the colours first, then the text.
			if (group != "")
				sw.Write("#highlight {" + payload + "} {" + trigger + "} {G|" + group + "}\r\n");
			else
				sw.Write("#highlight {" + payload + "} {" + trigger + "}\r\n");
		}
	}

	/// <summary>
	/// Property dialog of a highlight: the text, a foreground, background and style choice from
	/// HighList's colour table, an xterm 256-colour picker and the group. On OK the results are
	/// left in trigger, payload and group for HighList.PropertyDialog to apply.
	/// </summary>
	public class HighItemDialog : System.Windows.Forms.Form
	{
		public string trigger;
		public string payload;
		public string group;

		HighItem highItem;
		HighList highList;

		private System.Windows.Forms.Label labelTrigger;
		private System.Windows.Forms.TextBox tbTrigger;
		private System.Windows.Forms.Label labelFore;
		private System.Windows.Forms.ComboBox cbFore;
		private System.Windows.Forms.Label labelBack;
		private System.Windows.Forms.ComboBox cbBack;
		private System.Windows.Forms.Label labelStyle;
		private System.Windows.Forms.ComboBox cbStyle;
		private System.Windows.Forms.Button buttonXterm;
		private System.Windows.Forms.Label labelGroup;
		private System.Windows.Forms.ComboBox cbGroup;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public HighItemDialog(HighItem item)
		{
			InitializeComponent();

			highItem = item;
			highList = (HighList)item.Parent;

			tbTrigger.Text = item.Trigger;

			cbFore.Items.AddRange(highList.foreColours);
			cbBack.Items.AddRange(highList.backColours);
			cbStyle.Items.AddRange(highList.styles);

			// A new item has no colours yet and starts with the list's default.
			int fore, back, style;
			if (!highList.ColourSelections(item.Payload, out fore, out back, out style))
				highList.ColourSelections(highList.DefaultPayload(), out fore, out back, out style);
			cbFore.SelectedIndex = fore;
			cbBack.SelectedIndex = back;
			cbStyle.SelectedIndex = style;

			GroupManager groupManager = (GroupManager)ServiceManager.Services.GetService(typeof(GroupManager), item.Parent.ServiceInstance);
			foreach (string groupName in groupManager.GroupList)
				cbGroup.Items.Add(groupName);
			cbGroup.Text = item.Group;

			ValidateEntry(null, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			this.labelTrigger = new System.Windows.Forms.Label();
			this.tbTrigger = new System.Windows.Forms.TextBox();
			this.labelFore = new System.Windows.Forms.Label();
			this.cbFore = new System.Windows.Forms.ComboBox();
			this.labelBack = new System.Windows.Forms.Label();
			this.cbBack = new System.Windows.Forms.ComboBox();
			this.labelStyle = new System.Windows.Forms.Label();
			this.cbStyle = new System.Windows.Forms.ComboBox();
			this.buttonXterm = new System.Windows.Forms.Button();
			this.labelGroup = new System.Windows.Forms.Label();
			this.cbGroup = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelTrigger
			// 
			this.labelTrigger.Location = new System.Drawing.Point(8, 8);
			this.labelTrigger.Size = new System.Drawing.Size(168, 16);
			this.labelTrigger.Text = "Text to highlight";
			// 
			// tbTrigger
			// 
			this.tbTrigger.Location = new System.Drawing.Point(8, 24);
			this.tbTrigger.Size = new System.Drawing.Size(320, 20);
			this.tbTrigger.TabIndex = 1;
			this.tbTrigger.TextChanged += new System.EventHandler(this.ValidateEntry);
			// 
			// labelFore
			// 
			this.labelFore.Location = new System.Drawing.Point(8, 56);
			this.labelFore.Size = new System.Drawing.Size(104, 16);
			this.labelFore.Text = "Foreground";
			// 
			// cbFore
			// 
			this.cbFore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFore.Location = new System.Drawing.Point(8, 72);
			this.cbFore.Size = new System.Drawing.Size(104, 21);
			this.cbFore.TabIndex = 2;
			// 
			// labelBack
			// 
			this.labelBack.Location = new System.Drawing.Point(116, 56);
			this.labelBack.Size = new System.Drawing.Size(104, 16);
			this.labelBack.Text = "Background";
			// 
			// cbBack
			// 
			this.cbBack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBack.Location = new System.Drawing.Point(116, 72);
			this.cbBack.Size = new System.Drawing.Size(104, 21);
			this.cbBack.TabIndex = 3;
			// 
			// labelStyle
			// 
			this.labelStyle.Location = new System.Drawing.Point(224, 56);
			this.labelStyle.Size = new System.Drawing.Size(104, 16);
			this.labelStyle.Text = "Style";
			// 
			// cbStyle
			// 
			this.cbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbStyle.Location = new System.Drawing.Point(224, 72);
			this.cbStyle.Size = new System.Drawing.Size(104, 21);
			this.cbStyle.TabIndex = 4;
			// 
			// buttonXterm
			// 
			this.buttonXterm.Location = new System.Drawing.Point(8, 104);
			this.buttonXterm.Size = new System.Drawing.Size(104, 24);
			this.buttonXterm.TabIndex = 5;
			this.buttonXterm.Text = "Xterm colours...";
			this.buttonXterm.Click += new System.EventHandler(this.buttonXterm_Click);
			// 
			// labelGroup
			// 
			this.labelGroup.Location = new System.Drawing.Point(8, 136);
			this.labelGroup.Size = new System.Drawing.Size(168, 16);
			this.labelGroup.Text = "Group";
			// 
			// cbGroup
			// 
			this.cbGroup.Location = new System.Drawing.Point(8, 152);
			this.cbGroup.Size = new System.Drawing.Size(320, 21);
			this.cbGroup.Sorted = true;
			this.cbGroup.TabIndex = 6;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(176, 184);
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(256, 184);
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			// 
			// HighItemDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 216);
			this.Controls.Add(this.labelTrigger);
			this.Controls.Add(this.tbTrigger);
			this.Controls.Add(this.labelFore);
			this.Controls.Add(this.cbFore);
			this.Controls.Add(this.labelBack);
			this.Controls.Add(this.cbBack);
			this.Controls.Add(this.labelStyle);
			this.Controls.Add(this.cbStyle);
			this.Controls.Add(this.buttonXterm);
			this.Controls.Add(this.labelGroup);
			this.Controls.Add(this.cbGroup);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "HighItemDialog";
			this.Text = "Highlight";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// OK needs text that no other highlight has; the list stays sorted by unique triggers.
		/// </summary>
		void ValidateEntry(object sender, EventArgs e)
		{
			AbstractScriptItem existing = highList.Search(tbTrigger.Text);
			buttonOK.Enabled = tbTrigger.Text.Length > 0 && (existing == null || existing == highItem);
		}

		/// <summary>
		/// Opens the 256-colour chooser on the current choices (an unset or style-only choice
		/// starts at colour 0) and selects what was picked; a background left at that unset 0
		/// stays unset.
		/// </summary>
		private void buttonXterm_Click(object sender, System.EventArgs e)
		{
			int fore = cbFore.SelectedIndex > 0 ? highList.StringToXtermNumber(highList.foreColours[cbFore.SelectedIndex]) : -1;
			int back = cbBack.SelectedIndex > 0 ? highList.StringToXtermNumber(highList.backColours[cbBack.SelectedIndex]) : -1;

			XtermColourChooser chooser = new XtermColourChooser(fore < 0 ? 0 : fore, back < 0 ? 0 : back);
			if (chooser.ShowDialog() == DialogResult.OK)
			{
				int foreIndex = highList.XtermNumberToIndex(chooser.foreground, true);
				int backIndex = highList.XtermNumberToIndex(chooser.background, false);
				if (foreIndex >= 0)
					cbFore.SelectedIndex = foreIndex;
				if (backIndex >= 0 && (back >= 0 || chooser.background != 0))
					cbBack.SelectedIndex = backIndex;
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			trigger = tbTrigger.Text;
			payload = highList.PayloadFromSelections(cbFore.SelectedIndex, cbBack.SelectedIndex, cbStyle.SelectedIndex);
			group = cbGroup.Text;
		}
	}
}
