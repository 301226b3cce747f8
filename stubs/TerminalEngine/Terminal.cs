// Stand-in for the native terminal DLL (a Win32 terminal emulator with a telnet back end). Its
// public methods are the entry points of the DLL's function table. It paints its screen into the
// host control, scrolls it, reports link clicks and hovers, and keeps its settings through the
// host's store callback.
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TerminalEngine
{
	/// <summary>
	/// One terminal window: screen, connection, view and settings.
	/// </summary>
	public unsafe class Terminal
	{
		const int WM_KEYDOWN = 0x100, WM_VSCROLL = 0x115, WM_MOUSEMOVE = 0x200;
		const int WM_LBUTTONDOWN = 0x201, WM_RBUTTONDOWN = 0x204, WM_MOUSEWHEEL = 0x20A;
		const int SB_LINEUP = 0, SB_LINEDOWN = 1, SB_PAGEUP = 2, SB_PAGEDOWN = 3, SB_TOP = 6, SB_BOTTOM = 7;
		const string DefaultSettings = "Default Settings";

		static uint[] palette = MakePalette();

		Callbacks cb;
		Control view;
		Screen screen = new Screen(24, 80);
		Telnet telnet;
		string host = "";
		int port;
		string termType = "";
		bool enableMxp;
		bool nullBackend;
		bool echo = true;
		bool edit = true;
		string fontName = FontFamily.GenericMonospace.Name;
		int fontHeight = 10;
		Font font;
		float cellWidth;
		int cellHeight;
		int offset;						// lines the view is scrolled back
		Link hover;

		// cmdLine "-null host" starts a terminal without a connection.
		public void Init(IntPtr hwnd, string cmdLine, int show, Callbacks cb)
		{
			this.cb = cb;
			foreach (string a in cmdLine.Split(' '))
				if (a == "-null")
					nullBackend = true;
				else if (a != "")
					host = a;
			view = Control.FromHandle(hwnd);
			view.BackColor = Colour(Attr.Default.Bg);
			view.Paint += Paint;
			view.Resize += Resize;
			if (!LoadConfig(DefaultSettings))
				Apply();
		}

		public void Cleanup()
		{
			if (telnet != null)
				telnet.Close();
			telnet = null;
			view.Paint -= Paint;
			view.Resize -= Resize;
		}

		//===============================================================================================
		// Connection

		public bool Connect(string host, int port, string termType, bool enableMxp)
		{
			this.host = host;
			this.port = port;
			this.termType = termType;
			this.enableMxp = enableMxp;
			nullBackend = false;
			return CheckConfig();
		}

		public bool CheckConfig()
		{
			return nullBackend || (host.Trim() != "" && port > 0 && port < 65536);
		}

		// Opens the connection; a connection still open is dropped first.
		public void Start()
		{
			if (telnet != null)
				telnet.Close();
			telnet = null;
			if (nullBackend)
				return;
			Telnet t = new Telnet(view, host, port, termType, enableMxp);
			t.Connected = delegate { cb.connect((void*)cb.events); };
			t.Failed = delegate(string message)
			{
				telnet = null;
				Inject("Network error: " + message + "\r\n");
				cb.disconnect((void*)cb.events);
			};
			t.Closed = delegate
			{
				telnet = null;
				cb.disconnect((void*)cb.events);
			};
			t.Data = Received;
			t.RemoteEcho = delegate(bool on) { echo = !on; };
			telnet = t;
			t.Start();
		}

		public void Disconnect()
		{
			if (telnet == null)
				return;
			telnet.Close();
			telnet = null;
			cb.disconnect((void*)cb.events);
		}

		void Received(byte[] b)
		{
			fixed (byte* p = b)
				cb.raw_text((void*)cb.events, (sbyte*)p, b.Length);
		}

		// A line typed in the program: echoed when local echo is on, sent with CR LF.
		public void Send(string s)
		{
			SendTyped(s + "\r\n");
		}

		void SendTyped(string s)
		{
			offset = 0;
			if (echo)
				Inject(s);
			if (telnet != null)
				telnet.Send(s);
		}

		public bool IsEcho()
		{
			return echo;
		}

		public bool IsEdit()
		{
			return edit;
		}

		public void SetEcho(bool echo, bool edit)
		{
			this.echo = echo;
			this.edit = edit;
		}

		//===============================================================================================
		// Screen

		public void Inject(string s)
		{
			screen.Write(s);
			view.Invalidate();
		}

		public string GetScreenLine(int n)
		{
			return screen.GetScreenLine(n);
		}

		public string GetScrollbackLine(int n)
		{
			return screen.GetScrollbackLine(n);
		}

		// The xterm palette as COLORREF (0x00BBGGRR): 16 system colours, a 6x6x6 cube, 24 greys.
		static uint[] MakePalette()
		{
			int[] sys = { 0x000000, 0xBB0000, 0x00BB00, 0xBBBB00, 0x0000BB, 0xBB00BB, 0x00BBBB, 0xBBBBBB,
				0x555555, 0xFF5555, 0x55FF55, 0xFFFF55, 0x5555FF, 0xFF55FF, 0x55FFFF, 0xFFFFFF };
			int[] level = { 0, 95, 135, 175, 215, 255 };
			uint[] p = new uint[256];
			for (int i = 0; i < 16; i++)
				p[i] = Rgb(sys[i] >> 16, (sys[i] >> 8) & 255, sys[i] & 255);
			for (int i = 16; i < 232; i++)
				p[i] = Rgb(level[(i - 16) / 36], level[(i - 16) / 6 % 6], level[(i - 16) % 6]);
			for (int i = 232; i < 256; i++)
				p[i] = Rgb(8 + (i - 232) * 10, 8 + (i - 232) * 10, 8 + (i - 232) * 10);
			return p;
		}

		static uint Rgb(int r, int g, int b)
		{
			return (uint)(r | (g << 8) | (b << 16));
		}

		public uint GetColour(int i)
		{
			return (i >= 0 && i < 256) ? palette[i] : 0;
		}

		static Color Colour(int i)
		{
			uint c = palette[i];
			return Color.FromArgb((int)(c & 255), (int)((c >> 8) & 255), (int)((c >> 16) & 255));
		}

		//===============================================================================================
		// View

		// Builds the font and fits the screen to the control.
		void Apply()
		{
			font = new Font(fontName, fontHeight);
			using (Graphics g = view.CreateGraphics())
				cellWidth = g.MeasureString(new string('M', 20), font, PointF.Empty, StringFormat.GenericTypographic).Width / 20;
			cellHeight = font.Height;
			screen.TrimScrollback();
			Resize(null, EventArgs.Empty);
		}

		void Resize(object sender, EventArgs e)
		{
			Size s = view.ClientSize;
			screen.Resize(s.Height / cellHeight, (int)(s.Width / cellWidth));
			ScrollBy(0);
		}

		void ScrollBy(int lines)
		{
			offset = Math.Max(0, Math.Min(offset + lines, screen.ScrollbackCount));
			view.Invalidate();
		}

		void Paint(object sender, PaintEventArgs e)
		{
			Rectangle r = view.ClientRectangle;
			if (r.Width <= 0 || r.Height <= 0)
				return;
			using (BufferedGraphics b = BufferedGraphicsManager.Current.Allocate(e.Graphics, r))
			{
				b.Graphics.Clear(Colour(Attr.Default.Bg));
				for (int row = 0; row < screen.Rows; row++)
				{
					Cell[] l = screen.ViewLine(row, offset);
					int c = 0;
					while (c < l.Length)
					{
						int start = c;
						while (c < l.Length && Same(l[c].A, l[start].A))
							c++;
						DrawRun(b.Graphics, l, start, c, row);
					}
				}
				b.Render(e.Graphics);
			}
		}

		static bool Same(Attr a, Attr b)
		{
			return a.Fg == b.Fg && a.Bg == b.Bg && a.Bold == b.Bold && a.Underline == b.Underline && a.Reverse == b.Reverse;
		}

		// Bold shows the basic colours in their bright form.
		void DrawRun(Graphics g, Cell[] l, int start, int end, int row)
		{
			Attr a = l[start].A;
			int fg = (a.Bold && a.Fg < 8) ? a.Fg + 8 : a.Fg;
			int bg = a.Bg;
			if (a.Reverse)
			{
				bg = fg;
				fg = a.Bg;
			}
			float x = start * cellWidth;
			float w = (end - start) * cellWidth;
			int y = row * cellHeight;
			if (bg != Attr.Default.Bg)
				using (SolidBrush br = new SolidBrush(Colour(bg)))
					g.FillRectangle(br, x, y, w, cellHeight);
			StringBuilder s = new StringBuilder(end - start);
			for (int c = start; c < end; c++)
				s.Append(l[c].Ch);
			using (SolidBrush br = new SolidBrush(Colour(fg)))
				g.DrawString(s.ToString(), font, br, x, y, StringFormat.GenericTypographic);
			if (a.Underline)
				using (Pen p = new Pen(Colour(fg)))
					g.DrawLine(p, x, y + cellHeight - 2, x + w, y + cellHeight - 2);
		}

		//===============================================================================================
		// Window messages: scrolling, mouse over links, keys typed when line editing is off

		public IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			long lp = lParam.ToInt64();
			int x = (short)(lp & 0xFFFF);
			int y = (short)((lp >> 16) & 0xFFFF);
			switch (msg)
			{
				case WM_VSCROLL:
					Scroll((int)(wParam.ToInt64() & 0xFFFF));
					break;
				case WM_MOUSEWHEEL:
					ScrollBy((short)((wParam.ToInt64() >> 16) & 0xFFFF) / 120 * 3);
					break;
				case WM_MOUSEMOVE:
					Hover(LinkAt(x, y));
					break;
				case WM_LBUTTONDOWN:
				case WM_RBUTTONDOWN:
					Click(LinkAt(x, y), msg == WM_LBUTTONDOWN);
					break;
				case WM_KEYDOWN:
					Key((int)wParam.ToInt64());
					break;
			}
			return IntPtr.Zero;
		}

		void Scroll(int action)
		{
			switch (action)
			{
				case SB_LINEUP: ScrollBy(1); break;
				case SB_LINEDOWN: ScrollBy(-1); break;
				case SB_PAGEUP: ScrollBy(screen.Rows); break;
				case SB_PAGEDOWN: ScrollBy(-screen.Rows); break;
				case SB_TOP: ScrollBy(screen.ScrollbackCount); break;
				case SB_BOTTOM: ScrollBy(-offset); break;
			}
		}

		Link LinkAt(int x, int y)
		{
			int r = y / cellHeight;
			int c = (int)(x / cellWidth);
			if (x < 0 || y < 0 || r >= screen.Rows)
				return null;
			Cell[] l = screen.ViewLine(r, offset);
			return c < l.Length ? l[c].Link : null;
		}

		static byte[] Bytes(string s)
		{
			return Encoding.UTF8.GetBytes(s + "\0");
		}

		// Entering or leaving a link reports its command and hint, or "" and "".
		void Hover(Link k)
		{
			if (k == hover)
				return;
			hover = k;
			fixed (byte* t = Bytes(k == null ? "" : k.Command), h = Bytes(k == null ? "" : k.Hint))
				cb.tooltip((void*)cb.events, (sbyte*)t, (sbyte*)h);
		}

		void Click(Link k, bool left)
		{
			if (k == null)
				return;
			fixed (byte* t = Bytes(k.Command), h = Bytes(k.Hint))
				cb.mouse_label((void*)cb.events, (sbyte*)t, (sbyte*)h, left ? 1 : 0);
		}

		// Character mode: the key goes straight to the host.
		void Key(int vk)
		{
			string s = null;
			if (vk >= 'A' && vk <= 'Z')
				s = ((char)((Control.ModifierKeys & Keys.Shift) != 0 ? vk : vk + 32)).ToString();
			else if ((vk >= '0' && vk <= '9') || vk == ' ')
				s = ((char)vk).ToString();
			else if (vk == 13)
				s = "\r\n";
			else if (vk == 8 || vk == 9 || vk == 27)
				s = ((char)vk).ToString();
			if (s != null)
				SendTyped(s);
		}

		//===============================================================================================
		// Settings, kept through the host's store: Font, FontHeight, ScrollbackLines

		int Store(string session, int command, string key, byte[] buf, int value)
		{
			fixed (byte* s = Bytes(session), k = Bytes(key), b = buf)
				return cb.managed_store((sbyte*)s, command, (sbyte*)k, (sbyte*)b, buf.Length, value, (void*)cb.store);
		}

		string ReadS(string session, string key)
		{
			byte[] buf = new byte[256];
			Store(session, 6, key, buf, 0);
			return Encoding.UTF8.GetString(buf, 0, Array.IndexOf(buf, (byte)0));
		}

		public bool SaveConfig(string session)
		{
			byte[] none = new byte[1];
			Store(session, 1, "", none, 0);
			Store(session, 2, "Font", Bytes(fontName), 0);
			Store(session, 3, "FontHeight", none, fontHeight);
			Store(session, 3, "ScrollbackLines", none, screen.ScrollbackLines);
			Store(session, 4, "", none, 0);
			return true;
		}

		// False when the store has no such session. Missing values keep the current ones.
		public bool LoadConfig(string session)
		{
			byte[] none = new byte[1];
			if (Store(session, 5, "", none, 0) == 0)
				return false;
			string f = ReadS(session, "Font");
			if (f != "")
				fontName = f;
			int h = Store(session, 7, "FontHeight", none, fontHeight);
			if (h > 0)
				fontHeight = h;
			int n = Store(session, 7, "ScrollbackLines", none, screen.ScrollbackLines);
			if (n > 0)
				screen.ScrollbackLines = n;
			Store(session, 8, "", none, 0);
			Apply();
			return true;
		}

		public bool DoConfig()
		{
			using (ConfigDialog d = new ConfigDialog(fontName, fontHeight, screen.ScrollbackLines))
			{
				if (d.ShowDialog(view) != DialogResult.OK)
					return false;
				fontName = d.FontName;
				fontHeight = d.FontSize;
				screen.ScrollbackLines = d.ScrollbackLines;
			}
			Apply();
			return true;
		}
	}
}
