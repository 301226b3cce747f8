using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Dialog for picking xterm 256-colour foreground and background colours.
	/// </summary>
	public class XtermColourChooser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		private WorkBench wb;
		long[] map;
		private System.Windows.Forms.RadioButton rbBack;
		private System.Windows.Forms.RadioButton rbFore;
		public int fCol;
		public int bCol;
		private System.Drawing.Rectangle[] zones;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// f and b are initial palette indexes (0-255); the chosen ones are read back from fCol and
		/// bCol after the dialog closes.
		/// </summary>
		public XtermColourChooser(int f, int b)
		{
			InitializeComponent();

			wb = (WorkBench)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(WorkBench));
			// The palette is read once here and is not refreshed while the dialog is open.
			map = wb.MasterPuttyControl.GetColourMap();

			this.fCol = f;
			this.bCol = b;
			// Foreground is the default target of clicks.
			this.rbFore.Checked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.rbFore = new System.Windows.Forms.RadioButton();
			this.rbBack = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(496, 262);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(84, 22);
			this.button1.TabIndex = 0;
			this.button1.Text = "OK";
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(598, 262);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(84, 22);
			this.button2.TabIndex = 1;
			this.button2.Text = "Cancel";
			// 
			// rbFore
			// 
			this.rbFore.Location = new System.Drawing.Point(500, 10);
			this.rbFore.Name = "rbFore";
			this.rbFore.Size = new System.Drawing.Size(88, 16);
			this.rbFore.TabIndex = 2;
			this.rbFore.Text = "Foreground";
			// 
			// rbBack
			// 
			this.rbBack.Location = new System.Drawing.Point(500, 36);
			this.rbBack.Name = "rbBack";
			this.rbBack.Size = new System.Drawing.Size(90, 16);
			this.rbBack.TabIndex = 3;
			this.rbBack.Text = "Background";
			// 
			// XtermColourChooser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(692, 294);
			this.Controls.Add(this.rbBack);
			this.Controls.Add(this.rbFore);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Name = "XtermColourChooser";
			this.Text = "Choose Colour";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.XtermColourChooser_MouseDown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.XtermColourChooser_Paint);
			this.ResumeLayout(false);

		}
		#endregion


		private void XtermColourChooser_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int i, j;
			int sz = 16;
			System.Drawing.Graphics g = e.Graphics;
			System.Drawing.SolidBrush b = new SolidBrush(Color.Red);
			System.Drawing.Rectangle z;
			System.Drawing.Size zz = new Size(sz, sz);
			System.Drawing.Point cp = new Point(sz, sz);
			int cl;

			// Rebuilt on every paint, so MouseDown hit-tests against the last drawn layout; a
			// click before the first paint finds zones null.
			zones = new Rectangle[256];

			// System colours 0-15 are drawn as two rows of eight.
			for(i=0; i<16; i++)
			{
				z = new Rectangle(cp, zz);
				zones[i] = z;

				cl = (int)map[i];
				// Map entries pack red in the low byte, then green, then blue; e.g. 0x0000FF gives
				// pure red.
				b.Color = Color.FromArgb(cl & 0xff, (cl>>8) & 0xff, (cl>>16) & 0xff);

				g.FillRectangle(b, z);
				cp.X += sz;
				if(i==7)
				{
					cp.Y += sz;
					cp.X = sz;
				}
			}
			// Leave one empty row between sections.
			cp.Y += sz*2;
			cp.X = sz;
			for(i=16; i<16+36; i++)
			{
				for(j=0; j<6; j++)
				{
					// Slot j of row i holds colour i+36*j, so each of the six blocks is one
					// 36-colour slab, drawn 7 squares apart so blocks are 6 wide plus a one-square
					// gap.
					z = new Rectangle(new Point(cp.X + j*sz*7, cp.Y), zz);
					zones[i+36*j] = z;

					cl = (int)map[i+36*j];
					b.Color = Color.FromArgb(cl & 0xff, (cl>>8) & 0xff, (cl>>16) & 0xff);

					g.FillRectangle(b, z);
				}
				// Row break after every sixth colour: i=21 is the sixth (16..21), then 27, 33 and
				// so on, giving 6 rows of 6 per block.
				if((i-21)%6!=0)
					cp.X += sz;
				else
				{
					cp.Y += sz;
					cp.X = sz;
				}
			}

			cp.Y += sz*2;
			cp.X = sz;
			// Grey ramp 232-255 as a single row of 24 squares.
			for(i=232; i<256; i++)
			{
				z = new Rectangle(cp, zz);
				zones[i] = z;

				cl = (int)map[i];
				b.Color = Color.FromArgb(cl & 0xff, (cl>>8) & 0xff, (cl>>16) & 0xff);

				g.FillRectangle(b, z);
				cp.X += sz;
			}
			// Sample box sits to the right of the grey row, filled with the background colour and
			// lettered in the foreground colour.
			System.Drawing.Rectangle z2 = new Rectangle(cp.X+100, cp.Y, 100, 2*sz);
			// fCol and bCol index map directly, so they must lie in 0-255.
			cl = (int)map[bCol];
			b.Color = Color.FromArgb(cl & 0xff, (cl>>8) & 0xff, (cl>>16) & 0xff);

			g.FillRectangle(b, z2);

			System.Drawing.Font f = new Font("Arial", 16);
			System.Drawing.StringFormat sf = new StringFormat();
			cl = (int)map[fCol];
			b.Color = Color.FromArgb(cl & 0xff, (cl>>8) & 0xff, (cl>>16) & 0xff);
			g.DrawString("Sample", f, b, z2, sf);
			sf.Dispose();
			f.Dispose();
			b.Dispose();
		}

		private void XtermColourChooser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// First zone containing the point wins; a click outside every zone changes nothing but
			// still repaints.
			for(int i=0; i<256; i++)
				if(zones[i].Contains(e.X, e.Y))
				{
					if(rbFore.Checked)
						this.fCol = i;
					else
						this.bCol = i;
					break;
				}
			this.Invalidate();
		}
	}
}
