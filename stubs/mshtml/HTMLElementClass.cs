// Stand-in for the element objects of the HTML document object model: a plain element,
// a table cell whose innerHTML can be replaced, the element collection and the event object.
using System;
using System.Collections;
using HtmlAgilityPack;

namespace mshtml
{
	/// <summary>
	/// An element of a document, wrapping its parsed node.
	/// </summary>
	public class HTMLElementClass : IHTMLElement
	{
		internal HTMLDocumentClass document;
		internal HtmlNode node;

		internal HTMLElementClass(HTMLDocumentClass document, HtmlNode node)
		{
			this.document = document;
			this.node = node;
		}

		// the attribute's value, or null when the element has no such attribute (names ignore case)
		public object getAttribute(string strAttributeName, int lFlags)
		{
			HtmlAttribute a = node.Attributes[strAttributeName.ToLowerInvariant()];
			return a == null ? null : a.DeEntitizeValue;
		}

		public IHTMLElement parentElement {
			get {
				HtmlNode p = node.ParentNode;
				return (p == null || p.NodeType != HtmlNodeType.Element) ? null : document.Wrap(p);
			}
		}
	}

	/// <summary>
	/// A table cell (td or th).
	/// </summary>
	public class HTMLTableCellClass : HTMLElementClass
	{
		internal HTMLTableCellClass(HTMLDocumentClass document, HtmlNode node) : base(document, node)
		{
		}

		public string innerHTML {
			get { return node.InnerHtml; }
			set {
				node.InnerHtml = value;
				document.OnChanged();
			}
		}
	}

	/// <summary>
	/// The elements of a document, as they were when the collection was taken.
	/// </summary>
	internal class HTMLElementCollection : IHTMLElementCollection
	{
		private ArrayList list;

		internal HTMLElementCollection(ArrayList list)
		{
			this.list = list;
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	/// <summary>
	/// The event handed to a sink: the element it happened on.
	/// </summary>
	internal class HTMLEventObj : IHTMLEventObj
	{
		private IHTMLElement element;

		internal HTMLEventObj(IHTMLElement element)
		{
			this.element = element;
		}

		public IHTMLElement srcElement {
			get { return element; }
		}
	}
}
