// Stand-in for the library's docking windows: the docking manager, its contents and the windows
// that hold them, docked at the right of the form (a tabbed panel with a Splitter) or floating (a
// tool window of their own), and the layout file that records them.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Docking
{
	/// <summary>
	/// Where a content is placed.
	/// </summary>
	public enum State
	{
		DockRight,
		Floating
	}

	/// <summary>
	/// A control managed by the docking manager, with its title. Hiding it by closing its floating
	/// window removes it from the manager when CloseOnHide is true.
	/// </summary>
	public class Content
	{
		DockingManager manager;
		Control control;
		string title;
		string fullTitle;
		bool closeOnHide = true;
		internal WindowContent parent;
		internal State state = State.DockRight;

		internal Content(DockingManager manager, Control control, string title)
		{
			this.manager = manager;
			this.control = control;
			this.title = title;
			this.fullTitle = title;
		}

		public Control Control
		{
			get { return control; }
		}

		public string Title
		{
			get { return title; }
			set
			{
			title = value;
			if(parent != null) parent.ShowTitle(this);
			}
		}

		public string FullTitle
		{
			get { return fullTitle; }
			set
			{
			fullTitle = value;
			if(parent != null) parent.ShowTitle(this);
			}
		}

		public bool CloseOnHide
		{
			get { return closeOnHide; }
			set { closeOnHide = value; }
		}

		public WindowContent ParentWindowContent
		{
			get { return parent; }
		}

		public bool Visible
		{
			get { return parent != null && parent.IsShown(this); }
		}

		/// <summary>
		/// Shows the content and puts it in front within its window.
		/// </summary>
		public void BringToFront()
		{
			manager.ShowContent(this);
		}
	}

	/// <summary>
	/// The contents of a docking manager. Removing one (or clearing) takes it off the screen.
	/// </summary>
	public class ContentCollection : CollectionBase
	{
		DockingManager manager;

		internal ContentCollection(DockingManager manager)
		{
			this.manager = manager;
		}

		public Content Add(Control control, string title)
		{
			Content c = new Content(manager, control, title);
			List.Add(c);
			return c;
		}

		public void Remove(Content content)
		{
			List.Remove(content);
		}

		/// <summary>
		/// The content with this title, or null.
		/// </summary>
		public Content this[string title]
		{
			get
			{
			foreach(Content c in InnerList)
				if(c.Title == title) return c;
			return null;
			}
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			manager.Detach((Content)value);
		}

		protected override void OnClear()
		{
			foreach(Content c in InnerList)
				manager.Detach(c);
		}
	}

	/// <summary>
	/// The window of a floating content: a panel filling a tool window of its own. Closing the tool
	/// window hides the content.
	/// </summary>
	public class WindowContent : Panel
	{
		internal DockingManager manager;
		Content content;
		Form form;

		internal WindowContent(DockingManager manager)
		{
			this.manager = manager;
			Dock = DockStyle.Fill;
		}

		internal virtual void AddContent(Content c)
		{
			content = c;
			c.parent = this;
			c.Control.Dock = DockStyle.Fill;
			c.Control.Visible = true;
			Controls.Add(c.Control);

			form = new Form();
			form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.Manual;
			Point origin = manager.host.PointToScreen(Point.Empty);
			form.Location = new Point(origin.X + manager.host.ClientSize.Width / 3, origin.Y + manager.host.ClientSize.Height / 3);
			form.ClientSize = new Size(400, 250);
			form.Controls.Add(this);
			form.FormClosing += new FormClosingEventHandler(form_FormClosing);
			ShowTitle(c);
			ShowContent(c);
		}

		internal virtual void RemoveContent(Content c)
		{
			Controls.Remove(c.Control);
			c.parent = null;
			form.Controls.Remove(this);
			form.FormClosing -= new FormClosingEventHandler(form_FormClosing);
			form.Dispose();
		}

		internal virtual void ShowTitle(Content c)
		{
			form.Text = c.FullTitle;
		}

		internal virtual bool IsShown(Content c)
		{
			return form.Visible;
		}

		internal virtual void ShowContent(Content c)
		{
			if(!form.Visible)
				form.Show(manager.host.FindForm());
		}

		internal virtual void HideContent(Content c)
		{
			form.Hide();
		}

		internal virtual Rectangle Area
		{
			get { return form.Bounds; }
			set { form.Bounds = value; }
		}

		void form_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(e.CloseReason != CloseReason.UserClosing)
				return;
			// The window is hidden (and perhaps disposed) after this event has run, not inside it.
			e.Cancel = true;
			form.BeginInvoke((MethodInvoker)delegate { manager.HideContent(content); });
		}
	}

	/// <summary>
	/// The panel docked at the right of the form: one tab per content.
	/// </summary>
	public class WindowContentTabbed : WindowContent
	{
		System.Windows.Forms.TabControl tabs = new System.Windows.Forms.TabControl();

		internal WindowContentTabbed(DockingManager manager) : base(manager)
		{
			Dock = DockStyle.Right;
			Width = 200;
			tabs.Dock = DockStyle.Fill;
			Controls.Add(tabs);
		}

		internal int Count
		{
			get { return tabs.TabPages.Count; }
		}

		/// <summary>
		/// The content whose tab is in front, or null.
		/// </summary>
		public Content CurrentContent
		{
			get
			{
			int index = tabs.SelectedIndex;
			return index >= 0 && index < tabs.TabPages.Count ? (Content)tabs.TabPages[index].Tag : null;
			}
		}

		public void BringContentToFront(Content c)
		{
			System.Windows.Forms.TabPage page = PageOf(c);
			if(page != null) tabs.SelectedTab = page;
		}

		internal override void AddContent(Content c)
		{
			c.parent = this;
			System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(c.Title);
			page.Tag = c;
			c.Control.Dock = DockStyle.Fill;
			c.Control.Visible = true;
			page.Controls.Add(c.Control);
			tabs.TabPages.Add(page);
			tabs.SelectedTab = page;
		}

		internal override void RemoveContent(Content c)
		{
			System.Windows.Forms.TabPage page = PageOf(c);
			page.Controls.Remove(c.Control);
			tabs.TabPages.Remove(page);
			c.parent = null;
		}

		internal override void ShowTitle(Content c)
		{
			PageOf(c).Text = c.Title;
		}

		internal override bool IsShown(Content c)
		{
			return Visible;
		}

		internal override void ShowContent(Content c)
		{
			BringContentToFront(c);
		}

		internal override void HideContent(Content c)
		{
		}

		internal override Rectangle Area
		{
			get { return Bounds; }
			set { Width = value.Width; }
		}

		System.Windows.Forms.TabPage PageOf(Content c)
		{
			foreach(System.Windows.Forms.TabPage page in tabs.TabPages)
				if(page.Tag == c) return page;
			return null;
		}
	}

	/// <summary>
	/// Places contents around the host form's InnerControl (which fills the middle) and inside its
	/// OuterControl, and saves and loads their layout together with the program's own data.
	/// </summary>
	public class DockingManager
	{
		public delegate void ContentHandler(Content c, EventArgs cea);
		public delegate void SaveCustomConfigHandler(XmlTextWriter xmlOut);
		public delegate void LoadCustomConfigHandler(XmlTextReader xmlIn);

		public event ContentHandler ContentHidden;
		public event ContentHandler ContentShown;
		public event SaveCustomConfigHandler SaveCustomConfig;
		public event LoadCustomConfigHandler LoadCustomConfig;

		internal ContainerControl host;
		VisualStyle style;
		ContentCollection contents;
		Control innerControl;
		Control outerControl;
		WindowContentTabbed rightWindow;
		Splitter rightSplitter;

		public DockingManager(ContainerControl host, VisualStyle style)
		{
			this.host = host;
			this.style = style;
			contents = new ContentCollection(this);
		}

		public Control InnerControl
		{
			get { return innerControl; }
			set { innerControl = value; }
		}

		public Control OuterControl
		{
			get { return outerControl; }
			set { outerControl = value; }
		}

		public ContentCollection Contents
		{
			get { return contents; }
		}

		/// <summary>
		/// Shows the content docked at the right (in the one tabbed panel there) or in a floating
		/// window, and returns the window that holds it.
		/// </summary>
		public WindowContent AddContentWithState(Content c, State state)
		{
			if(c.parent != null)
				Detach(c);
			c.state = state;
			WindowContent wc;
			if(state == State.DockRight)
				wc = RightWindow();
			else
				wc = new WindowContent(this);
			wc.AddContent(c);
			return wc;
		}

		/// <summary>
		/// Shows a hidden content again (placing it if it has no window) and puts it in front.
		/// </summary>
		public void ShowContent(Content c)
		{
			bool wasShown = c.Visible;
			if(c.parent == null)
				AddContentWithState(c, c.state);
			else
				c.parent.ShowContent(c);
			if(!wasShown && ContentShown != null)
				ContentShown(c, EventArgs.Empty);
		}

		internal void HideContent(Content c)
		{
			c.parent.HideContent(c);
			if(ContentHidden != null)
				ContentHidden(c, EventArgs.Empty);
			if(c.CloseOnHide)
				contents.Remove(c);
		}

		// Takes a content off the screen; an emptied right-hand panel goes too.
		internal void Detach(Content c)
		{
			WindowContent wc = c.parent;
			if(wc == null)
				return;
			wc.RemoveContent(c);
			if(wc == rightWindow && rightWindow.Count == 0)
				{
				host.Controls.Remove(rightSplitter);
				host.Controls.Remove(rightWindow);
				rightWindow.Dispose();
				rightSplitter.Dispose();
				rightWindow = null;
				rightSplitter = null;
				}
		}

		// The panel at the right, docked after OuterControl and before InnerControl, so that it
		// sits beside InnerControl and inside OuterControl.
		WindowContentTabbed RightWindow()
		{
			if(rightWindow != null)
				return rightWindow;
			rightWindow = new WindowContentTabbed(this);
			rightSplitter = new Splitter();
			rightSplitter.Dock = DockStyle.Right;
			host.Controls.Add(rightWindow);
			host.Controls.Add(rightSplitter);
			int inner = innerControl != null && host.Controls.Contains(innerControl) ? host.Controls.GetChildIndex(innerControl) : -1;
			host.Controls.SetChildIndex(rightWindow, inner + 1);
			host.Controls.SetChildIndex(rightSplitter, inner + 1);
			return rightWindow;
		}

		/// <summary>
		/// Writes the layout: each placed content (title, state, shown, area), then an element
		/// CustomData into which SaveCustomConfig writes the program's own data.
		/// </summary>
		public void SaveConfigToFile(string filename, Encoding encoding)
		{
			XmlTextWriter xmlOut = new XmlTextWriter(filename, encoding);
			try
			{
			xmlOut.Formatting = Formatting.Indented;
			xmlOut.WriteStartDocument();
			xmlOut.WriteStartElement("DockingConfig");
			xmlOut.WriteStartElement("Contents");
			foreach(Content c in contents)
				{
				if(c.parent == null)
					continue;
				Rectangle area = c.parent.Area;
				xmlOut.WriteStartElement("Content");
				xmlOut.WriteAttributeString("Title", c.Title);
				xmlOut.WriteAttributeString("State", c.state.ToString());
				xmlOut.WriteAttributeString("Visible", c.Visible.ToString());
				xmlOut.WriteAttributeString("X", area.X.ToString());
				xmlOut.WriteAttributeString("Y", area.Y.ToString());
				xmlOut.WriteAttributeString("Width", area.Width.ToString());
				xmlOut.WriteAttributeString("Height", area.Height.ToString());
				xmlOut.WriteEndElement();
				}
			xmlOut.WriteEndElement();
			xmlOut.WriteStartElement("CustomData");
			if(SaveCustomConfig != null)
				SaveCustomConfig(xmlOut);
			xmlOut.WriteEndElement();
			xmlOut.WriteEndElement();
			xmlOut.WriteEndDocument();
			}
			finally
			{
			xmlOut.Close();
			}
		}

		/// <summary>
		/// Reads a layout written by SaveConfigToFile. LoadCustomConfig gets a reader of its own,
		/// standing on the first element the program wrote (so its first Read enters that element)
		/// and ending with it; the handler may read it to the end and close it. The contents that
		/// exist afterwards (the handler usually creates them) get back the state and area saved
		/// under their title. Throws when the file is missing or is not such a layout.
		/// </summary>
		public void LoadConfigFromFile(string filename)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(filename);
			XmlElement root = doc.DocumentElement;
			if(root.Name != "DockingConfig")
				throw new XmlException("Not a window layout file: " + filename);

			XmlElement custom = root["CustomData"];
			if(custom != null && LoadCustomConfig != null)
				foreach(XmlNode node in custom.ChildNodes)
					if(node.NodeType == XmlNodeType.Element)
						{
						XmlTextReader xmlIn = new XmlTextReader(new StringReader(node.OuterXml));
						xmlIn.WhitespaceHandling = WhitespaceHandling.None;
						xmlIn.MoveToContent();
						try
						{
						LoadCustomConfig(xmlIn);
						}
						finally
						{
						xmlIn.Close();
						}
						break;
						}

			XmlElement saved = root["Contents"];
			if(saved == null)
				return;
			foreach(XmlNode node in saved.ChildNodes)
				{
				XmlElement e = node as XmlElement;
				if(e == null || e.Name != "Content")
					continue;
				Content c = contents[e.GetAttribute("Title")];
				if(c == null)
					continue;
				State state = (State)Enum.Parse(typeof(State), e.GetAttribute("State"));
				if(c.parent == null || c.state != state)
					AddContentWithState(c, state);
				c.parent.Area = new Rectangle(
					int.Parse(e.GetAttribute("X")),
					int.Parse(e.GetAttribute("Y")),
					int.Parse(e.GetAttribute("Width")),
					int.Parse(e.GetAttribute("Height")));
				if(e.GetAttribute("Visible") == "False")
					c.parent.HideContent(c);
				}
		}
	}
}
