/*
 * Shows the terminal's 256 palette entries as clickable squares so the user can pick a foreground
 * and a background index. The constructor copies the palette from the workbench service. Each
 * Paint lays out and fills the squares, stores their rectangles in zones and draws a sample of the
 * current pair. MouseDown hit-tests those rectangles, sets foreground or background according to
 * the radio buttons, and repaints.
 */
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
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private WorkBench workbench;
		/// <summary>
		/// Palette read once at construction; the Paint handler takes red from the low byte of each
		/// entry, green from the next and blue from the third.
		/// </summary>
		long[] colourMap;
		private System.Windows.Forms.RadioButton rbBack;
		private System.Windows.Forms.RadioButton rbFore;
		public int foreground;
		public int background;
		/// <summary>
		/// Screen rectangle for each palette index, rebuilt on every Paint and hit-tested by
		/// MouseDown, so clicks always match the squares last drawn.
		/// </summary>
		private System.Drawing.Rectangle[] zones;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// foreground and background are initial palette indexes (0-255); the chosen ones are read
		/// back from foreground and background after the dialog closes.
		/// </summary>
		public XtermColourChooser(int foreground, int background)
		{
			InitializeComponent();

			workbench = (WorkBench)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(WorkBench));
			colourMap = workbench.MasterPuttyControl.GetColourMap();

			this.foreground = foreground;
			this.background = background;
			// Clicks set the foreground until the user switches to Background.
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
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.rbFore = new System.Windows.Forms.RadioButton();
			this.rbBack = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(496, 262);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(84, 22);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(598, 262);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(84, 22);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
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
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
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
			int squareSize = 16;
			System.Drawing.Graphics g = e.Graphics;
			System.Drawing.SolidBrush brush = new SolidBrush(Color.Red);
			System.Drawing.Rectangle zone;
			System.Drawing.Size square = new Size(squareSize, squareSize);
			System.Drawing.Point corner = new Point(squareSize, squareSize);
			int colour;

			zones = new Rectangle[256];

			// Indexes 0-15 go in two rows of eight, 16 pixels in from the corner; after index 7
			// the corner wraps to the next row.
			for(i=0; i<16; i++)
			{
				zone = new Rectangle(corner, square);
				zones[i] = zone;

				colour = (int)colourMap[i];
				brush.Color = Color.FromArgb(colour & 0xff, (colour>>8) & 0xff, (colour>>16) & 0xff);

				g.FillRectangle(brush, zone);
				corner.X += squareSize;
				if(i==7)
				{
					corner.Y += squareSize;
					corner.X = squareSize;
				}
			}
			corner.Y += squareSize*2;
			corner.X = squareSize;
			// Indexes 16-231 form six 6x6 blocks side by side: j picks the block (index i+36*j)
			// and shifts it 7 squares right, so block 1 starts 112 pixels after block 0. (i-21)%6
			// is zero at 21, 27 and so on, so each row holds six indexes, for example 16-21 and
			// then 22-27.
			for(i=16; i<16+36; i++)
			{
				for(j=0; j<6; j++)
				{
					zone = new Rectangle(new Point(corner.X + j*squareSize*7, corner.Y), square);
					zones[i+36*j] = zone;

					colour = (int)colourMap[i+36*j];
					brush.Color = Color.FromArgb(colour & 0xff, (colour>>8) & 0xff, (colour>>16) & 0xff);

					g.FillRectangle(brush, zone);
				}
				if((i-21)%6!=0)
					corner.X += squareSize;
				else
				{
					corner.Y += squareSize;
					corner.X = squareSize;
				}
			}

			corner.Y += squareSize*2;
			corner.X = squareSize;
			// The last 24 indexes, 232-255, go in a single row.
			for(i=232; i<256; i++)
			{
				zone = new Rectangle(corner, square);
				zones[i] = zone;

				colour = (int)colourMap[i];
				brush.Color = Color.FromArgb(colour & 0xff, (colour>>8) & 0xff, (colour>>16) & 0xff);

				g.FillRectangle(brush, zone);
				corner.X += squareSize;
			}
			// The sample box sits 100 pixels right of the end of that row and is two squares high;
			// it is filled with the background colour, and the word is drawn over it in the
			// foreground colour.
			System.Drawing.Rectangle sampleBox = new Rectangle(corner.X+100, corner.Y, 100, 2*squareSize);
			// foreground and background index colourMap directly, so they must lie in 0-255.
			colour = (int)colourMap[background];
			brush.Color = Color.FromArgb(colour & 0xff, (colour>>8) & 0xff, (colour>>16) & 0xff);

			g.FillRectangle(brush, sampleBox);

			System.Drawing.Font font = new Font("Arial", 16);
			System.Drawing.StringFormat format = new StringFormat();
			colour = (int)colourMap[foreground];
			brush.Color = Color.FromArgb(colour & 0xff, (colour>>8) & 0xff, (colour>>16) & 0xff);
			g.DrawString("Sample", font, brush, sampleBox, format);
			format.Dispose();
			font.Dispose();
			brush.Dispose();
		}

		private void XtermColourChooser_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The first square containing the click wins; a click outside every square changes
			// nothing but still repaints.
			for(int i=0; i<256; i++)
				if(zones[i].Contains(e.X, e.Y))
				{
					if(rbFore.Checked)
						this.foreground = i;
					else
						this.background = i;
					break;
				}
			this.Invalidate();
		}
	}
}
