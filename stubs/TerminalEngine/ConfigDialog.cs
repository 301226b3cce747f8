// Stand-in for the native terminal DLL: its settings dialog, reduced to the settings the
// stand-in uses (font, font size, scrollback lines).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TerminalEngine
{
	/// <summary>
	/// The terminal settings dialog.
	/// </summary>
	public class ConfigDialog : Form
	{
		TextBox font = new TextBox();
		NumericUpDown size = new NumericUpDown();
		NumericUpDown lines = new NumericUpDown();

		public ConfigDialog(string fontName, int fontHeight, int scrollbackLines)
		{
			Text = "Terminal Settings";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(290, 135);
			font.Text = fontName;
			size.Minimum = 6;
			size.Maximum = 72;
			size.Value = Math.Max(6, Math.Min(72, fontHeight));
			lines.Minimum = 1;
			lines.Maximum = 100000;
			lines.Value = Math.Max(1, Math.Min(100000, scrollbackLines));
			Row("Font", font, 10);
			Row("Font size", size, 40);
			Row("Scrollback lines", lines, 70);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(120, 102) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(205, 102) };
			ok.Width = cancel.Width = 75;
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		void Row(string label, Control c, int y)
		{
			Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
			c.Location = new Point(120, y);
			c.Width = 160;
			Controls.Add(c);
		}

		public string FontName
		{
			get { return font.Text; }
		}

		public int FontSize
		{
			get { return (int)size.Value; }
		}

		public int ScrollbackLines
		{
			get { return (int)lines.Value; }
		}
	}
}
