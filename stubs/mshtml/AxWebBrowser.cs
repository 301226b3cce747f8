// Stand-in for the web browser control and its DocumentComplete event: a plain control that
// loads a page (a file, or the HTML written into its document), draws the page's text and
// hands a click on a piece of text to the document's advised sinks as a click on its element.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HtmlAgilityPack;
using mshtml;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	/// <summary>
	/// Arguments of DocumentComplete: the document and the address it was loaded from.
	/// </summary>
	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object pDisp;
		public object uRL;

		public DWebBrowserEvents2_DocumentCompleteEvent(object pDisp, object uRL)
		{
			this.pDisp = pDisp;
			this.uRL = uRL;
		}
	}

	/// <summary>
	/// The browser control: one document at a time, shown as wrapped text (tables as rows of cells).
	/// </summary>
	public class AxWebBrowser : Control, ISupportInitialize
	{
		// a piece of text drawn at a place, and the node it belongs to
		private class TextRun
		{
			public string Text;
			public PointF Location;
			public RectangleF Bounds;
			public Font Font;
			public Color Color;
			public HtmlNode Owner;
		}

		private struct TextStyle
		{
			public Color Color;
			public FontStyle FontStyle;
		}

		private HTMLDocumentClass document;
		private string location = "";
		private bool completePending;

		private List<TextRun> runs = new List<TextRun>();
		private bool laidOut;
		private Color pageBack = Color.White;
		private Dictionary<FontStyle, Font> fonts = new Dictionary<FontStyle, Font>();
		private StringFormat format = StringFormat.GenericTypographic;
		private float x, y, left, right, lineHeight;

		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxWebBrowser()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			SetDocument(new HTMLDocumentClass(""));
		}

		/// <summary>
		/// Kept as set from the form's resources; this control has no other state to restore.
		/// </summary>
		public AxHost.State OcxState { get; set; }

		public object Document {
			get { return document; }
		}

		public void BeginInit() {}

		public void EndInit() {}

		/// <summary>
		/// Loads a new document from a file path or file: address (anything else gives an empty page).
		/// DocumentComplete follows once the UI thread's messages are processed, as it does for a real load
		/// (once the control has a window, if it is not on the UI thread).
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			location = URL;
			SetDocument(new HTMLDocumentClass(ReadPage(URL)));
			if (IsHandleCreated) BeginInvoke(new MethodInvoker(OnDocumentComplete));
			else if (System.Threading.SynchronizationContext.Current != null) System.Threading.SynchronizationContext.Current.Post(delegate { OnDocumentComplete(); }, null);
			else completePending = true;
		}

		private static string ReadPage(string url)
		{
			string path = url;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile) path = uri.LocalPath;
			return File.Exists(path) ? File.ReadAllText(path) : "";
		}

		private void SetDocument(HTMLDocumentClass doc)
		{
			document = doc;
			document.Changed += new EventHandler(DocumentChanged);
			DocumentChanged(document, EventArgs.Empty);
		}

		private void DocumentChanged(object sender, EventArgs e)
		{
			laidOut = false;
			Invalidate();
		}

		private void OnDocumentComplete()
		{
			if (DocumentComplete != null) DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(document, location));
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (completePending) {
				completePending = false;
				BeginInvoke(new MethodInvoker(OnDocumentComplete));
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			laidOut = false;
			base.OnSizeChanged(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!laidOut) LayOutPage(e.Graphics);
			e.Graphics.Clear(pageBack);
			foreach (TextRun r in runs) {
				using (Brush b = new SolidBrush(r.Color)) e.Graphics.DrawString(r.Text, r.Font, b, r.Location, format);
				// drawn by hand: text drawing under Mono leaves out the underline
				if (r.Font.Underline) {
					using (Pen p = new Pen(r.Color)) e.Graphics.DrawLine(p, r.Bounds.Left, r.Bounds.Bottom - 2, r.Bounds.Right, r.Bounds.Bottom - 2);
				}
			}
			base.OnPaint(e);
		}

		// a click on a piece of text is a click on the element holding it
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (!laidOut) {
				using (Graphics g = CreateGraphics()) LayOutPage(g);
			}
			foreach (TextRun r in runs) {
				if (r.Bounds.Contains(e.X, e.Y) && r.Owner.NodeType == HtmlNodeType.Element) {
					document.Click(document.Wrap(r.Owner));
					return;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				foreach (Font f in fonts.Values) f.Dispose();
				fonts.Clear();
			}
			base.Dispose(disposing);
		}

		// lay the page's text out in lines across the control's width
		private void LayOutPage(Graphics g)
		{
			runs.Clear();
			TextStyle style = new TextStyle();
			style.Color = Color.Black;
			pageBack = Color.White;
			HtmlNode body = document.Dom.DocumentNode.SelectSingleNode("//body");
			if (body != null) {
				pageBack = ParseColor(body.GetAttributeValue("bgcolor", null), pageBack);
				style.Color = ParseColor(body.GetAttributeValue("text", null), style.Color);
			}
			lineHeight = Font.Height;
			left = 2;
			right = Math.Max(ClientSize.Width - 2, left + 1);
			x = left;
			y = 2;
			LayOutNode(g, document.Dom.DocumentNode, style);
			laidOut = true;
		}

		private void LayOutNode(Graphics g, HtmlNode node, TextStyle style)
		{
			if (node.NodeType == HtmlNodeType.Text) {
				LayOutText(g, (HtmlTextNode)node, style);
				return;
			}
			if (node.NodeType == HtmlNodeType.Comment) return;
			switch (node.Name) {
				case "head": case "script": case "style": case "title":
					return;
				case "br":
					NewLine(true);
					return;
				case "table":
					LayOutTable(g, node, style);
					return;
				case "b": case "strong":
					style.FontStyle |= FontStyle.Bold;
					break;
				case "i": case "em":
					style.FontStyle |= FontStyle.Italic;
					break;
				case "u":
					style.FontStyle |= FontStyle.Underline;
					break;
				case "font":
					style.Color = ParseColor(node.GetAttributeValue("color", null), style.Color);
					break;
			}
			bool block = IsBlock(node.Name);
			if (block) NewLine(false);
			foreach (HtmlNode child in node.ChildNodes) LayOutNode(g, child, style);
			if (block) NewLine(false);
		}

		private static bool IsBlock(string name)
		{
			switch (name) {
				case "p": case "div": case "tr": case "ul": case "ol": case "li": case "pre": case "hr": case "blockquote":
				case "h1": case "h2": case "h3": case "h4": case "h5": case "h6":
					return true;
			}
			return false;
		}

		// words are placed one after another and wrap at the right edge
		private void LayOutText(Graphics g, HtmlTextNode node, TextStyle style)
		{
			string text = HtmlEntity.DeEntitize(node.Text);
			if (text.Length == 0) return;
			Font font = FontFor(style.FontStyle);
			float space = g.MeasureString("x x", font, PointF.Empty, format).Width - g.MeasureString("xx", font, PointF.Empty, format).Width;
			if (char.IsWhiteSpace(text[0]) && x > left) x += space;
			string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < words.Length; i++) {
				float w = g.MeasureString(words[i], font, PointF.Empty, format).Width;
				if (x + w > right && x > left) NewLine(false);
				TextRun r = new TextRun();
				r.Text = words[i];
				r.Location = new PointF(x, y);
				r.Bounds = new RectangleF(x, y, w, lineHeight);
				r.Font = font;
				r.Color = style.Color;
				r.Owner = node.ParentNode;
				runs.Add(r);
				x += w;
				if (i < words.Length - 1 || char.IsWhiteSpace(text[text.Length - 1])) x += space;
			}
		}

		// each row of the table on its own line(s), its cells side by side in equal columns
		private void LayOutTable(Graphics g, HtmlNode table, TextStyle style)
		{
			NewLine(false);
			List<List<HtmlNode>> rows = new List<List<HtmlNode>>();
			CollectRows(table, rows);
			int cols = 1;
			foreach (List<HtmlNode> row in rows) cols = Math.Max(cols, row.Count);
			float tableLeft = left, tableRight = right;
			float cellWidth = (tableRight - tableLeft) / cols;
			foreach (List<HtmlNode> row in rows) {
				float top = y, bottom = y + lineHeight;
				for (int i = 0; i < row.Count; i++) {
					left = tableLeft + i * cellWidth;
					right = Math.Max(left + cellWidth - 4, left + 1);
					x = left;
					y = top;
					LayOutNode(g, row[i], style);
					bottom = Math.Max(bottom, x > left ? y + lineHeight : y);
				}
				y = bottom;
			}
			left = tableLeft;
			right = tableRight;
			x = left;
		}

		private static void CollectRows(HtmlNode node, List<List<HtmlNode>> rows)
		{
			foreach (HtmlNode child in node.ChildNodes) {
				if (child.Name == "tr") {
					List<HtmlNode> cells = new List<HtmlNode>();
					foreach (HtmlNode c in child.ChildNodes) {
						if (c.Name == "td" || c.Name == "th") cells.Add(c);
					}
					rows.Add(cells);
				} else if (child.NodeType == HtmlNodeType.Element && child.Name != "table") {
					CollectRows(child, rows);
				}
			}
		}

		private void NewLine(bool always)
		{
			if (always || x > left) y += lineHeight;
			x = left;
		}

		private Font FontFor(FontStyle fs)
		{
			Font f;
			if (!fonts.TryGetValue(fs, out f)) {
				f = new Font(Font, fs);
				fonts[fs] = f;
			}
			return f;
		}

		private static Color ParseColor(string s, Color fallback)
		{
			if (string.IsNullOrEmpty(s)) return fallback;
			try {
				return ColorTranslator.FromHtml(s);
			} catch {
				return fallback;
			}
		}
	}
}
