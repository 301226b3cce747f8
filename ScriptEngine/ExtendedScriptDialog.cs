/*
 * Provides a modal editor for one ExtendedScriptItem. The constructor fills the trigger box,
 * payload box, group combo and language radio buttons from the item, and each trigger or payload
 * edit re-runs ValidateEntry to enable or disable OK. Pressing OK copies the fields back onto the
 * item, compiles it, then calls CommitChanges, which subclasses can override. Wintin payloads are
 * shown reflowed by FormatWTScript, with line breaks and four-space indents around braces and
 * semicolons. UnFormatWTScript strips those breaks and leading blanks again before saving, while
 * C# and VB payloads pass through unchanged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using ICSharpCode.Core;
using System.Text;
using ScriptTypes = ScriptEngine.ExtendedScriptItem.ScriptTypes;
using WintinInput;

namespace ScriptEngine
{
	public class ExtendedScriptDialog : System.Windows.Forms.Form
	{
		private ExtendedScriptItem scriptItem;
		private GroupManager groupManager;

		private System.Windows.Forms.TextBox tbTrigger;
		private System.Windows.Forms.TextBox tbPayload;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelGroup;
		private System.Windows.Forms.ComboBox cbGroup;
		private System.Windows.Forms.Label labelTrigger;
		private System.Windows.Forms.Label labelPayload;
		private System.Windows.Forms.RadioButton rbWintin;
		private System.Windows.Forms.RadioButton rbVB;
		private System.Windows.Forms.RadioButton rbCS;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.Container components = null;

		public ExtendedScriptDialog(ExtendedScriptItem item)
		{
			InitializeComponent();

			// The parent supplies a '|'-separated string: window title, trigger label, payload
			// label. It must have at least three fields or the indexing throws. An empty third
			// field hides the payload box, which also takes it out of validation.
			string[] titles = item.Parent.PropertyDialogStrings().Split('|');
			Text					= titles[0];
			labelTrigger.Text		= titles[1];
			if ( titles[2] != "")
				labelPayload.Text	= titles[2];
			else
			{
				labelPayload.Visible	= false;
				tbPayload.Visible		= false;
			}

			scriptItem		= item;
			tbTrigger.Text	= scriptItem.Trigger;
			tbPayload.Text	= FormatScript(scriptItem.Payload, scriptItem.ScriptType);

			groupManager	= (GroupManager)ServiceManager.Services.GetService(typeof(GroupManager),item.Parent.ServiceInstance);
			foreach(string groupName in groupManager.GroupList)
				cbGroup.Items.Add(groupName);

			// Selects the matching list entry when the group is known, then sets Text anyway, so a
			// group name missing from the list still shows and is saved as typed.
			int index		= cbGroup.FindStringExact(scriptItem.Group);
			if (index >= 0)
				cbGroup.SelectedIndex					= index;
			cbGroup.Text	= scriptItem.Group;

			switch (item.ScriptType)
			{
				case (int)ScriptTypes.CS: rbCS.Checked		= true;	break;
				case (int)ScriptTypes.VB: rbVB.Checked		= true;	break;
				case (int)ScriptTypes.Wintin: rbWintin.Checked	= true;	break;
			}
			// Runs validation once up front, so OK starts disabled for an empty or clashing
			// trigger.
			ValidateEntry(null,new EventArgs());
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.labelTrigger = new System.Windows.Forms.Label();
			this.labelPayload = new System.Windows.Forms.Label();
			this.tbTrigger = new System.Windows.Forms.TextBox();
			this.tbPayload = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelGroup = new System.Windows.Forms.Label();
			this.cbGroup = new System.Windows.Forms.ComboBox();
			this.rbWintin = new System.Windows.Forms.RadioButton();
			this.rbVB = new System.Windows.Forms.RadioButton();
			this.rbCS = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// labelTrigger
			// 
			this.labelTrigger.Location = new System.Drawing.Point(8, 6);
			this.labelTrigger.Name = "labelTrigger";
			this.labelTrigger.Size = new System.Drawing.Size(168, 16);
			this.labelTrigger.TabIndex = 0;
			this.labelTrigger.Text = "Trigger";
			// 
			// labelPayload
			// 
			this.labelPayload.Location = new System.Drawing.Point(8, 50);
			this.labelPayload.Name = "labelPayload";
			this.labelPayload.Size = new System.Drawing.Size(168, 16);
			this.labelPayload.TabIndex = 1;
			this.labelPayload.Text = "Script";
			// 
			// tbTrigger
			// 
			this.tbTrigger.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbTrigger.Location = new System.Drawing.Point(8, 22);
			this.tbTrigger.Name = "tbTrigger";
			this.tbTrigger.Size = new System.Drawing.Size(558, 20);
			this.tbTrigger.TabIndex = 1;
			this.tbTrigger.Text = "";
			this.tbTrigger.TextChanged += new System.EventHandler(this.ValidateEntry);
			// 
			// tbPayload
			// 
			this.tbPayload.AcceptsReturn = true;
			this.tbPayload.AcceptsTab = true;
			this.tbPayload.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbPayload.Location = new System.Drawing.Point(8, 66);
			this.tbPayload.Multiline = true;
			this.tbPayload.Name = "tbPayload";
			this.tbPayload.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbPayload.Size = new System.Drawing.Size(558, 258);
			this.tbPayload.TabIndex = 2;
			this.tbPayload.Text = "";
			this.tbPayload.TextChanged += new System.EventHandler(this.ValidateEntry);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(414, 390);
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
			this.buttonCancel.Location = new System.Drawing.Point(494, 390);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// labelGroup
			// 
			this.labelGroup.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.labelGroup.Location = new System.Drawing.Point(14, 340);
			this.labelGroup.Name = "labelGroup";
			this.labelGroup.Size = new System.Drawing.Size(76, 16);
			this.labelGroup.TabIndex = 6;
			this.labelGroup.Text = "Group";
			// 
			// cbGroup
			// 
			this.cbGroup.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.cbGroup.Location = new System.Drawing.Point(14, 358);
			this.cbGroup.Name = "cbGroup";
			this.cbGroup.Size = new System.Drawing.Size(304, 21);
			this.cbGroup.Sorted = true;
			this.cbGroup.TabIndex = 3;
			// 
			// rbWintin
			// 
			this.rbWintin.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.rbWintin.Location = new System.Drawing.Point(344, 356);
			this.rbWintin.Name = "rbWintin";
			this.rbWintin.Size = new System.Drawing.Size(70, 22);
			this.rbWintin.TabIndex = 7;
			this.rbWintin.Text = "Wintin++";
			// 
			// rbVB
			// 
			this.rbVB.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.rbVB.Location = new System.Drawing.Point(422, 356);
			this.rbVB.Name = "rbVB";
			this.rbVB.Size = new System.Drawing.Size(60, 22);
			this.rbVB.TabIndex = 8;
			this.rbVB.Text = "VB.Net";
			// 
			// rbCS
			// 
			this.rbCS.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.rbCS.Location = new System.Drawing.Point(492, 356);
			this.rbCS.Name = "rbCS";
			this.rbCS.Size = new System.Drawing.Size(42, 22);
			this.rbCS.TabIndex = 9;
			this.rbCS.Text = "C#";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Location = new System.Drawing.Point(328, 338);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(212, 44);
			this.groupBox1.TabIndex = 10;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Script Language";
			// 
			// ExtendedScriptDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(574, 419);
			this.Controls.Add(this.rbCS);
			this.Controls.Add(this.rbVB);
			this.Controls.Add(this.rbWintin);
			this.Controls.Add(this.cbGroup);
			this.Controls.Add(this.labelGroup);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tbPayload);
			this.Controls.Add(this.tbTrigger);
			this.Controls.Add(this.labelPayload);
			this.Controls.Add(this.labelTrigger);
			this.Controls.Add(this.groupBox1);
			this.Name = "ExtendedScriptDialog";
			this.Text = "Properties";
			this.ResumeLayout(false);

		}

		private void ValidateEntry(object sender, EventArgs e)
		{
			bool ok = true;

			if (tbPayload.Visible && !ValidatePayload(tbPayload.Text)) ok = false;
			if (!ValidateTrigger(tbTrigger.Text)) ok = false;

			buttonOK.Enabled = ok;
		}

		/// <summary>
		/// Any non-empty text passes here; subclasses may apply stricter rules.
		/// </summary>
		protected virtual bool ValidatePayload(string payload)
		{
			return (payload.Length > 0);
		}

		protected virtual bool ValidateTrigger(string trigger)
		{
			if (trigger.Length == 0) return false;
			// A trigger is valid only if no other item under the same parent already uses it; the
			// item being edited may keep its own trigger.
			AbstractScriptItem item = scriptItem.Parent.Search(trigger);
			return item == null || item == scriptItem;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			scriptItem.Trigger = tbTrigger.Text;

			if (rbCS.Checked)
				scriptItem.ScriptType = (int)ScriptTypes.CS;
			else if (rbVB.Checked)
				scriptItem.ScriptType = (int)ScriptTypes.VB;
			else if (rbWintin.Checked)
				scriptItem.ScriptType = (int)ScriptTypes.Wintin;

			// The script type is set first because UnFormatScript picks its path from it; if no
			// radio button is checked, the type keeps its old value.
			scriptItem.Payload = UnFormatScript(tbPayload.Text, scriptItem.ScriptType);
			scriptItem.Group = cbGroup.Text;
			scriptItem.Compile();

			CommitChanges(scriptItem);
		}

		/// <summary>
		/// Called after the item has been updated and compiled; it does nothing here.
		/// </summary>
		protected virtual void CommitChanges(ExtendedScriptItem item)
		{
		}

		/// <summary>
		/// Any type other than CS or VB, including unknown values, is formatted as Wintin.
		/// </summary>
		private string FormatScript(string txt, int type)
		{
			if (txt == null)
				return txt;

			switch (type)
			{
				case (int)ScriptTypes.CS:
				case (int)ScriptTypes.VB:
					return FormatExtScript(txt, type);
				case (int)ScriptTypes.Wintin:
					return FormatWTScript(txt, type);
			}
			return FormatWTScript(txt, type);
		}
	
		private string FormatExtScript(string txt, int type)
		{
			return txt;
		}

		/// <summary>
		/// Walks the text once. A '{' whose block contains a ';' (per IndentRequired) moves to a
		/// new line and raises the indent, and its matching '}' lowers it and ends the line. A
		/// stack keeps, for each open brace, whether the enclosing block was indented. Example:
		/// "a{b;c}" becomes a, CRLF, {, CRLF plus four spaces, b;, CRLF plus four spaces, c, CRLF,
		/// }, CRLF.
		/// </summary>
		private string FormatWTScript(string txt, int type)
		{
			StringBuilder    res = new StringBuilder("");
			int              tabstop = 4;
			int              tablevel = 0;
			int              i = 0;
			Stack            indentstack = new Stack();
			bool             indentcurrent = false;

			while (i < txt.Length) {
				switch (txt[i]) {
					case ';':
						res.Append(txt[i]);
						res.Append(NewLine(tabstop, tablevel));
						break;
					case '{':
						indentstack.Push(indentcurrent);
						indentcurrent = IndentRequired(txt, i + 1);
						if (indentcurrent) {
							res.Append(NewLine(tabstop, tablevel));
							res.Append(txt[i]);
							// A '|' sitting two characters after the brace is kept on the brace's
							// line by copying both following characters before indenting.
							if ((i < (txt.Length-2)) && (txt[i+2] == '|')) {
								res.Append(txt[++i]);
								res.Append(txt[++i]);
							}
							tablevel++;
							res.Append(NewLine(tabstop, tablevel));
						}
						else {
							res.Append(txt[i]);
						}
						break;
					case '}':
						if (indentcurrent) {
							tablevel--;
							res.Append(NewLine(tabstop, tablevel));
							res.Append(txt[i]);
							// A ';' directly after the closing brace stays on the brace's line.
							if ((i < (txt.Length-1)) && (txt[i+1] == ';')) {
								res.Append(txt[++i]);
							}                            
							res.Append(NewLine(tabstop, tablevel));
						}
						else {
							res.Append(txt[i]);
						}
						// An unmatched '}' finds the stack empty and resets to not indented
						// instead of throwing.
						if (indentstack.Count > 0)
							indentcurrent = (bool)indentstack.Pop();
						else
							indentcurrent = false;
						break;
					case '|':
						res.Append(txt[i]);
						break;
					default:
						res.Append(txt[i]);
						break;
				}
				i++;
			}
			
			return res.ToString();
		}
	
		/// <summary>
		/// Returns CRLF followed by tabstop*tablevel spaces; a level of zero or below adds no
		/// spaces.
		/// </summary>
		private string NewLine(int tabstop, int tablevel)
		{
			string    res = "\r\n";
			int       i = 0;

			while (i++ < (tabstop*tablevel))
				res += " ";

			return res;
		}
	
		/// <summary>
		/// Scans forward from i and returns true if a ';' appears before the '}' that closes the
		/// current block, even inside nested braces. Returns false if that block closes first or
		/// the text ends.
		/// </summary>
		private bool IndentRequired(string txt, int i)
		{
			int       depth = 0;

			while (i < txt.Length) {
				switch (txt[i]) {
					case '|':   // Ignore in indent testing
						break; 
					case ';':
						return true;
					case '{':
						depth++;
						break;
					case '}':
						if (depth == 0) 
							return false;
						depth--;
						break;
					default:
						break;
				}
				i++;
			}

			return false;
		}
	
		private string UnFormatScript(string txt, int type)
		{
			if (txt == null)
				return txt;

			switch (type)
			{
				case (int)ScriptTypes.CS:
				case (int)ScriptTypes.VB:
					return UnFormatExtScript(txt, type);
				case (int)ScriptTypes.Wintin:
					return UnFormatWTScript(txt, type);
			}
			return UnFormatWTScript(txt, type);
		}
	
		private string UnFormatExtScript(string txt, int type)
		{
			return txt;
		}

		/// <summary>
		/// Drops every CR and LF, plus spaces or tabs at the very start or after a line break, and
		/// keeps other whitespace. Text reflowed by FormatWTScript collapses back this way, though
		/// line breaks the user typed are removed too.
		/// </summary>
		private string UnFormatWTScript(string txt, int type)
		{
			StringBuilder    res = new StringBuilder("");
			int              i = 0;
			bool             atLineStart = true;

			while (i < txt.Length) {
				switch (txt[i]) {
					case '\n':
					case '\r':
						atLineStart = true;
						break;
					case ' ':
					case '\t': // Remove prefix whitespace if on newline
						if (!atLineStart)
							res.Append(txt[i]);
						break;
					default:
						atLineStart = false; 
						res.Append(txt[i]);
						break;
				}
				i++;
			}
			
			return res.ToString();
		}
	}
}
