// Stand-in for the HTML document object of the browser control: holds the parsed page,
// takes written HTML, and hands clicks to the sinks advised on its connection point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using HtmlAgilityPack;

namespace mshtml
{
	/// <summary>
	/// A document: the page's DOM, one wrapper object per element, and the event connection point.
	/// </summary>
	public class HTMLDocumentClass : IHTMLDocument2, UCOMIConnectionPointContainer
	{
		private HtmlDocument dom = new HtmlDocument();
		private Dictionary<HtmlNode, HTMLElementClass> elements = new Dictionary<HtmlNode, HTMLElementClass>();
		private StringBuilder written;
		private HTMLConnectionPoint connectionPoint;

		// called whenever the page changes so that its view can be redrawn
		internal event EventHandler Changed;

		internal HTMLDocumentClass(string html)
		{
			connectionPoint = new HTMLConnectionPoint(this);
			dom.LoadHtml(html);
		}

		internal HtmlDocument Dom {
			get { return dom; }
		}

		// the one wrapper of an element node (td and th are table cells)
		internal HTMLElementClass Wrap(HtmlNode node)
		{
			HTMLElementClass el;
			if (!elements.TryGetValue(node, out el)) {
				if (node.Name == "td" || node.Name == "th") el = new HTMLTableCellClass(this, node);
				else el = new HTMLElementClass(this, node);
				elements[node] = el;
			}
			return el;
		}

		internal void OnChanged()
		{
			if (Changed != null) Changed(this, EventArgs.Empty);
		}

		// hand a click on an element to every advised sink
		internal void Click(HTMLElementClass element)
		{
			connectionPoint.Click(new HTMLEventObj(element));
		}

		// IHTMLDocument2
		public IHTMLElementCollection all {
			get {
				ArrayList list = new ArrayList();
				foreach (HtmlNode node in dom.DocumentNode.Descendants()) {
					if (node.NodeType == HtmlNodeType.Element) list.Add(Wrap(node));
				}
				return new HTMLElementCollection(list);
			}
		}

		public void clear()
		{
			written = null;
			dom.LoadHtml("");
			elements.Clear();
			OnChanged();
		}

		public void writeln(params object[] psarray)
		{
			if (written == null) written = new StringBuilder();
			foreach (object o in psarray) written.Append(o);
			written.Append("\n");
		}

		public void close()
		{
			if (written == null) return;
			dom.LoadHtml(written.ToString());
			written = null;
			elements.Clear();
			OnChanged();
		}

		// UCOMIConnectionPointContainer
		public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
		{
			throw new NotSupportedException("EnumConnectionPoints");
		}

		public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
		{
			ppCP = (riid == typeof(HTMLDocumentEvents2).GUID) ? connectionPoint : null;
		}
	}

	/// <summary>
	/// The document's connection point for HTMLDocumentEvents2 sinks.
	/// </summary>
	internal class HTMLConnectionPoint : UCOMIConnectionPoint
	{
		private HTMLDocumentClass document;
		private Dictionary<int, object> sinks = new Dictionary<int, object>();
		private int nextCookie = 1;

		internal HTMLConnectionPoint(HTMLDocumentClass document)
		{
			this.document = document;
		}

		internal void Click(IHTMLEventObj e)
		{
			foreach (object sink in new List<object>(sinks.Values)) ((HTMLDocumentEvents2)sink).onclick(e);
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			pIID = typeof(HTMLDocumentEvents2).GUID;
		}

		public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
		{
			ppCPC = document;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = nextCookie++;
			sinks[pdwCookie] = pUnkSink;
		}

		public void Unadvise(int dwCookie)
		{
			sinks.Remove(dwCookie);
		}

		public void EnumConnections(out UCOMIEnumConnections ppEnum)
		{
			throw new NotSupportedException("EnumConnections");
		}
	}
}
