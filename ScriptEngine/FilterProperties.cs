/*
 * Lets the user edit a filter's window name and filter text. The constructor loads both values
 * from the Filter, and every edit re-runs CheckValid to enable or disable OK. The OK click writes
 * any changes back through the Filter and records them in public fields the caller can read
 * afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ScriptEngine
{
	public class FilterProperties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelFilter;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TextBox tbFilter;
		private System.Windows.Forms.TextBox tbTitle;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private Filter filter;
		/// <summary>
		/// Set only when OK changes the value, so null means unchanged.
		/// </summary>
		public string filterText;
		/// <summary>
		/// Like filterText, this is set only when OK renames the filter; otherwise it stays null.
		/// </summary>
		public string titleText;
		private System.ComponentModel.Container components = null;

		public FilterProperties(Filter _filter)
		{
			InitializeComponent();
			// The filter must be assigned before the text boxes are filled, because setting their
			// text fires CheckValid, which reads filter.
			filter				= _filter;
			tbTitle.Text		= filter.title;
			tbFilter.Text		= filter.GetFilter();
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

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FilterProperties));
			this.tbFilter = new System.Windows.Forms.TextBox();
			this.tbTitle = new System.Windows.Forms.TextBox();
			this.labelFilter = new System.Windows.Forms.Label();
			this.labelTitle = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// tbFilter
			// 
			this.tbFilter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbFilter.Location = new System.Drawing.Point(6, 72);
			this.tbFilter.Name = "tbFilter";
			this.tbFilter.Size = new System.Drawing.Size(276, 20);
			this.tbFilter.TabIndex = 6;
			this.tbFilter.Text = "";
			this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
			// 
			// tbTitle
			// 
			this.tbTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tbTitle.Location = new System.Drawing.Point(6, 24);
			this.tbTitle.Name = "tbTitle";
			this.tbTitle.Size = new System.Drawing.Size(276, 20);
			this.tbTitle.TabIndex = 5;
			this.tbTitle.Text = "";
			this.tbTitle.TextChanged += new System.EventHandler(this.tbTitle_TextChanged);
			// 
			// labelFilter
			// 
			this.labelFilter.Location = new System.Drawing.Point(6, 56);
			this.labelFilter.Name = "labelFilter";
			this.labelFilter.Size = new System.Drawing.Size(168, 16);
			this.labelFilter.TabIndex = 4;
			this.labelFilter.Text = "Filter";
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(6, 8);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(168, 16);
			this.labelTitle.TabIndex = 3;
			this.labelTitle.Text = "Window Name";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(210, 102);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(72, 24);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(130, 102);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(72, 24);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// FilterProperties
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(290, 133);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tbFilter);
			this.Controls.Add(this.tbTitle);
			this.Controls.Add(this.labelFilter);
			this.Controls.Add(this.labelTitle);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FilterProperties";
			this.Text = "Filter Properties";
			this.ResumeLayout(false);

		}

		private void tbFilter_TextChanged(object sender, System.EventArgs e)
		{
			CheckValid();
		}

		private void tbTitle_TextChanged(object sender, System.EventArgs e)
		{
			CheckValid();
		}

		private void CheckValid()
		{
			bool valid = true;

			if ( tbFilter.Text == "") valid = false;
			// An unchanged title skips the lookup, so a filter can keep its own name; a new title
			// must be non-empty and not already in the title table.
			if ( tbTitle.Text != filter.title )
			{
				Hashtable titles = filter.GetFilterTitles();

				// A title already in the table blocks OK; for example, renaming to a name another
				// filter uses disables OK.
				if ( titles[tbTitle.Text] != null || tbTitle.Text == "") valid = false;
			}

			buttonOK.Enabled = valid;
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Retyping the original text counts as unchanged, so filterText stays null.
			if ( tbFilter.Text != filter.GetFilter() )
			{
				// The filter is saved under the old title before any rename, since the rename
				// moves that title.
				filter.SetFilter(filter.title, tbFilter.Text);
				filterText = tbFilter.Text;
			}
			if ( tbTitle.Text != filter.title )
			{
				filter.RenameFilter(filter.title, tbTitle.Text);
				titleText = tbTitle.Text;
			}
		}
	}
}
