// Stand-in for the native terminal DLL: the terminal screen. A grid of cells with a scrollback,
// written through an ANSI parser that also reads the program's link markup
// (ESC[90m command ESC[91m name ESC[92m hint ESC[93m text ESC[94m).
using System;
using System.Collections.Generic;
using System.Text;

namespace TerminalEngine
{
	/// <summary>
	/// Display attributes: palette indexes and styles.
	/// </summary>
	public struct Attr
	{
		public byte Fg;
		public byte Bg;
		public bool Bold;
		public bool Underline;
		public bool Reverse;

		public static readonly Attr Default = new Attr { Fg = 7, Bg = 0 };
	}

	/// <summary>
	/// A link written with the link markup: what a click sends and the hint it shows.
	/// </summary>
	public class Link
	{
		public string Command;
		public string Name;
		public string Hint;
	}

	/// <summary>
	/// One character cell.
	/// </summary>
	public struct Cell
	{
		public char Ch;
		public Attr A;
		public Link Link;

		public static readonly Cell Blank = new Cell { Ch = ' ', A = Attr.Default };
	}

	/// <summary>
	/// The screen rows (top first), the scrollback (oldest first) and the cursor.
	/// </summary>
	public class Screen
	{
		public int Rows;
		public int Cols;
		public int ScrollbackLines = 2000;
		Cell[][] lines;
		List<Cell[]> scrollback = new List<Cell[]>();
		int row, col;
		bool wrapPending;
		int savedRow, savedCol;
		Attr attr = Attr.Default;
		Attr savedAttr = Attr.Default;

		int state;						// 0 text, 1 after ESC, 2 in a CSI sequence
		StringBuilder csi = new StringBuilder();
		int capture;					// 0 none, else which link part hidden text goes to
		StringBuilder[] parts = { null, new StringBuilder(), new StringBuilder(), new StringBuilder() };
		Link link;

		public Screen(int rows, int cols)
		{
			Rows = rows;
			Cols = cols;
			lines = new Cell[rows][];
			for (int r = 0; r < rows; r++)
				lines[r] = NewLine(cols);
		}

		static Cell[] NewLine(int cols)
		{
			Cell[] l = new Cell[cols];
			for (int c = 0; c < cols; c++)
				l[c] = Cell.Blank;
			return l;
		}

		public int ScrollbackCount
		{
			get { return scrollback.Count; }
		}

		// Row r of the view (0 = top) when it is scrolled back by offset lines.
		public Cell[] ViewLine(int r, int offset)
		{
			int i = scrollback.Count + r - offset;
			if (i < scrollback.Count)
				return i >= 0 ? scrollback[i] : new Cell[0];
			return lines[i - scrollback.Count];
		}

		static string Text(Cell[] l)
		{
			StringBuilder s = new StringBuilder(l.Length);
			foreach (Cell c in l)
				s.Append(c.Ch);
			return s.ToString().TrimEnd(' ');
		}

		// 1 is the bottom row, counting upward; null past the top.
		public string GetScreenLine(int n)
		{
			if (n < 1 || n > Rows)
				return null;
			return Text(lines[Rows - n]);
		}

		// -1 is the newest scrollback line, counting back; null past the oldest.
		public string GetScrollbackLine(int n)
		{
			if (n > -1 || -n > scrollback.Count)
				return null;
			return Text(scrollback[scrollback.Count + n]);
		}

		/// <summary>
		/// Shrinking drops blank rows below the cursor first and moves the rest from the top into
		/// the scrollback; growing brings lines back from the scrollback, then adds blank rows.
		/// A narrower width keeps the cells past it, so a line is whole again when it widens.
		/// </summary>
		public void Resize(int rows, int cols)
		{
			rows = Math.Max(rows, 1);
			cols = Math.Max(cols, 1);
			if (rows == Rows && cols == Cols)
				return;
			List<Cell[]> l = new List<Cell[]>(lines);
			while (l.Count > rows && l.Count - 1 > row && Text(l[l.Count - 1]) == "")
				l.RemoveAt(l.Count - 1);
			while (l.Count > rows)
			{
				PushScrollback(l[0]);
				l.RemoveAt(0);
				row--;
			}
			while (l.Count < rows && scrollback.Count > 0)
			{
				l.Insert(0, scrollback[scrollback.Count - 1]);
				scrollback.RemoveAt(scrollback.Count - 1);
				row++;
			}
			while (l.Count < rows)
				l.Add(NewLine(cols));
			for (int r = 0; r < l.Count; r++)
				if (l[r].Length < cols)
				{
					Cell[] n = NewLine(cols);
					Array.Copy(l[r], n, l[r].Length);
					l[r] = n;
				}
			lines = l.ToArray();
			Rows = rows;
			Cols = cols;
			row = Math.Max(0, Math.Min(row, rows - 1));
			col = Math.Min(col, cols - 1);
			wrapPending = false;
		}

		public void TrimScrollback()
		{
			if (scrollback.Count > ScrollbackLines)
				scrollback.RemoveRange(0, scrollback.Count - ScrollbackLines);
		}

		void PushScrollback(Cell[] l)
		{
			scrollback.Add(l);
			TrimScrollback();
		}

		void LineFeed()
		{
			wrapPending = false;
			if (row < Rows - 1)
			{
				row++;
				return;
			}
			PushScrollback(lines[0]);
			Array.Copy(lines, 1, lines, 0, Rows - 1);
			lines[Rows - 1] = NewLine(Cols);
		}

		void Put(char c)
		{
			if (capture != 0)
			{
				parts[capture].Append(c);
				return;
			}
			if (wrapPending)
			{
				col = 0;
				LineFeed();
			}
			lines[row][col] = new Cell { Ch = c, A = attr, Link = link };
			if (col == Cols - 1)
				wrapPending = true;
			else
				col++;
		}

		public void Write(string s)
		{
			foreach (char c in s)
			{
				switch (state)
				{
					case 0:
						if (c == '\x1B')
							state = 1;
						else if (c < ' ')
							Control(c);
						else if (c != '\x7F')
							Put(c);
						break;
					case 1:
						state = 0;
						if (c == '[')
						{
							csi.Length = 0;
							state = 2;
						}
						else if (c == '7')
							SaveCursor();
						else if (c == '8')
							RestoreCursor();
						break;
					default:
						if (c >= '@' && c <= '~')
						{
							Csi(c, csi.ToString());
							state = 0;
						}
						else
							csi.Append(c);
						break;
				}
			}
		}

		void Control(char c)
		{
			switch (c)
			{
				case '\r':
					col = 0;
					wrapPending = false;
					break;
				case '\n':
				case '\v':
				case '\f':
					LineFeed();
					break;
				case '\b':
					if (col > 0)
						col--;
					wrapPending = false;
					break;
				case '\t':
					col = Math.Min(Cols - 1, (col / 8 + 1) * 8);
					break;
			}
		}

		void SaveCursor()
		{
			savedRow = row;
			savedCol = col;
		}

		void RestoreCursor()
		{
			row = Math.Min(savedRow, Rows - 1);
			col = Math.Min(savedCol, Cols - 1);
			wrapPending = false;
		}

		void Erase(int r, int from, int to)
		{
			if (to == Cols)
				to = lines[r].Length;
			for (int c = from; c < to; c++)
				lines[r][c] = Cell.Blank;
		}

		// Private sequences (ESC[?...) and unknown finals, ESC[nz among them, are ignored.
		void Csi(char final, string p)
		{
			if (p.Length > 0 && (p[0] < '0' || p[0] > ';'))
				return;
			string[] ps = p.Split(';');
			int[] a = new int[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				int.TryParse(ps[i], out a[i]);
			int n = Math.Max(a[0], 1);
			wrapPending = wrapPending && final == 'm';
			switch (final)
			{
				case 'A':
					row = Math.Max(row - n, 0);
					break;
				case 'B':
					row = Math.Min(row + n, Rows - 1);
					break;
				case 'C':
					col = Math.Min(col + n, Cols - 1);
					break;
				case 'D':
					col = Math.Max(col - n, 0);
					break;
				case 'H':
				case 'f':
					row = Math.Min(n, Rows) - 1;
					col = a.Length > 1 ? Math.Min(Math.Max(a[1], 1), Cols) - 1 : 0;
					break;
				case 'J':
					if (a[0] == 0)
						Erase(row, col, Cols);
					else if (a[0] == 1)
						Erase(row, 0, col + 1);
					for (int r = 0; r < Rows; r++)
						if (a[0] == 2 || (a[0] == 0 && r > row) || (a[0] == 1 && r < row))
							Erase(r, 0, Cols);
					break;
				case 'K':
					Erase(row, a[0] == 0 ? col : 0, a[0] == 1 ? col + 1 : Cols);
					break;
				case 'm':
					Sgr(a);
					break;
				case 's':
					SaveCursor();
					break;
				case 'u':
					RestoreCursor();
					break;
			}
		}

		/// <summary>
		/// SGR, with the program's own codes: 90-94 link markup, 95-97 bright colours, 98 saves
		/// and 99 restores the attributes.
		/// </summary>
		void Sgr(int[] a)
		{
			for (int i = 0; i < a.Length; i++)
			{
				int p = a[i];
				if (p >= 30 && p <= 37)
					attr.Fg = (byte)(p - 30);
				else if (p >= 40 && p <= 47)
					attr.Bg = (byte)(p - 40);
				else if (p >= 95 && p <= 97)
					attr.Fg = (byte)(p - 95 + 13);
				else if (p >= 100 && p <= 107)
					attr.Bg = (byte)(p - 100 + 8);
				else if ((p == 38 || p == 48) && i + 2 < a.Length && a[i + 1] == 5)
				{
					if (p == 38)
						attr.Fg = (byte)a[i + 2];
					else
						attr.Bg = (byte)a[i + 2];
					i += 2;
				}
				else
					switch (p)
					{
						case 0: attr = Attr.Default; break;
						case 1: attr.Bold = true; break;
						case 4: attr.Underline = true; break;
						case 7: attr.Reverse = true; break;
						case 22: attr.Bold = false; break;
						case 24: attr.Underline = false; break;
						case 27: attr.Reverse = false; break;
						case 39: attr.Fg = Attr.Default.Fg; break;
						case 49: attr.Bg = Attr.Default.Bg; break;
						case 90:
							for (int k = 1; k < 4; k++)
								parts[k].Length = 0;
							link = null;
							capture = 1;
							break;
						case 91: capture = 2; break;
						case 92: capture = 3; break;
						case 93:
							capture = 0;
							link = new Link { Command = parts[1].ToString(), Name = parts[2].ToString(), Hint = parts[3].ToString() };
							break;
						case 94:
							capture = 0;
							link = null;
							break;
						case 98: savedAttr = attr; break;
						case 99: attr = savedAttr; break;
					}
			}
		}
	}
}
