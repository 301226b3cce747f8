// Stand-in for the interfaces of the HTML document object model that the client uses
// (document, element collection, element, event object and the document event sink).
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// An HTML document: all its elements, and writing new HTML into it.
	/// </summary>
	public interface IHTMLDocument2
	{
		IHTMLElementCollection all { get; }
		void clear();
		void writeln(params object[] psarray);
		void close();
	}

	/// <summary>
	/// The elements of a document in document order.
	/// </summary>
	public interface IHTMLElementCollection : IEnumerable
	{
	}

	/// <summary>
	/// An element of a document.
	/// </summary>
	public interface IHTMLElement
	{
		object getAttribute(string strAttributeName, int lFlags);
		IHTMLElement parentElement { get; }
	}

	/// <summary>
	/// What an event sink is handed: the element the event happened on.
	/// </summary>
	public interface IHTMLEventObj
	{
		IHTMLElement srcElement { get; }
	}

	/// <summary>
	/// The document's event sink, advised through the document's connection point.
	/// </summary>
	[Guid("3050F613-98B5-11CF-BB82-00AA00BDCE0B")]
	public interface HTMLDocumentEvents2
	{
		void ondataavailable(IHTMLEventObj pEvtObj);
		bool onbeforedeactivate(IHTMLEventObj pEvtObj);
		bool onstop(IHTMLEventObj pEvtObj);
		void onrowsinserted(IHTMLEventObj pEvtObj);
		bool onselectstart(IHTMLEventObj pEvtObj);
		bool onhelp(IHTMLEventObj pEvtObj);
		void onpropertychange(IHTMLEventObj pEvtObj);
		void oncellchange(IHTMLEventObj pEvtObj);
		bool oncontextmenu(IHTMLEventObj pEvtObj);
		bool ondblclick(IHTMLEventObj pEvtObj);
		void onfocusin(IHTMLEventObj pEvtObj);
		void ondatasetcomplete(IHTMLEventObj pEvtObj);
		void onfocusout(IHTMLEventObj pEvtObj);
		void onbeforeeditfocus(IHTMLEventObj pEvtObj);
		bool ondragstart(IHTMLEventObj pEvtObj);
		bool oncontrolselect(IHTMLEventObj pEvtObj);
		void onactivate(IHTMLEventObj pEvtObj);
		void onmouseup(IHTMLEventObj pEvtObj);
		bool onbeforeactivate(IHTMLEventObj pEvtObj);
		void onkeydown(IHTMLEventObj pEvtObj);
		bool onkeypress(IHTMLEventObj pEvtObj);
		void onkeyup(IHTMLEventObj pEvtObj);
		bool onrowexit(IHTMLEventObj pEvtObj);
		bool onbeforeupdate(IHTMLEventObj pEvtObj);
		void onrowsdelete(IHTMLEventObj pEvtObj);
		void onreadystatechange(IHTMLEventObj pEvtObj);
		void onmousemove(IHTMLEventObj pEvtObj);
		void onrowenter(IHTMLEventObj pEvtObj);
		void onafterupdate(IHTMLEventObj pEvtObj);
		void ondeactivate(IHTMLEventObj pEvtObj);
		void onselectionchange(IHTMLEventObj pEvtObj);
		void ondatasetchanged(IHTMLEventObj pEvtObj);
		void onmouseover(IHTMLEventObj pEvtObj);
		bool onmousewheel(IHTMLEventObj pEvtObj);
		bool onerrorupdate(IHTMLEventObj pEvtObj);
		void onmouseout(IHTMLEventObj pEvtObj);
		void onmousedown(IHTMLEventObj pEvtObj);
		bool onclick(IHTMLEventObj pEvtObj);
	}
}
