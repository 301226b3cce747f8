/*
 * User control hosting the WebBrowser ActiveX control as a managed view. Text handed to SetText is
 * converted from MXP to HTML and written into the current document. Text starting with # runs a
 * view command: #table builds a grid of empty cells and #fill puts values into its cells. The
 * control subscribes to HTMLDocumentEvents2 of whatever document the browser holds, and
 * SetConnectionPoint re-subscribes whenever that document object changes. Clicks on elements
 * carrying a SENDREF attribute run that attribute as an interpreter command, and focus changes
 * toggle the session's KeyboardHook capture. The last #table command is rerun on each
 * DocumentComplete, and is saved and read back with the URL by WriteConfig and ReadConfig.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	public class ManagedBrowser : System.Windows.Forms.UserControl, mshtml.HTMLDocumentEvents2, IManagedControl
	{
		private string session;
		
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
        private string url;
        private string commandString;
        private string commandArgs;
        
        /// <summary>
        /// The document the event sink is attached to; it is compared with the browser's current
        /// document to spot a replaced one.
        /// </summary>
        private mshtml.IHTMLDocument2 oldDoc = null;
        
	    UCOMIConnectionPoint connectionPoint;
	    /// <summary>
	    /// -1 means no advise is in place; otherwise this is the cookie needed for Unadvise.
	    /// </summary>
	    int connectionPointCookie = -1;

		private System.ComponentModel.Container components = null;

		public ManagedBrowser()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			commandString = "";
			commandArgs = "";

			// about:blank marks a view never given a page or text. InnerSetText sets url to empty,
			// and SetUrl sets it to the address.
			url = "about:blank";
		}
		
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null) components.Dispose();
            // The event connection is released so the document no longer calls into a disposed
            // control.
            if( disposing && connectionPointCookie != -1 ) connectionPoint.Unadvise( connectionPointCookie );
            base.Dispose( disposing );
        }
        
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ManagedBrowser));
			this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
			this.SuspendLayout();
			// 
			// axWebBrowser1
			// 
			this.axWebBrowser1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.axWebBrowser1.Enabled = true;
			this.axWebBrowser1.Location = new System.Drawing.Point(0, 0);
			this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
			this.axWebBrowser1.Size = new System.Drawing.Size(300, 150);
			this.axWebBrowser1.TabIndex = 0;
			this.axWebBrowser1.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.axWebBrowser1_DocumentComplete);
			// 
			// ManagedBrowser
			// 
			this.Controls.Add(this.axWebBrowser1);
			this.Name = "ManagedBrowser";
			this.Size = new System.Drawing.Size(296, 152);
			this.Load += new System.EventHandler(this.ManagedBrowser_Load);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
			this.ResumeLayout(false);

		}

		// Service interface methods
		public string Session {
			get { return session; }
			set { session = value; }
		}
		
		public string Url {
			get { return url; }
			set { SetUrl( value ); }
		}
		
		private void SetUrl( string address ) {
			object missing = System.Reflection.Missing.Value;
			// Navigate is given only the address; the Missing values leave the other arguments at
			// their defaults.
			axWebBrowser1.Navigate( address, ref missing, ref missing, ref missing, ref missing );
			// Connects to the document present right after Navigate; DocumentComplete connects
			// again once the new one has loaded.
			SetConnectionPoint();
			url = address;
			// Navigation clears any remembered command, so DocumentComplete will not rebuild a
			// table over the new page.
			commandString = "";
			commandArgs = "";
		}
		
		private void ManagedBrowser_Load(object sender, System.EventArgs e)
		{
			// a page or text put in before the view was first shown is kept
			if( url == "about:blank" ) SetUrl("about:blank");
		}
		
		// when we get the DocumentComplete event, do any specific commands we need to get the form up
		void Command( string command, string args ) {
			if( command == "table" ) TableCommand( args );
			else if( command == "fill" ) FillCommand( args );
		}
		
		// process #fill
		void FillCommand( string args ) {
			Interpreter interpreter = (Interpreter)GetSessionService( typeof(Interpreter) );
			VarList variables = (VarList)GetSessionService( typeof(VarList) );
			
			// get the arglist out
			string arglist = interpreter.GetArgInBraces( ref args, false );
			ChainedList values;
			// An argument such as $name reads the list from the variable name, without the $.
			// Anything else is parsed as the list itself.
			if( arglist[0] == '$' ) {
				VarItem variable = (VarItem)variables.Search( arglist.Substring(1) );
				if( variable == null ) {
					interpreter.DisplayError( "#no variable '"+arglist+"'\n" );
					return;
				}
				values = new ChainedList( variable.Payload );
			} else {
				values = new ChainedList( arglist );
			}
			
			// go through the doc and fill the blanks with values from the list, decoding MXP to html
						
			mshtml.IHTMLDocument2 htmlDoc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
		    mshtml.IHTMLElementCollection elements = htmlDoc.all;
		    int i = 0;
		    foreach( object element in elements ) {
		    	// Cells are filled in document order, one value each, until the values run out.
		    	// For example, three values over a 2x2 table leave the fourth cell as it was.
		    	if( element is mshtml.HTMLTableCellClass && i < values.Count ) {
		    		mshtml.HTMLTableCellClass cell = (mshtml.HTMLTableCellClass)element;
		    		// Each value goes through MxpConvert.ToHtml before becoming the cell's HTML.
		    		cell.innerHTML = MxpConvert.ToHtml( (string)values[i++] );
		    	}
		    }
		}
		
		// draw a table of the specified size and with the specified options
		void TableCommand( string args ) {
			
			// save this command and args in case we need to redo it if the user navigates to another site
			commandString = "table";
			commandArgs = args;
			
			// read args	eg #table 10 10 options {<td> <font face="Courier New"> </td>}
			Interpreter interpreter = (Interpreter)GetSessionService( typeof(Interpreter) );
			int rows, cols;
			string options, tableOptions;
			try {
				// A missing or non-numeric count makes int.Parse throw, which is reported as a
				// syntax error.
				rows = int.Parse( interpreter.GetVArgInBraces( ref args, false ) );
				cols = int.Parse( interpreter.GetVArgInBraces( ref args, false ) );
				options = interpreter.GetVArgInBraces( ref args, false );
				tableOptions = interpreter.GetVArgInBraces( ref args, true );
			} catch {
				interpreter.DisplayError( "#syntax: #table <rows> <cols> [options [tableoptions]]\n" );
				return;
			}
			if( rows <= 0 || cols <= 0 ) {
				interpreter.DisplayError( "#error: row and column count must both be > 0\n" );
				return;
			}
						
			string text = "";
			
			// One row template is built and repeated. For example, #table 2 3 gives two rows, each
			// a <tr> followed by three <td> </td> cells and </tr>.
			string row = "<tr>";
			int i;
			for( i=0 ; i<cols ; i++ ) row += "<td> </td>";
			row += "</tr>";
						
			text += "<html>";
			// options takes the place of the default body tag, which otherwise sets a black
			// background and white text.
			if( options != "" )	text += options;
			else text += "<body BGCOLOR=\"#000000\" TEXT=\"#FFFFFF\">";
						
			text += "<table ";
			// tableOptions is written inside the <table> tag as its attributes.
			text += tableOptions;
			text += ">";
			for( i=0 ; i<rows ; i++ ) text += row;
			text += "</table></body></html>";
						
			InnerSetText( text );
		}
		
		private ICSharpCode.Core.Services.IService GetSessionService(System.Type type) {
			// Services are looked up by type under this view's session name, so Session must be
			// set before any command or event that uses them.
			return ServiceManager.Services.GetService( type, session );
		}

		// IManagedControl methods
		public void SetText(string text) {
			// if it now starts with # it is one of our manager commands
			if( text.Length > 2 && text[0] == '#' ) {
				// Only text longer than two characters that starts with # is handled here, so #a
				// is shown as text. Two leading # signs are a literal: ##abc shows #abc. A single
				// # splits at the first space, so #table 3 2 runs table with args 3 2.
				if( text[1] == '#' ) InnerSetText( text.Substring(1) );
				else {
					string command;
					string args = "";
					int space = text.IndexOf(' ');
					if( space > 0 ) command = text.Substring( 1, space-1 );			
					else command = text.Substring( 1 );
					// Arguments are taken only when at least two characters follow the space, and
					// they are trimmed.
					if( space > 0 && space < text.Length-2 ) {
						args = text.Substring( space+1 );
						args = args.Trim();
					}
					Command( command, args );
				}
			} else InnerSetText( text );
		}

		private void InnerSetText(string text) {
			// Connecting first makes sure events from the document about to be written are
			// received.
			SetConnectionPoint();
			mshtml.IHTMLDocument2 htmlDoc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
			text = MxpConvert.ToHtml( text );

			// The document is cleared, written and closed in that order, replacing its whole
			// content.
			htmlDoc.clear();
			htmlDoc.writeln( text );
			htmlDoc.close();
			
			// An empty url records that the view shows written text rather than a page.
			// WriteConfig then saves no address, and ManagedBrowser_Load leaves the view alone.
			url = "";
		}
								
		// get a connection point if necessary
		private void SetConnectionPoint() {
			mshtml.IHTMLDocument2 htmlDoc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
        	// Nothing is done while the browser still holds the document already connected to.
        	if( htmlDoc != oldDoc ) {
				if( connectionPointCookie != -1 ) {
					connectionPoint.Unadvise( connectionPointCookie );
					connectionPointCookie = -1;
				}
				
				oldDoc = htmlDoc;
				
			    Guid eventsGuid = typeof(mshtml.HTMLDocumentEvents2).GUID;
			    
			    UCOMIConnectionPointContainer container = (UCOMIConnectionPointContainer)htmlDoc;
			    container.FindConnectionPoint( ref eventsGuid, out connectionPoint );
			    // Advise registers this control as the HTMLDocumentEvents2 sink and returns the
			    // cookie kept for Unadvise.
			    connectionPoint.Advise( this, out connectionPointCookie );
        	}
		}
	    
		// IManaged Control methods
		public void WriteConfig(XmlTextWriter writer) {
			// write out the url, session name, and any commands
			writer.WriteElementString( "url", url );
			if( session != null ) writer.WriteElementString( "session", session );
			// args goes in CDATA so the HTML in table options is stored without escaping.
			writer.WriteElementString( "command", commandString );
			writer.WriteStartElement( "args" );
			writer.WriteCData( commandArgs );
			writer.WriteEndElement();
		}
		
		public void ReadConfig(XmlTextReader reader) {
			try {
			while( reader.Read() ) {
				if( reader.NodeType == XmlNodeType.Element ) {
					if( reader.Name == "url" ) {
						// url is read before command and args, in the order WriteConfig writes
						// them, and SetUrl clears the command. The command read afterwards
						// therefore survives to run on DocumentComplete.
						url = reader.ReadString();
						SetUrl( url );
					} else if( reader.Name == "command" ) {
						commandString = reader.ReadString();
					} else if( reader.Name == "args" ) {
						commandArgs = reader.ReadString();
					} else if( reader.Name == "session" ) {
						session = reader.ReadString();
					}
				} else if( reader.NodeType == XmlNodeType.EndElement ) {
					// Reading stops at the end of the enclosing CustomPageData or Popup element.
					if( reader.Name == "CustomPageData" || reader.Name == "Popup" ) break;
				}
			}
			} catch( Exception ) {
				// an unreadable layout ends the reading; what was read so far is kept
			}
		}
	
		public string Type() {
			return "Browser";
		}
		
		public void Clear() {
			// Clear writes an empty document through the usual path, which also empties url.
			InnerSetText( "" );
		}
		
		private void axWebBrowser1_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			SetConnectionPoint();
			// Rebuilds the remembered table each time a document finishes loading.
			if( commandString != "" ) Command( commandString, commandArgs );
		}
				
		// HTMLDocumentEvents2 methods
		bool ClickEventHandler(mshtml.IHTMLEventObj e) {
			
			string command;
			mshtml.IHTMLElement element = e.srcElement;
			
	    	DebugWindow debugWindow = (DebugWindow)GetSessionService( typeof(DebugWindow) );
			
			// Walks from the clicked element up through its parents; the first one with a SENDREF
			// attribute has its value run by the interpreter. Returning false cancels the
			// browser's own click handling, and true lets it proceed.
			do {
				try {
					// The second argument 0 asks for a case-insensitive attribute lookup.
					command = (string)element.getAttribute("SENDREF",0);
					// The trace is written before the null check, so it appears for every element
					// tried.
					debugWindow.DebugTrace( "Browser click initiated command '"+command+"'\r\n" );
					if( command != null ) {
						Interpreter interpreter = (Interpreter)GetSessionService( typeof(Interpreter) );
						interpreter.Interpret( command, false );
						return false;
					}					
				} catch {}
				
				// An element whose attribute read fails is passed over, and the search goes on
				// with its parent.
				element = element.parentElement;
			} while( (element != null) );
			
			return true;
		}
		
		// The HTML page has loaded and new data is available.
		public void ondataavailable(mshtml.IHTMLEventObj pEvtObj) {}
		// Triggered before the active element changes and before the UI is deactivated.
		// Return fFalse to cancel the action.
		public bool onbeforedeactivate(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// The document has successfully canceled navigation.
		public bool onstop(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// The row has become available to the user.
		public void onrowsinserted(mshtml.IHTMLEventObj pEvtObj) {}
		// The current selection is starting.
		public bool onselectstart(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Fires when the user presses F1 while the browser has the focus.
		public bool onhelp(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Fires when the value of an object property changes.
		public void onpropertychange(mshtml.IHTMLEventObj pEvtObj) {}
		// Associates a specified event handler function with an event for the cell.
		public void oncellchange(mshtml.IHTMLEventObj pEvtObj) {}
		// Supports the ability of a document to customize its shortcut menu.
		public bool oncontextmenu(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Fires when the user double-clicks the mouse button.
		public bool ondblclick(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Fires when the control receives the focus
		public void onfocusin(mshtml.IHTMLEventObj pEvtObj) {
			// if we have text files in SC transparency mode then send keys will be redirected here
			// which is not what we want
			if( commandString == "" ) {
    			KeyboardHook keyboardHook = (KeyboardHook)GetSessionService( typeof(KeyboardHook) );
    			keyboardHook.SetCapture( false );		// release keypress redirection while we have the focus
			}
		}
		// Notifies when an object's onreadystatechange event is complete
		public void ondatasetcomplete(mshtml.IHTMLEventObj pEvtObj) {}
		// Fires when focus moves from the current document.
		public void onfocusout(mshtml.IHTMLEventObj pEvtObj) {
			KeyboardHook keyboardHook = (KeyboardHook)GetSessionService( typeof(KeyboardHook) );
			keyboardHook.SetCapture( true );		// restore keypress redirection on loss of focus
		}
		// Occurs before the EDIT focus is set to the object.
		public void onbeforeeditfocus(mshtml.IHTMLEventObj pEvtObj) {}
		// Starts a drag operation.
		public bool ondragstart(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Specifies that a specified WebControl will become the current selection in the document.
		public bool oncontrolselect(mshtml.IHTMLEventObj pEvtObj) { return true; }
		//  Associates an event handler function with the onactivate event for the page.
		public void onactivate(mshtml.IHTMLEventObj pEvtObj) {}
		// Associates an event handler function with an event for the current element.
		public void onmouseup(mshtml.IHTMLEventObj pEvtObj) {}
		// Associates an event handler function with an event that fires when the object that currently has the focus is about to change.
		public bool onbeforeactivate(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Associate an event handler function with an event for the current element.
		public void onkeydown(mshtml.IHTMLEventObj pEvtObj) {}
		// Triggers the onkeypress event which allows manipulation of the keyCode or disabling of the keypress.
		public bool onkeypress(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Associates an event handler function with an event for the current element.
		public void onkeyup(mshtml.IHTMLEventObj pEvtObj) {}
		// Indicates that the current row will lose the current row selection.
		public bool onrowexit(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Triggered before the control gets the content from the data source.
		public bool onbeforeupdate(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Fires for an element when one or more rows are about to be deleted from the underlying recordset of a Remote Data Services data source control (DSC).
		public void onrowsdelete(mshtml.IHTMLEventObj pEvtObj) {}
		// Fires on an object when its readyState property changes.
		public void onreadystatechange(mshtml.IHTMLEventObj pEvtObj) {}
		// Associates an event handler function with an event for the current element.
		public void onmousemove(mshtml.IHTMLEventObj pEvtObj) {}
		// Indicates that the current row has become the current row.
		public void onrowenter(mshtml.IHTMLEventObj pEvtObj) {}
		// Triggered after data is available from the data source.
		public void onafterupdate(mshtml.IHTMLEventObj pEvtObj) {}
		// Fires immediately after the activeElement is changed from the current object to another object in a parent document.
		public void ondeactivate(mshtml.IHTMLEventObj pEvtObj) {}
		// Fires when the selection state of the document changes.
		public void onselectionchange(mshtml.IHTMLEventObj pEvtObj) {}
		// Fires to indicate that all data is available from the data source object.
		public void ondatasetchanged(mshtml.IHTMLEventObj pEvtObj) {}
		// Event handler for the onmouseover event.
		public void onmouseover(mshtml.IHTMLEventObj pEvtObj) {}
		// Fires when the mouse wheel is turned.
		public bool onmousewheel(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Triggered when an error occurs while updating the data in the data source object.
		public bool onerrorupdate(mshtml.IHTMLEventObj pEvtObj) { return true; }
		// Associates an event handler function with an event for the current element.
		public void onmouseout(mshtml.IHTMLEventObj pEvtObj) {}
		// Associates an event handler function with an event for the current element.
		public void onmousedown(mshtml.IHTMLEventObj pEvtObj) {}
		// Event handler for the onclick event.
		public bool onclick(mshtml.IHTMLEventObj pEvtObj) {
			// Clicks go through ClickEventHandler; the other document events keep their default
			// handling.
			return ClickEventHandler( pEvtObj );
		}
	}
}
