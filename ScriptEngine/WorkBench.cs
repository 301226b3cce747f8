/*
 * A multi-session terminal client's main window: a form that holds one main terminal page per
 * session, plus filtered secondary windows, docked pads, browser pages, a help editor, an input
 * line and a status bar. Text that arrives for a session is written whole to its main page, then
 * cut into lines, and each filtered window or pad of that session gets the lines its patterns
 * match. Typed input goes to the session's Interpreter. The currentSession field decides which
 * session GetSessionService falls back to and which main page lookups prefer; tab focus,
 * MakeWindowCurrent, layout loading and page closing all change it. All controls are built in the
 * Initialize handler, so InitializeService must run before InitialDisplay, and layouts with their
 * popups and page configs round-trip through the docking manager's XML save and load hooks.
 */
using System;
using System.Threading ;
using System.Drawing;
using System.IO ;
using System.IO.Ports ;
using System.Collections ;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Remoting.Lifetime;
using System.Text;
using System.Reflection ;
using System.Xml ;

using Microsoft.Win32;

using ICSharpCode.Core.Properties;
using ICSharpCode.Core.Services;
using ICSharpCode.Core.AddIns;

using Crownwood.Magic.Controls ;
using Crownwood.Magic.Docking ;
using Crownwood.Magic.Menus ;
using Crownwood.Magic.Common ;

using TabPage = Crownwood.Magic.Controls.TabPage;
using TabControl = Crownwood.Magic.Controls.TabControl;

using IPuttyWinNS ;

using WintinInput ;

using Iterators;

namespace ScriptEngine
{
	/// <summary>
	/// Acts as the form and as several service interfaces at once; the constructor only subscribes
	/// to Initialize, and the controls are created only when InitializeService raises that event.
	/// </summary>
	public class WorkBench : System.Windows.Forms.Form, IService, IViewManager, ISession, ICommand, IInstance
	{
		private WintinInput.InputControl inputControl;
		private Crownwood.Magic.Controls.TabbedGroups tabbedGroups;
		private System.Windows.Forms.ImageList tabbedGroupsImageList;
		private System.ComponentModel.IContainer components;
		private Crownwood.Magic.Menus.MenuControl menuControl;
		private Crownwood.Magic.Docking.DockingManager dockingManager;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel panelStatus;
		private System.Windows.Forms.StatusBarPanel panelTime;
		private System.Windows.Forms.StatusBarPanel panelTickCount;
		/// <summary>
		/// Number of user status-bar panels between the status text and the tick-count panel; it is
		/// read from properties, with 3 as the default.
		/// </summary>
		int panelDispItems;
		public int PanelDispItems
			{
			get { return panelDispItems; }
			// Setting the count writes it to properties and rebuilds the status bar, which drops
			// every user panel's text and variable binding.
			set
			{
			panelDispItems = value;
			PropertyService propertyService = (PropertyService)GetSessionService(typeof(PropertyService));
			propertyService.SetProperty("Workbench.StatusBar.DispItems", panelDispItems);
			InitDisplayPanel();
			}
			}

		/// <summary>
		/// Path of the layout file last passed to LoadWindowSettings; SaveWindowSettings("") writes
		/// to it, and nothing is saved while it is empty.
		/// </summary>
		string currentWindowSetting;
		/// <summary>
		/// Session whose main page is current; CurrentInstance returns it, GetSessionService falls
		/// back to it, and FindMainPanel tries it when the requested session has no page.
		/// </summary>
		string currentSession;
		private System.Windows.Forms.ToolTip toolTip;

		/// <summary>
		/// Once initialized, fires WorkBench_TimerEvent every 200 ms; InitDisplayPanel stops it
		/// while the panel array is rebuilt.
		/// </summary>
		System.Windows.Forms.Timer statusTimer = new System.Windows.Forms.Timer();
		/// <summary>
		/// Time of the last clock refresh, so the clock text changes only when the second changes.
		/// </summary>
		System.DateTime prevTime = System.DateTime.Now;

		VarList varList;

		/// <summary>
		/// One entry per user status panel, indexed from 0, while script commands number the panels
		/// from 1.
		/// </summary>
		DisplayPanel[] displayPanel;

		public bool LeaveInputTextSelected
			{
			set
			{
			inputControl.LeaveTextSelected = value;
			}
			}

		/// <summary>
		/// Null when no main panel exists.
		/// </summary>
		public ManagedPuttyControl MasterPuttyControl
			{
			get
			{
			ManagedPuttyPanel main = FindMainPanel(CurrentInstance());
			return main != null ? main.puttyControl : null;
			}
			}
		public string PanelTickCount
			{
			set
			{
			panelTickCount.Text = value;
			}
			}
		/// <summary>
		/// Kept in memory and stored in properties under WorkBench.HotLinkStyle;
		/// WorkBench_Initialize loads it with a default.
		/// </summary>
		string hotLinkStyle;
		public string HotLinkStyle
			{
			get
			{
			return hotLinkStyle;
			}
			set
			{
			hotLinkStyle = value;
			PropertyService propertyService = (PropertyService)GetSessionService(
						typeof(PropertyService)
				);
			propertyService.SetProperty("WorkBench.HotLinkStyle", hotLinkStyle);
			}
			}

		/// <summary>
		/// Interpreter of the session whose command is running; ProcessCommand sets it for one
		/// command so the handlers can parse arguments and print replies, and clears it afterwards.
		/// </summary>
		Interpreter commandInterpreter;
		#region Initialize / Unload
		/// <summary>
		/// This event allows implementing classes to perform
		/// actions as soon as they have been initialized as service.
		/// </summary>
		public event EventHandler Initialize;
		/// <summary>
		/// This event allows implementing classes to perform
		/// clean up after unloading themselves as service container.
		/// </summary>
		public event EventHandler Unload;
		
		/// <summary>
		/// Raises the "Initialize" event and is called as soon as
		/// an instance of <see cref="ICSharpCode.Core.Services.IService"/>
		/// has been initialized.
		/// </summary>
		/// <param name="e">The EventArgs that are passed to the event handler.</param>
		/// <remarks>Raising this event as part of an implemention of OnInitialized
		/// is optional and depends on a specific purpose.</remarks>
		protected virtual void OnInitialize(EventArgs e)
			{
				if (Initialize != null)
					{
						Initialize(this, e);
					}               
			}
		/// <summary>
		/// Raises the "Unload" event and is called as soon as
		/// an instance of <see cref="ICSharpCode.Core.Services.IService"/>
		/// has been unloaded.
		/// </summary>
		/// <param name="e">The EventArgs that are passed to the event handler.</param>
		/// <remarks>Raising this event as part of an implemention of OnUnload
		/// is optional and depends on a specific purpose.</remarks>
		protected virtual void OnUnload(EventArgs e)
			{
				if (Unload != null)
					{
						Unload(this, e);
					}               
			}
		#endregion

		/// <summary>
		/// The service manager calls this; raising Initialize runs WorkBench_Initialize, which
		/// creates all controls, so no member that touches them may run earlier.
		/// </summary>
		public virtual void InitializeService(ServiceType serviceType, string session)
			{
			this.OnInitialize(EventArgs.Empty);
			}

		public virtual void UnloadService()
			{
			this.OnUnload(EventArgs.Empty);
			}

		/// <summary>
		/// Checks the global service table first and only then the table of the current session, so
		/// a session-scoped service resolves against whichever main page has focus now.
		/// </summary>
		private IService GetSessionService(Type type)
			{
			IService service = ServiceManager.Services.GetService(type);
			if(service == null) service = ServiceManager.Services.GetService(type, CurrentInstance());
			if(service == null) System.Diagnostics.Debug.WriteLine("Workbench GetSessionService returning null");
			return service;
			}

		#region Fishbowl
		//
		// Fishbowl
		//
		//

		public void NewMainWindow(string title, string session)
			{
			currentSession = session;

			ManagedPuttyPanel puttyPanel = (ManagedPuttyPanel)NewPage(title, session, true).Control;

			// MakeWindowCurrent matches by tab title, so the new page is selected only when title
			// equals session; currentSession was already set above either way.
			MakeWindowCurrent(session);
			}

		public bool IsWindow(string title)
			{
			TabPage page = FindWindowPanel(title);
			return page != null;
			}
		/// <summary>
		/// Returns false for unknown titles and for pages that are not terminal pages; otherwise
		/// returns the page's Main flag.
		/// </summary>
		public bool IsMainWindow(string title)
			{
			TabPage page = FindWindowPanel(title);
			if(page == null || !(page.Control is ManagedPuttyPanel)) return false;
			return ((ManagedPuttyPanel)page.Control).Main;
			}
		public bool IsMainWindowConnected(string title)
			{
			TabPage page = FindWindowPanel(title);
			if(page == null || !(page.Control is ManagedPuttyPanel)) return false;
			return ((ManagedPuttyPanel)page.Control).Connected;
			}
		/// <summary>
		/// Adds a terminal page (image 1) to the active leaf and returns it. With no active leaf it
		/// adds nothing and returns null. The given session's own Interpreter is told that the
		/// window list changed.
		/// </summary>
		private TabPage NewPage(string title, string session, bool main)
			{
			if (tabbedGroups.ActiveLeaf != null) 
				{
				ManagedPuttyPanel panel = new ManagedPuttyPanel(session, main);
				
				TabPage page = new TabPage(
					title,
					panel,
					1
					);

				tabbedGroups.ActiveLeaf.TabPages.Add(page);
				Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(
								typeof(Interpreter),
								session
								);
				interpreter.OnListChanged();
				return page;
				}
			return null;
			}

		/// <summary>
		/// Works like NewPage, but for a browser page (image 2), and notifies the current session's
		/// Interpreter instead of a given one.
		/// </summary>
		private TabPage NewHtmlPage(string title)
			{
			if (tabbedGroups.ActiveLeaf != null) 
				{
				ManagedBrowser browser = new ManagedBrowser();

				TabPage page = new TabPage(
					title,
					browser,
					2
					);

				tabbedGroups.ActiveLeaf.TabPages.Add(page);
				Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
						);
				interpreter.OnListChanged();
				return page;
				}
			return null;
			}

		/// <summary>
		/// Only one help tab exists, titled "Group Help", in the first root leaf. When it is
		/// reused, its pending edits are first saved under the group stored in its Tag, then the
		/// new group's text replaces them, and its read-only state follows editable.
		/// </summary>
		public void ShowScriptHelp(string groupName, bool editable)
			{
			TabPage helpPage = null;
			GroupManager groupManager = (GroupManager)GetSessionService(typeof(GroupManager));

			helpPage = FindHelpTab();
			if(helpPage == null)
				{
				System.Windows.Forms.RichTextBox textBox = new Notepad();
				SetupHelpBox(textBox, editable);
				helpPage = new TabPage(
						"Group Help",
						textBox,
						3
						);
				// The help tab always goes into the first item of the root sequence, the only
				// place FindHelpTab searches.
				TabGroupLeaf leaf = tabbedGroups.RootSequence[0] as TabGroupLeaf;
				leaf.TabPages.Add(helpPage);
				}
			else
				{
				SaveHelpPage(helpPage);
				((System.Windows.Forms.RichTextBox)helpPage.Control).ReadOnly = !editable;
				}

			ReadHelpText(groupName, helpPage);
			}

		public void SaveHelpIfLoaded()
			{
			TabPage helpPage = FindHelpTab();
			if(helpPage != null) SaveHelpPage(helpPage);
			}

		/// <summary>
		/// Searches only the first root leaf, where ShowScriptHelp puts the tab, and returns the
		/// first page titled "Group Help", or null.
		/// </summary>
		private TabPage FindHelpTab()
			{
			TabPage helpPage = null;
			TabGroupLeaf leaf = tabbedGroups.RootSequence[0] as TabGroupLeaf;

			foreach(TabPage page in leaf.TabPages)
				{
				if(page.Title == "Group Help")
					{
					helpPage = page;
					break;
					}
				}
			return helpPage;
			}

		/// <summary>
		/// Tag records which group the text belongs to, and SaveHelpPage uses it as the key when it
		/// writes edits back; the caret is moved to the start with nothing selected.
		/// </summary>
		private void ReadHelpText(string groupName, TabPage helpPage)
			{
			GroupManager groupManager = (GroupManager)GetSessionService(typeof(GroupManager));

			string helptext = groupManager.GetGroupComments(groupName);

			if(helpPage != null)
				{
				helpPage.Control.Text = helptext;
				helpPage.Selected = true;
				helpPage.Tag = groupName;
				((System.Windows.Forms.RichTextBox)helpPage.Control).SelectionLength = 0;
				((System.Windows.Forms.RichTextBox)helpPage.Control).SelectionStart = 0;
				}
			}

		/// <summary>
		/// Creates the first free secondary view named "&lt;session&gt;:n" for n from 1 to 99, or
		/// "Main:n" when no session is current. For example, with "Main:1" and "Main:2" taken it
		/// creates "Main:3"; if all 99 names exist, nothing is created.
		/// </summary>
		public void NewView()
			{
			string instance = CurrentInstance();
			for(int i=1; i<100; ++i)
				{
				string title;
				if(instance != "") title = instance + ":" + i.ToString(); else title = "Main:" + i.ToString();
				if(FindWindowPanel(title) == null)
					{
					this.NewPage(title, instance, false);
					break;
					}
				}
			}

		/// <summary>
		/// Docks control on the right without checking for an existing pad with the same title.
		/// </summary>
		public void NewPad(Control control, string title)
			{
			Content content = dockingManager.Contents.Add(
				control,
				title
				);

			dockingManager.AddContentWithState(
				content, 
				State.DockRight
				);


			}

		/// <summary>
		/// Refuses a title that docked content already uses, which keeps titles unique for
		/// FindPadPanel and Contents[title] lookups.
		/// </summary>
		public void NewFloatingPad(Control control, string title)
			{
			if(FindPadPanel(title) != null) return;

			Content content = dockingManager.Contents.Add(
				control,
				title
				);

			// Keeps the content in the docking manager when the user hides it, so it can be shown
			// again and still found by title.
			content.CloseOnHide = false;

			dockingManager.AddContentWithState(
				content, 
				State.Floating // Floating, DockLeft, DockTop, DockRight, DockBottom, Document
				);
			}
		#endregion

		#region Common stuff
		//
		// Common stuff
		//

		public void Copy()
			{
			// Copies only from the input line, and only when some text is selected there.
			if (inputControl.SelectedText.Length > 0) 
				Clipboard.SetDataObject(inputControl.SelectedText, true) ;  
			}

		public void Paste()
			{
			// Inserts clipboard text into the input line; other clipboard formats are ignored.
			IDataObject data = Clipboard.GetDataObject() ;
			if (data.GetDataPresent(DataFormats.Text))
				inputControl.Insert(data.GetData(DataFormats.Text).ToString());
			}

		/// <summary>
		/// An empty caption or display set to false turns tooltips off for every control, because
		/// Active applies to the whole ToolTip component.
		/// </summary>
		public void ControlToolTip(bool display, string caption, Control control)
			{
			if(display && caption != "")
				{
				toolTip.Active = false;
				toolTip.SetToolTip(control, caption);
				toolTip.Active = true;
				}
			else
				{
				if(toolTip != null) toolTip.Active = false;
				}
			}

		public void ShowContextMenu(System.Windows.Forms.ContextMenu menu)
			{
			// Cursor.Position is in screen coordinates, while Show expects coordinates relative to
			// this form.
			Point pos = this.PointToClient(Cursor.Position);
			menu.Show(this, pos);
			}

		public void InsertCommand(string str)
			{
			inputControl.Insert(str);
			}
		#endregion

		#region Menu Commands
		//
		// Commands from Menu
		//

		public void Connect(string mudName, string charName, string session)
			{
			// FindMainPanel resolves session by tab title, and falls back to the current session's
			// page and then to the first main page.
			ManagedPuttyPanel main = FindMainPanel(session);
			main.Connect(mudName, charName);

			Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(
						typeof(Interpreter),
						session
						);
			// Runs after the connection starts and uses the same mud and character names, in the
			// Interpreter registered for session.
			interpreter.LoadInitialScript(mudName, charName);
			}

		/// <summary>
		/// Reconnects with the mud and player names the control kept from its last connection.
		/// </summary>
		public void ReConnect(string session)
			{
			ManagedPuttyPanel main = FindMainPanel(session);
			Connect(main.puttyControl.mud, main.puttyControl.player, session);
			}

		public void Disconnect(string session)
			{
			ManagedPuttyPanel main = FindMainPanel(session);
			main.puttyControl.Disconnect();
			}

		/// <summary>
		/// Opens the settings of the current main page (or the first main page), saves them as
		/// "Default Settings", then reloads that profile into every terminal page in the tab
		/// groups; docked pads are not updated.
		/// </summary>
		public void Settings()
			{
			ManagedPuttyPanel main = FindMainPanel("");
			main.puttyControl.Config();
			main.puttyControl.SaveConfig("Default Settings");
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			IPuttyStore puttyStore = (IPuttyStore)GetSessionService(typeof(IPuttyStore));
			while(leaf != null)
				{
				foreach(TabPage page in leaf.TabPages)
					{
					if(page.Control is ManagedPuttyPanel)
						{ 
						ManagedPuttyControl pc = ((ManagedPuttyPanel)page.Control).puttyControl;
						pc.LoadConfig("Default Settings");
						}
					}
				leaf = tabbedGroups.NextLeaf(leaf);
				}
			}

		#endregion

		public bool RegisterSoftKey(string key)
			{
			return inputControl.RegisterSoftKey(key);
			}

		public void UnRegisterSoftKey(string key)
			{
			inputControl.UnRegisterSoftKey(key);
			}

		/// <summary>
		/// No controls are created here; the Initialize subscription defers that to
		/// WorkBench_Initialize, which runs when InitializeService is called.
		/// </summary>
		public WorkBench()
			{
			currentWindowSetting = "";
			currentSession = "";

			Initialize += new EventHandler(this.WorkBench_Initialize);//Virtual functions unavailable during construction
			}

		private void SetupDockingManager()
			{
			// Start building up docking support
			dockingManager = new DockingManager(this, VisualStyle.IDE);

			// We want all tab pages to be added as a 'document style'
			dockingManager.InnerControl = tabbedGroups;
			dockingManager.OuterControl = inputControl;

			// See when tab pages are hidden and shown so that we can keep the menu in sync
			dockingManager.ContentHidden += new DockingManager.ContentHandler(dockingManager_ContentHidden);
			dockingManager.ContentShown += new DockingManager.ContentHandler(dockingManager_ContentShown);

			// Ability to save custom configuration to file and be able to recall
			dockingManager.SaveCustomConfig += new DockingManager.SaveCustomConfigHandler(this.dockingManager_SaveCustomConfig);
			dockingManager.LoadCustomConfig += new DockingManager.LoadCustomConfigHandler(this.dockingManager_LoadCustomConfig);
			
			tabbedGroups.TabControlCreated += new TabbedGroups.TabControlCreatedHandler(this.tabbedGroups_TabControlCreated);
			tabbedGroups.ActiveLeafChanged += new EventHandler(this.tabbedGroups_ActiveLeafChanged);
			}

		/// <summary>
		/// Reads the panel count, 3 by default, and builds the panels through the PanelDispItems
		/// setter, which also writes the count back to properties.
		/// </summary>
		private void SetupStatusBar()
			{
			PropertyService propertyService = (PropertyService)GetSessionService(
						typeof(PropertyService)
				);
			PanelDispItems = propertyService.GetProperty("Workbench.StatusBar.DispItems", 3);
			InitDisplayPanel();

			statusBar.ShowPanels = true;
			}

		/// <summary>
		/// Rebuilds the status bar in this order: status text (stretching), user panels 1..n, tick
		/// count, clock. The timer is stopped first because its handler indexes displayPanel and
		/// writes panelTime, and both are replaced here; every user panel starts empty and unbound.
		/// </summary>
		private void InitDisplayPanel()
			{
			statusTimer.Stop();
			// On the first call nothing has been added yet, so the removal step is skipped.
			if(displayPanel != null)
				{
				for (int i = 0; i < displayPanel.Length; i++)
					statusBar.Panels.Remove(displayPanel[i].panel);

				statusBar.Panels.Remove(panelTickCount);
				statusBar.Panels.Remove(panelTime);
				statusBar.Panels.Remove(panelStatus);
				}
			// Sized from the current PanelDispItems; for example, 3 gives indexes 0 to 2, which
			// #panel 1 to 3 address.
			displayPanel = new DisplayPanel[PanelDispItems];

			panelStatus = new System.Windows.Forms.StatusBarPanel();
			panelTime = new System.Windows.Forms.StatusBarPanel();
			panelTickCount = new System.Windows.Forms.StatusBarPanel();

			// 
			// panelStatus
			// 
			panelStatus.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			panelStatus.Text = "";
			panelStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			// 
			// panelTickCount
			// 
			panelTickCount.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			panelTickCount.Text = "";
			panelTickCount.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			// 
			// panelTime
			// 
			panelTime.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			panelTime.Text = "";
			panelTime.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;

			statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				panelStatus});
			for (int i = 0; i < PanelDispItems; i++)
				{
				displayPanel[i] = new DisplayPanel();
				displayPanel[i].panel = new System.Windows.Forms.StatusBarPanel();
				// 
				// panelDisp
				// 
				displayPanel[i].panel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
				displayPanel[i].panel.Text = "";
				displayPanel[i].panel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
				statusBar.Panels.Add(displayPanel[i].panel);
				}
			statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
				panelTickCount, panelTime});
			// Restarted only after every panel exists, so the next tick sees a complete array.
			statusTimer.Start();
			}

		/// <summary>
		/// Must run after InitializeService, because it uses tabbedGroups and the docking manager.
		/// The page events are hooked before LoadWindowSettings, so the pages it loads read their
		/// configs through OnPageLoading.
		/// </summary>
		public void InitialDisplay()
			{
			PropertyService propertyService = (PropertyService)GetSessionService(
						typeof(PropertyService)
				);

			// Detect when the user has selected a different page and alter the
			// visual state of the tabs
			this.tabbedGroups.PageSaving += new TabbedGroups.PageSavingHandler(this.OnPageSaving);
			this.tabbedGroups.PageLoading += new TabbedGroups.PageLoadingHandler(this.OnPageLoading);
			this.tabbedGroups.PageCloseRequest += new TabbedGroups.PageCloseRequestHandler(this.OnPageCloseRequest);
			this.tabbedGroups.PageContextMenu += new TabbedGroups.PageContextMenuHandler(this.tabbedGroups_PageContextMenu);

			// AutoHide is applied first because ShowTabs does nothing while the tabs are in
			// mouse-over mode.
			this.SetAutoHide(propertyService.GetProperty("Display.AutoHide", false));
			this.ShowTabs(propertyService.GetProperty("Display.ShowTabs", true));

			// The defaults 30, 100, 750 by 700 apply until WorkBench_Resize or WorkBench_Move has
			// stored real bounds.
			int x = propertyService.GetProperty("MainWindow.X", 30);
			int y = propertyService.GetProperty("MainWindow.Y", 100);
			int width = propertyService.GetProperty("MainWindow.Width", 750);
			int height = propertyService.GetProperty("MainWindow.Height", 700);
			// The stored bounds are the window's real place and size: neither the default start
			// position nor the font scaling done when the form is first shown (Mono's fonts differ
			// from the designer's) may change them.
			this.StartPosition = FormStartPosition.Manual;
			this.AutoScale = false;
			this.DesktopBounds = new Rectangle(x, y, width, height);

			// Falls back to defaultwindow.wnd in the config directory when no layout file has been
			// chosen.
			LoadWindowSettings(
				propertyService.GetProperty(
					"Interpreter.WindowFileName",
					PropertyService.ConfigDirectory + "defaultwindow.wnd")
				);

			this.CreateMenu();
			}

		//Init
		private void WorkBench_Initialize(object sender, EventArgs e)
			{
			// The controls must exist before the docking manager and status bar are set up,
			// because both attach to them.
			InitializeComponent();
			this.SetupDockingManager();
			this.SetupStatusBar();

			varList = (VarList)GetSessionService(typeof(VarList));

			this.statusTimer.Tick += new EventHandler(WorkBench_TimerEvent);
			// The clock and bound variable panels are refreshed every 200 ms; InitDisplayPanel
			// already started the timer, but it had no handler until this point.
			this.statusTimer.Interval = 200;
			this.statusTimer.Start() ;

			this.inputControl.TabComplete = (TabCompleteNS.ITabComplete)GetSessionService(typeof(TabCompleteNS.ITabComplete));

			KeyboardHook keyboardHook = (KeyboardHook)GetSessionService(
				typeof(KeyboardHook)
				);
			// Any hooked key press moves focus back to the input line; the hook captures only
			// while the input line lacks focus (see inputControl_FocusEvent).
			keyboardHook.KeyPressed += new KeyboardHook.KeyPressedEventHandler(keyboardHook_KeyPressed);

			Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
				);
			// Keeps the window caption showing the current script's file name.
			interpreter.ScriptChanged += new Interpreter.ScriptNameEventHandler(interpreter_ScriptChanged);

			PropertyService propertyService = (PropertyService)GetSessionService(
						typeof(PropertyService)
				);
			// Assigned to the field rather than the property, so the loaded value is not written
			// back to properties.
			hotLinkStyle = propertyService.GetProperty(
					"WorkBench.HotLinkStyle",
					"light blue, underline"
					);
			}

		public void SetAutoHide(bool hide)
			{
			if(hide)
				{
				// Show tabs on mouse over
				tabbedGroups.DisplayTabMode = Crownwood.Magic.Controls.TabbedGroups.DisplayTabModes.ShowMouseOver;
				}
			else
				{
				// Show tabs
				tabbedGroups.DisplayTabMode = Crownwood.Magic.Controls.TabbedGroups.DisplayTabModes.ShowAll;
				}
			}
		/// <summary>
		/// Stores the choice only when it changed the mode; in mouse-over mode the method returns
		/// before saving.
		/// </summary>
		public void ShowTabs(bool show)
			{
			PropertyService propertyService = (PropertyService)GetSessionService(typeof(PropertyService));

			// Do not use the ShowTabs property, because what is physically
			// displayed is also dependant on the 'AutoHide' property. If
			// AutoHide is true then displaying the tabs would not be possible
			if(this.tabbedGroups.DisplayTabMode == Crownwood.Magic.Controls.TabbedGroups.DisplayTabModes.ShowMouseOver)
				{
				return;
				}
			if(show)
				{
				// Show tabs
				tabbedGroups.DisplayTabMode = Crownwood.Magic.Controls.TabbedGroups.DisplayTabModes.ShowAll;
				}
			else
				{
				// Hide tabs
				tabbedGroups.DisplayTabMode = Crownwood.Magic.Controls.TabbedGroups.DisplayTabModes.HideAll;
				}

			propertyService.SetProperty("Display.ShowTabs", show);
			}

		/// <summary>
		/// Menu items come from the add-in tree node /Workspace/MainMenu, built with this form as
		/// owner; clearing first makes a repeated call replace the menu instead of adding to it.
		/// The visual style comes from properties, with IDE as the default.
		/// </summary>
		protected void CreateMenu()
			{
			PropertyService propertyService = (PropertyService)GetSessionService(
						typeof(PropertyService)
				);

			menuControl.Style = (VisualStyle)propertyService.GetProperty(
						"MainWindow.VisualStyle",
						VisualStyle.IDE
						);

			{
			MenuCommand[] commands = (MenuCommand[])AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/MainMenu").BuildChildItems(this).ToArray(typeof(MenuCommand));
			menuControl.MenuCommands.Clear();
			menuControl.MenuCommands.AddRange(commands);
			}
			}

		/// <summary>
		/// Makes the box read-only unless editing is allowed, with white text on black and both
		/// scrollbars.
		/// </summary>
		private void SetupHelpBox(System.Windows.Forms.RichTextBox textBox, bool editing)
			{
			textBox.ReadOnly = !editing;
			textBox.BackColor = System.Drawing.Color.Black;
			textBox.ForeColor = System.Drawing.Color.White;
			textBox.ScrollBars = RichTextBoxScrollBars.Both;
			}

		protected override void Dispose(bool disposing)
			{
			if(disposing && (components != null))
				{
				components.Dispose();
				}
			base.Dispose(disposing);
			}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkBench));
			this.inputControl = new WintinInput.InputControl();
			this.tabbedGroups = new Crownwood.Magic.Controls.TabbedGroups();
			this.tabbedGroupsImageList = new System.Windows.Forms.ImageList(this.components);
			this.menuControl = new Crownwood.Magic.Menus.MenuControl();
			this.statusBar = new System.Windows.Forms.StatusBar();
			((System.ComponentModel.ISupportInitialize)(this.tabbedGroups)).BeginInit();
			this.SuspendLayout();
			// 
			// inputControl
			// 
			this.inputControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.inputControl.LeaveTextSelected = false;
			this.inputControl.Location = new System.Drawing.Point(0, 367);
			this.inputControl.Name = "inputControl";
			this.inputControl.Size = new System.Drawing.Size(688, 24);
			this.inputControl.TabComplete = null;
			this.inputControl.TabIndex = 0;
			this.inputControl.FocusEvent += new WintinInput.InputControl.FocusEventHandler(this.inputControl_FocusEvent);
			this.inputControl.Input += new WintinInput.InputControl.InputControlEventHandler(this.inputControl_Input);
			// 
			// tabbedGroups
			// 
			this.tabbedGroups.AllowDrop = true;
			this.tabbedGroups.AtLeastOneLeaf = false;
			this.tabbedGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabbedGroups.ImageList = this.tabbedGroupsImageList;
			this.tabbedGroups.Location = new System.Drawing.Point(0, 25);
			this.tabbedGroups.Name = "tabbedGroups";
			this.tabbedGroups.ProminentLeaf = null;
			this.tabbedGroups.ResizeBarColor = System.Drawing.SystemColors.Control;
			this.tabbedGroups.Size = new System.Drawing.Size(688, 342);
			this.tabbedGroups.TabIndex = 1;
			// 
			// tabbedGroupsImageList
			// 
			this.tabbedGroupsImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.tabbedGroupsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabbedGroupsImageList.ImageStream")));
			this.tabbedGroupsImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// menuControl
			// 
			this.menuControl.AnimateStyle = Crownwood.Magic.Menus.Animation.System;
			this.menuControl.AnimateTime = 100;
			this.menuControl.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.menuControl.Direction = Crownwood.Magic.Common.Direction.Horizontal;
			this.menuControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.menuControl.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((byte)(0)));
			this.menuControl.HighlightTextColor = System.Drawing.SystemColors.MenuText;
			this.menuControl.Location = new System.Drawing.Point(0, 0);
			this.menuControl.Name = "menuControl";
			this.menuControl.Size = new System.Drawing.Size(688, 25);
			this.menuControl.Style = Crownwood.Magic.Common.VisualStyle.IDE;
			this.menuControl.TabIndex = 2;
			this.menuControl.TabStop = false;
			this.menuControl.Text = "menuControl";
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 391);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(688, 22);
			this.statusBar.TabIndex = 3;
			this.statusBar.Text = "statusBar";
			// 
			// WorkBench
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 413);
			this.Controls.Add(this.tabbedGroups);
			this.Controls.Add(this.inputControl);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.menuControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WorkBench";
			this.Text = "Wintin.Net";
			this.Resize += new System.EventHandler(this.WorkBench_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WorkBench_Closing);
			this.Load += new System.EventHandler(this.WorkBench_Load);
			this.Move += new System.EventHandler(this.WorkBench_Move);
			((System.ComponentModel.ISupportInitialize)(this.tabbedGroups)).EndInit();
			this.ResumeLayout(false);
			
			}
		#endregion

		[STAThread]
		static void Main() 
			{
			Application.Run(new WorkBench());
			}

		/// <summary>
		/// Sends script output to the connection of e.Session's main page; if no main page can be
		/// found, the text is dropped.
		/// </summary>
		public void OnTextToMud(object sender, InterpreterEventArgs e)
			{
			ManagedPuttyPanel main = FindMainPanel(e.Session);
			if(main != null)
				main.puttyControl.InString(e.Text);
			}

		/// <summary>
		/// Removes the first line from buf and returns it without its terminator. A \r\n or \n\r
		/// pair counts as one break, but \r\r or \n\n count as two, so "a\n\nb" returns "a" and
		/// leaves "\nb", whose next call returns an empty line. With no break, the whole buffer is
		/// returned and buf becomes empty.
		/// </summary>
		private string GetOneLine(ref string buf)
			{
			string line;
			int breakPos;
			char[] endOfLine = {'\r', '\n'};
			breakPos = buf.IndexOfAny(endOfLine);
			if(breakPos < 0)
				{
				line = buf;
				buf = "";
				return line;
				}

			line = buf.Substring(0,breakPos);
			// The terminator was the last character, so nothing remains.
			if(buf.Length == breakPos + 1)
				buf = "";
			else
				{
				// Two different break characters in a row form one terminator and both are
				// skipped; for "abc\r\ndef" the line is "abc" and buf becomes "def".
				if(buf[breakPos] != buf[breakPos+1])
					if(buf[breakPos+1] == '\r' || buf[breakPos+1] == '\n')
						{
						if(buf.Length == breakPos+2)
							buf = "";

						else
							buf = buf.Substring(breakPos+2);

						return line;
						}
				// A single terminator, or the same character twice: only one character is skipped.
				buf = buf.Substring(breakPos+1);
				}
			return line;
			}

		/// <summary>
		/// The main page gets the text unsplit unless e.OmitMainWindow is set. The text is then cut
		/// into lines that each end in \r\n, and every filtered window and pad of the same session
		/// sees each line. "hp 10\r\nmana\r\n" gives the lines "hp 10" and "mana"; an empty text
		/// still sends one blank line, because the loop body runs once before buf is tested.
		/// </summary>
		public void OnTextToDisplay(object sender, InterpreterEventArgs e)
			{
			ManagedPuttyPanel main = FindMainPanel(e.Session);

			if(!e.OmitMainWindow && main != null)
				main.puttyControl.OutString(e.Text);

			string buf = e.Text;

			do
			{
			string line = GetOneLine(ref buf) + "\r\n";

			//
			//  ###This is icky code.  It 'knows' that esc+8 (see VT 102 docs)
			//  signals the end of the 'connect' string.  Saving the connect string
			//  means that we don't need to remember details of host-specific
			//  password clearing (which can be complex).
			//
			if(buf == "\x001b8")
				{
				line += buf;
				buf = "";
				}

			// Each line is wrapped in an EncodedString so the filters can match it and forward its
			// encoded form.
			FilterReceivedText(new EncodedString(line), e.Session);
			} while(buf != "");
			}

		/// <summary>
		/// A special key goes to the Interpreter's soft-key table first, and a key that table
		/// handles is not used for scrolling; any other special key ends here with no action.
		/// Ordinary input is interpreted as typed text.
		/// </summary>
		private void inputControl_Input(object sender, WintinInput.InputControl.InputControlEventArgs args)
			{
			int action = 0;

			Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
				);
			if(args.special)
				{
				if(interpreter.InterpretSoftkey(args.text)) return;

				switch(args.control)
					{
					// The virtual-key codes of Page Up, Page Down, Home and End are turned into
					// scroll messages posted to the current main window.
					case (int)Keys.PageUp:
						action = PuttyInterface.WM_VSCROLL_PAGEUP;
						break;
					case (int)Keys.PageDown:
						action = PuttyInterface.WM_VSCROLL_PAGEDOWN;
						break;
					case (int)Keys.Home:
						action = PuttyInterface.WM_VSCROLL_HOME;
						break;
					case (int)Keys.End:
						action = PuttyInterface.WM_VSCROLL_END;
						break;
					}

				// The scroll message is posted to the current session's main terminal control.
				if(action != 0)
					{
					Message message = new Message();
					ManagedPuttyPanel main = FindMainPanel(CurrentInstance());
					message.HWnd = main.puttyControl.Handle;
					message.Msg = PuttyInterface.WM_VSCROLL;
					message.WParam = (IntPtr)action;
					main.puttyControl.PostMessage(ref message);
					}
				return;
				}

			interpreter.Interpret(args.text, true);
			}

		/// <summary>
		/// Saves the layout to the last loaded file when the property allows it, then unloads every
		/// service before the form closes.
		/// </summary>
		private void WorkBench_Closing(object sender, System.ComponentModel.CancelEventArgs e)
			{
			PropertyService propertyService = (PropertyService)GetSessionService(
						typeof(PropertyService)
				);

			if (propertyService.GetProperty("Interpreter.SaveWindowOnShutdown", true))
				{
				this.SaveWindowSettings("");
				}

			ServiceManager.Services.UnloadAllServices();

			}

		/// <summary>
		/// Stores the desktop bounds so InitialDisplay can restore them at the next start; Move
		/// shares this handler, since moving changes the position.
		/// </summary>
		private void WorkBench_Resize(object sender, EventArgs e)
			{
			PropertyService propertyService = (PropertyService)GetSessionService(
						typeof(PropertyService)
				);

			propertyService.SetProperty("MainWindow.X", base.DesktopBounds.X);
			propertyService.SetProperty("MainWindow.Y", base.DesktopBounds.Y);
			propertyService.SetProperty("MainWindow.Width", base.DesktopBounds.Width);
			propertyService.SetProperty("MainWindow.Height", base.DesktopBounds.Height);
			}

		private void WorkBench_Move(object sender, EventArgs e)
			{
			WorkBench_Resize( sender,  e);
			}

		/// <summary>
		/// Pauses the UI thread for 50 ms, then gives focus to the input line.
		/// </summary>
		private void keyboardHook_KeyPressed(object sender, KeyboardHook.KeyPressedEventArgs e)
			{
			System.Threading.Thread.Sleep(50);
			inputControl.Focus();
			}

		/// <summary>
		/// Capture runs only while the input line lacks focus: keys typed elsewhere raise
		/// KeyPressed and pull focus back, and capture stops once the input line has focus.
		/// </summary>
		private void inputControl_FocusEvent(object sender, bool hasFocus)
			{
			KeyboardHook keyboardHook = (KeyboardHook)GetSessionService(
				typeof(KeyboardHook)
				);
			keyboardHook.SetCapture(!hasFocus);
			}

		public void SetFocusToInput()
			{
			inputControl.Focus();
			}

		private void interpreter_ScriptChanged(object sender, string name)
			{
			// Path.GetFileName keeps only the last path segment, so a script at scripts/main.tin
			// shows as main.tin.
			this.Text = "Wintin.Net - " + Path.GetFileName(name);
			}

		#region Window Stuff
		//
		// Window Stuff
		//

		public void Exit()
			{ 
			base.Close();
			}

		/// <summary>
		/// Only pages that implement IManagedControl store extra settings inside the saved layout.
		/// </summary>
		private void OnPageSaving(TabbedGroups tg, TGPageSavingEventArgs e)
			{
			Control control = e.TabPage.Control;

			if(control is IManagedControl)
				((IManagedControl)control).WriteConfig(e.XmlOut);
			}

		/// <summary>
		/// A page whose ReadConfig throws keeps its defaults; the exception is swallowed so the
		/// rest of the layout still loads.
		/// </summary>
		private void OnPageLoading(TabbedGroups tg, TGPageLoadingEventArgs e)
			{
			Control control = e.TabPage.Control;
			IPuttyStore puttyStore = (IPuttyStore)GetSessionService(typeof(IPuttyStore));
			try
			{
			if(control is IManagedControl)
				((IManagedControl)control).ReadConfig(e.XmlIn);
			}
			catch(Exception exc)
			{
			string err = exc.Message;
			}

			}

		/// <summary>
		/// Close rules: the help editor saves its edits first. A main page stays open while it is
		/// the only main page or is still connected; a main page that may close tears down its
		/// session through CloseMainPage. Every other page always closes. The list-change notice is
		/// sent before the decision is made.
		/// </summary>
		private void OnPageCloseRequest(TabbedGroups tg, TGCloseRequestEventArgs e)
			{
			if(e.TabPage.Control is System.Windows.Forms.RichTextBox)
				SaveHelpPage(e.TabPage);

			Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
				);
			interpreter.OnListChanged();

			e.Cancel = false;
			if(e.TabPage.Control is ManagedPuttyPanel)
				{
				ManagedPuttyPanel panel = (ManagedPuttyPanel)e.TabPage.Control;

				if(panel.Main)
					if(CountMainPages() <= 1 || panel.Connected)
						e.Cancel = true;

				if(panel.Main && e.Cancel == false)
					CloseMainPage(panel);
				}
			}

		/// <summary>
		/// Disconnects, saves the session's scripts, picks another session to be current if this
		/// one was current, then removes the session.
		/// </summary>
		private void CloseMainPage(ManagedPuttyPanel panel)
			{
			panel.puttyControl.Disconnect();

			// save script
			Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(
					typeof(Interpreter),
					panel.Session
					);
			interpreter.SaveScripts();

			if(currentSession == panel.Session)
				{
				TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
				// The break leaves only the inner loop; the outer condition then stops the search
				// once currentSession has changed. If no other main page exists, currentSession
				// keeps the closed session's name.
				for(; leaf != null && currentSession == panel.Session; leaf = tabbedGroups.NextLeaf(leaf))
					{
					foreach(TabPage page in leaf.TabPages)
						{
						if(page.Control != null && page.Control is ManagedPuttyPanel)
							if(((ManagedPuttyPanel)page.Control).Main)
								{
								if(((ManagedPuttyPanel)page.Control).Session != currentSession)
									{
									currentSession = ((ManagedPuttyPanel)page.Control).Session;
									break;
									}
								}
						}
					}

				}

			// Runs after the scripts are saved, because the save goes through this session's
			// Interpreter.
			ServiceManager.Services.RemoveSession(panel.Session);
			panel.puttyControl = null; // make sure
			}

		/// <summary>
		/// Counts main terminal pages across all leaves; docked pads are not counted.
		/// </summary>
		private int CountMainPages()
			{
			int count = 0;
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			for(; leaf != null; leaf = tabbedGroups.NextLeaf(leaf))
				{
				foreach(TabPage page in leaf.TabPages)
					{
					if(page.Control != null && page.Control is ManagedPuttyPanel)
						if(((ManagedPuttyPanel)page.Control).Main)
							++count;
					}
				}
			return count;
			}

		/// <summary>
		/// Writes back only when the box is editable and its Modified flag is set, using the group
		/// name kept in Tag as the key.
		/// </summary>
		private void SaveHelpPage(TabPage helpPage)
			{
			System.Windows.Forms.RichTextBox textBox = (System.Windows.Forms.RichTextBox)helpPage.Control;
			if(textBox.ReadOnly == false && textBox.Modified)
				{
				GroupManager groupManager = (GroupManager)GetSessionService(typeof(GroupManager));
				groupManager.SetGroupComments((string)helpPage.Tag, textBox.Text);
				}
			}

		/// <summary>
		/// Returns the first page with this title in leaf order, whatever its control;
		/// FindWindowPanel differs by matching terminal pages only.
		/// </summary>
		private TabPage GetPageFromTitle(string title)
			{
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			for(; leaf != null; leaf = tabbedGroups.NextLeaf(leaf))
				{
				foreach(TabPage page in leaf.TabPages)
					{
					if(page.Title == title) return page;
					}
				}
			return null;
			}

		/// <summary>
		/// Maps each docked terminal pad's title to its Filters value. Hashtable.Add throws on a
		/// repeated key, so titles must be unique, which NewFloatingPad enforces for the pads it
		/// adds.
		/// </summary>
		public Hashtable GetFilterPopups()
			{
			Hashtable filters = new Hashtable ();
			foreach(Content content in dockingManager.Contents)
				{
				if(content.Control is ManagedPuttyPanel) filters.Add(content.Title, ((ManagedPuttyPanel)content.Control).puttyControl.Filters);
				}
			return filters;
			}

		/// <summary>
		/// Builds the same map for the secondary terminal pages in the tabs; main pages are left
		/// out.
		/// </summary>
		public Hashtable GetFilterWindows()
			{
			Hashtable filters = new Hashtable();

			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			for(; leaf != null; leaf = tabbedGroups.NextLeaf(leaf))
				{
				foreach(TabPage page in leaf.TabPages)
					if(page.Control != null && page.Control is ManagedPuttyPanel) 
						{
						if(!((ManagedPuttyPanel)page.Control).Main) 
							filters.Add(page.Title, ((ManagedPuttyPanel)page.Control).puttyControl.Filters);
						}
				}

			return filters;
			}

		private Content FindPadPanel(string title)
			{
			foreach(Content content in dockingManager.Contents)
				{
				if(content.Title == title) return content;
				}
			return null;
			}

		/// <summary>
		/// A title lookup limited to terminal pages. Main pages are looked up here by session name,
		/// so FindMainPanel, Connect and MakeWindowCurrent reach a main page directly only when its
		/// title equals its session.
		/// </summary>
		private TabPage FindWindowPanel(string title)
			{
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			for(; leaf != null; leaf = tabbedGroups.NextLeaf(leaf))
				{
				foreach(TabPage page in leaf.TabPages)
					{
					if(page.Control != null && page.Control is ManagedPuttyPanel)
						if(page.Title == title) 
							return page;
					}
				}
			return null;
			}

		/// <summary>
		/// Closes the first page with this title through OnPageCloseRequest, so the same veto rules
		/// apply as for a user close; removing inside the foreach is harmless because the method
		/// returns right away.
		/// </summary>
		public void DeleteWindow(string title) {
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			for(; leaf != null; leaf = tabbedGroups.NextLeaf(leaf)) {
			foreach(TabPage page in leaf.TabPages)
	if(page.Title == title) { 
		TGCloseRequestEventArgs e = new TGCloseRequestEventArgs(
				leaf,
				(TabControl)leaf.GroupControl,
				page
				); 
		OnPageCloseRequest(tabbedGroups, e);
		if(!e.Cancel) leaf.TabPages.Remove(page); 
		return;
		}
			}
		}

		public void RenamePad(string oldname, string newname)
			{
			Content content = FindPadPanel(oldname);
			if(content != null) 
				{
				content.Title = newname;
				content.FullTitle = newname;
				}
			}
		/// <summary>
		/// Removes the first content with that title; unknown names are ignored.
		/// </summary>
		public void DeletePad(string name)
			{
			Content content = FindPadPanel(name);
			if(content != null) dockingManager.Contents.Remove(content);

			}
		public bool PadExists(string name)
			{
			return FindPadPanel(name) != null;
			}
		/// <summary>
		/// A pad that shares a tabbed window with other pads counts as visible only when it is the
		/// selected tab there; otherwise its Visible flag decides.
		/// </summary>
		public bool PadVisible(string name)
			{
			Content content = FindPadPanel(name);
			if(content == null)
				return false;

			else if(content.ParentWindowContent is WindowContentTabbed)
				{
				WindowContentTabbed window = (WindowContentTabbed)content.ParentWindowContent;
				return (window.CurrentContent == content);
				}
			else
				return content.Visible;
			}

		/// <summary>
		/// Selects the pad's tab when it sits in a tabbed window, otherwise has the docking manager
		/// show it; unknown names are ignored.
		/// </summary>
		public void BringPadToFront(string name)
			{
			Content content = FindPadPanel(name);
			if (content == null) return;

			if (content.ParentWindowContent is WindowContentTabbed) 
				{
				WindowContentTabbed window = (WindowContentTabbed) content.ParentWindowContent;
				window.BringContentToFront(content);
				}
			else
				dockingManager.ShowContent(content);
			}

		/// <summary>
		/// Selects every page titled name in every leaf; when such a page is a main page, its
		/// session becomes current, while secondary pages leave currentSession as it is.
		/// </summary>
		public void MakeWindowCurrent(string name)
			{
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			for(; leaf != null; leaf = tabbedGroups.NextLeaf(leaf))
				{
				foreach(TabPage page in leaf.TabPages)
					{
					if(page.Title == name)
						{
						leaf.TabPages[name].Selected = true;
						if(page.Control is ManagedPuttyPanel)
							if(((ManagedPuttyPanel)page.Control).Main)
								{
								currentSession = ((ManagedPuttyPanel)page.Control).Session;
								}
						}
					}
				}
			}

		public void SetPadFilter(string title, string filters)
			{
			Content content = FindPadPanel(title);
			if(content != null) ((ManagedPuttyPanel)content.Control).puttyControl.Filters = filters;
			}
		/// <summary>
		/// Returns "" for a title that no pad uses.
		/// </summary>
		public string GetPadFilter(string title)
			{
			Content content = FindPadPanel(title);
			if(content != null) return ((ManagedPuttyPanel)content.Control).puttyControl.Filters;
			return "";
			}
		public Control GetPadControl(string title)
			{
			Content content = FindPadPanel(title);
			if(content != null) return content.Control;
			return null;
			}

		/// <summary>
		/// Main pages keep their title, because session lookups match on it.
		/// </summary>
		public void RenameWindow(string oldname, string newname)
			{
			TabPage page = FindWindowPanel(oldname);
			if(page != null) if(!(((ManagedPuttyPanel)page.Control).Main))
				page.Title = newname;
			}
		public void SetWindowFilter(string title, string filters)
			{
			TabPage page = FindWindowPanel(title);
			if(page != null) ((ManagedPuttyPanel)page.Control).puttyControl.Filters = filters;
			}
		public string GetWindowFilter(string title)
			{
			TabPage page = FindWindowPanel(title);
			if(page != null) return ((ManagedPuttyPanel)page.Control).puttyControl.Filters;
			return "";
			}

		/// <summary>
		/// Removes the first page with this title in leaf order directly, without the veto checks
		/// DeleteWindow applies, then tells the current session's Interpreter that the window list
		/// changed.
		/// </summary>
		public void DeleteWindowFilter(string title)
			{
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			while(leaf != null) 
				{
				foreach(TabPage page in new IterIsolate(leaf.TabPages))
				if(page.Title == title) 
					{
					leaf.TabPages.Remove(page); 
					Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
						);
					interpreter.OnListChanged();
					return;
					}
		leaf = tabbedGroups.NextLeaf(leaf);
				}
			}

		/// <summary>
		/// Removes the first docked terminal pad with this title; other content with the same title
		/// is left alone.
		/// </summary>
		public void DeletePadFilter(string title)
			{
			foreach(Content content in new IterIsolate(dockingManager.Contents))
				if(content.Control is ManagedPuttyPanel && content.Title == title)
					{
					dockingManager.Contents.Remove(content);
					return;
					}
			}

		/// <summary>
		/// Every non-main terminal page or pad of session receives the line through
		/// FilterTextToWindow. The pad titled "Debug" is skipped, which is why PopupCommand refuses
		/// that title. Main pages are excluded because OnTextToDisplay has already written to them.
		/// </summary>
		private void FilterReceivedText(EncodedString text, string session)
			{
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();

			while(leaf != null)
				{				
				foreach(TabPage page in leaf.TabPages)
					if(page.Control != null && page.Control is ManagedPuttyPanel)
						{
						ManagedPuttyPanel panel = (ManagedPuttyPanel)page.Control;
						if(panel.Main == false && panel.Session == session) FilterTextToWindow(panel.puttyControl, text);
						}
			leaf = tabbedGroups.NextLeaf(leaf);
			}

			// happens to be same type...
			foreach(Content content in dockingManager.Contents)
				if(content.Control != null && content.Control is ManagedPuttyPanel && content.Title != "Debug")
					{
					ManagedPuttyPanel panel = (ManagedPuttyPanel)content.Control;
					if(panel.Main == false && panel.Session == session) FilterTextToWindow(panel.puttyControl, text);
					}
			}

		/// <summary>
		/// A null pattern list lets every line through; otherwise the line is written once if any
		/// pattern matches. With the filter "tells|says" split into two patterns, a line that
		/// matches both is still written once.
		/// </summary>
		private void FilterTextToWindow(ManagedPuttyControl pc, EncodedString text)
			{
			if(pc.filter == null)
				pc.OutString(text.EncodedText);
			else
				foreach(string pattern in pc.filter)
					if(text.Match(pattern))
						{
						pc.OutString(text.EncodedText);
						break;
						}
			}

		/// <summary>
		/// Follows the same rule as WorkBench_Closing: saves to the last loaded layout file unless
		/// Interpreter.SaveWindowOnShutdown is false.
		/// </summary>
		public void SaveWindowSettingsOnClose()
			{
			PropertyService propertyService = (PropertyService)GetSessionService(typeof(PropertyService));

			if (propertyService.GetProperty("Interpreter.SaveWindowOnShutdown", true))
				{
				this.SaveWindowSettings("");
				}
			}

		/// <summary>
		/// An empty file argument saves to the layout last loaded; if no layout has been loaded,
		/// nothing is written. The file is written as ASCII.
		/// </summary>
		public void SaveWindowSettings(string file)
			{
			if(file != "")
				dockingManager.SaveConfigToFile(file, System.Text.Encoding.ASCII);
			else if(currentWindowSetting != "")
				dockingManager.SaveConfigToFile(currentWindowSetting, System.Text.Encoding.ASCII);
			}

		/// <summary>
		/// Swaps in a new layout while keeping live connections. It saves the old layout to its own
		/// file, sets connected terminal pages aside, clears the docked content and loads the file,
		/// then CreatePagesGroup puts the connected controls back. It then picks a current session,
		/// drops the services of sessions that lost their main page, and has each main page's
		/// Interpreter load its initial script.
		/// </summary>
		public void LoadWindowSettings(string file)
			{
			PropertyService propertyService = (PropertyService)GetSessionService(typeof(PropertyService));
			if (propertyService.GetProperty("Interpreter.SaveWindowOnShutdown", true))
				this.SaveWindowSettings("");
			ArrayList connectedWindows = new ArrayList();
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			while(leaf != null)
				{
				foreach(TabPage page in new IterIsolate(leaf.TabPages))
					if(page.Control is ManagedPuttyPanel && ((ManagedPuttyPanel)page.Control).Connected)
						connectedWindows.Add(page);
				leaf = tabbedGroups.NextLeaf(leaf);
				}

			((CollectionBase)dockingManager.Contents).Clear();
			// Recorded before the fallback below, so later saves go to the requested path and not
			// to the bundled default.
			currentWindowSetting = file;
			// For this load only, a missing file is replaced by options/defaultwindow.wnd next to
			// the executable.
			if(!File.Exists(file))
				{
				string binDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				string optionsDir = binDir + Path.DirectorySeparatorChar + "options";
				file = optionsDir + Path.DirectorySeparatorChar + "defaultwindow.wnd";
				}
		try
			{
			dockingManager.LoadConfigFromFile(file);
			}
		catch(Exception exc)
			{
			// A failed load is reported and the method goes on, so CreatePagesGroup still makes
			// sure at least one leaf and page exist.
			MessageBox.Show(exc.Message, "Error loading window settings");
			}
			CreatePagesGroup(connectedWindows);

		// find main
			currentSession = "";
			// Prefers the selected main page of the active leaf for the current session.
			leaf = tabbedGroups.ActiveLeaf;
			if(leaf != null)
				{
				foreach(TabPage page in leaf.TabPages)
					if(page.Selected)
						if(page.Control is ManagedPuttyPanel)
							if(((ManagedPuttyPanel)page.Control).Main)
								currentSession = ((ManagedPuttyPanel)page.Control).Session;
				}
			if(currentSession == "")
				{
				// Otherwise takes the first main page in leaf order; MakeWindowCurrent matches
				// titles, so this works only if that page's title equals its session.
				leaf = tabbedGroups.FirstLeaf();
				while(leaf != null && currentSession == "")
					{
					foreach(TabPage page in new IterIsolate(leaf.TabPages))
						if(page.Control is ManagedPuttyPanel)
							if(((ManagedPuttyPanel)page.Control).Main)
								{
								MakeWindowCurrent(((ManagedPuttyPanel)page.Control).Session);
								break;
								}
					leaf = tabbedGroups.NextLeaf(leaf);
					}
				}
			if(currentSession == "")
				{
				// Last resort for a layout with a non-main terminal page titled "Main": a real
				// main page for session "Main" is created, the old page is removed, and pages with
				// no session are assigned to "Main".
				TabPage page = FindWindowPanel("Main");
				if(page != null)
					if(page.Control is ManagedPuttyPanel)
						if(!(((ManagedPuttyPanel)page.Control).Main))
							{
							NewMainWindow("Main", "Main");
							MakeWindowCurrent("Main");
							leaf = tabbedGroups.FirstLeaf();
							while(leaf != null)
								{
								foreach(TabPage tabPage in new IterIsolate(leaf.TabPages))
									{
									if(leaf.TabPages.IndexOf(page) >= 0) leaf.TabPages.Remove(page);

									else if(tabPage.Control is ManagedPuttyPanel)
										if(((ManagedPuttyPanel)tabPage.Control).Session == null)
											((ManagedPuttyPanel)tabPage.Control).Session = "Main";

									}
								leaf = tabbedGroups.NextLeaf(leaf);
								}
							}
				}
			
			leaf = tabbedGroups.FirstLeaf();
			// Collects the sessions that still own a main page; any other registered session is
			// removed below, and the list-change notice is sent once.
			Hashtable mainSessions = new Hashtable();
			while(leaf != null)
				{
				foreach(TabPage page in leaf.TabPages)
					if(page.Control is ManagedPuttyPanel)
						if(((ManagedPuttyPanel)page.Control).Main)
							mainSessions.Add(((ManagedPuttyPanel)page.Control).Session, null);
				leaf = tabbedGroups.NextLeaf(leaf);
				}


			string[] sessions = ServiceManager.Services.GetSessions() ;
			bool dirty = false;
			foreach(string session in sessions)
				{
				if(!mainSessions.Contains(session))
					{
					ServiceManager.Services.RemoveSession(session);
					dirty = true;
					}
				}
			if(dirty)
				{
				Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
						);
				interpreter.OnListChanged();
				}


		// Check for load script
			leaf = tabbedGroups.FirstLeaf();
			// Each main page's Interpreter reloads the initial script for the mud and player its
			// control remembers.
			while(leaf != null)
				{
				foreach(TabPage page in new IterIsolate(leaf.TabPages))
					{
					if(page.Control is ManagedPuttyPanel)
						if(((ManagedPuttyPanel)page.Control).Main) 
							{
							ManagedPuttyPanel panel = (ManagedPuttyPanel)page.Control;
							Interpreter interpreter = (Interpreter)ServiceManager.Services.GetService(typeof(Interpreter), panel.Session);
							interpreter.LoadInitialScript(panel.puttyControl.mud, panel.puttyControl.player);
							}
					}
				leaf = tabbedGroups.NextLeaf(leaf);
				}
			}

		/// <summary>
		/// Connected pages that LoadWindowSettings set aside replace the controls of loaded
		/// terminal pages with the same title, and those with no match are added to the active
		/// leaf. An empty layout gets one leaf holding a main page whose title and session are both
		/// "Untitled". Help tabs stored in the layout are removed.
		/// </summary>
		protected void CreatePagesGroup(ArrayList connectedWindows)
			{
			TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
			while(leaf != null)
				{
				foreach(TabPage page in new IterIsolate(leaf.TabPages))
					if(page.Control is ManagedPuttyPanel)
						{
						foreach(TabPage connected in connectedWindows)
							if(page.Title == connected.Title)
								{
								page.Control = connected.Control;
								// Removing from the list while enumerating it works only because
								// the loop breaks right after.
								connectedWindows.Remove(connected);
								break;
								}
						}
				leaf = tabbedGroups.NextLeaf(leaf);
				}

				// Connected pages with no match are lost when no leaf is active.
				foreach(TabPage connected in connectedWindows)
					if(tabbedGroups.ActiveLeaf != null)
						tabbedGroups.ActiveLeaf.TabPages.Add(connected);

			leaf = tabbedGroups.FirstLeaf();
			if(leaf == null)
				{
				tabbedGroups.RootSequence.AddNewLeaf();
				leaf = tabbedGroups.RootSequence[0] as TabGroupLeaf;				
				TabPage untitled = new TabPage(
					"Untitled",
					new ManagedPuttyPanel("Untitled", true),
					0
					);
				untitled.ImageIndex = 0;
				untitled.Selected = true;
				leaf.TabPages.Add(untitled);
				}

// remove help tabs
			leaf = tabbedGroups.FirstLeaf();
			while(leaf != null)
				{
				foreach(TabPage page in new IterIsolate(leaf.TabPages))
					if(page.Title == "Group Help")
						leaf.TabPages.Remove(page); 

				leaf = tabbedGroups.NextLeaf(leaf);
				}
			}


		/// <summary>
		/// Tries a page titled session, then one titled currentSession, then the first main page in
		/// leaf order. The page is returned only if it is a main terminal page, otherwise null; for
		/// an unknown session while "s" is current, the page of "s" is returned.
		/// </summary>
		private ManagedPuttyPanel FindMainPanel(string session)
			{
			TabPage page = FindWindowPanel(session);
			if(page == null) page = FindWindowPanel(currentSession);

				if(page == null)
					{
					TabGroupLeaf leaf = tabbedGroups.FirstLeaf();
					for(; leaf != null && page == null; leaf = tabbedGroups.NextLeaf(leaf))
						{
						foreach(TabPage leafPage in leaf.TabPages)
							{
							if(leafPage.Control != null && leafPage.Control is ManagedPuttyPanel)
								if(((ManagedPuttyPanel)leafPage.Control).Main)
									{
									page = leafPage;
									break;
									}
							}
						}
					}

			if(page != null && page.Control is ManagedPuttyPanel && ((ManagedPuttyPanel)page.Control).Main)
				return (ManagedPuttyPanel)page.Control;
			return null;

			}

		/// <summary>
		/// Each pad that implements IManagedControl becomes a Popup element with Type, Title and
		/// its own config; the script explorer is stored as a marker with no config, and other
		/// content is not saved.
		/// </summary>
		private void SavePopupDetails(XmlTextWriter xmlOut) 
			{
			xmlOut.WriteStartElement("Popups");

			foreach(Content content in new IterIsolate(dockingManager.Contents)) 
				{
				if(content.Control is IManagedControl) 
					{
					xmlOut.WriteStartElement("Popup");
					xmlOut.WriteAttributeString("Type", ((IManagedControl)content.Control).Type());
					xmlOut.WriteAttributeString("Title", content.Title);
					((IManagedControl)content.Control).WriteConfig(xmlOut);
					xmlOut.WriteEndElement();
					}
				else if(content.Title == "Script Explorer") 
					{
					xmlOut.WriteStartElement("Popup");
					xmlOut.WriteAttributeString("Type", "Script Explorer");
					xmlOut.WriteAttributeString("Title", content.Title);
					xmlOut.WriteEndElement();
					}
				}

			xmlOut.WriteEndElement();
			}

		/// <summary>
		/// Reads elements until the reader has no more nodes and then closes it, so it must handle
		/// the last part of the custom data; any error stops reading silently. Each PuttyPanel or
		/// Browser element recreates a floating pad with its title and lets it read its config from
		/// the current position, and a Script Explorer element restarts the explorer.
		/// </summary>
		private void LoadPopupDetails(XmlTextReader xmlIn)
			{
			string type, title;
			PuttyStore puttyStore = (PuttyStore)GetSessionService(typeof(PuttyStore));

			try {
			while (xmlIn.Read() == true)
				if (xmlIn.NodeType == XmlNodeType.Element) 
					{
					type = xmlIn.GetAttribute("Type");
					title = xmlIn.GetAttribute("Title");
					if(type == "PuttyPanel")
						{
						// Popup terminal pads are created with an empty session name here.
						ManagedPuttyPanel panel = new ManagedPuttyPanel("", false);
						NewFloatingPad(panel, title);
						panel.puttyControl.ReadConfig(xmlIn);
						}
					else if(type == "Browser")
						{
						NewFloatingPad(new ManagedBrowser(), title);
						Content content = dockingManager.Contents[title];
						((ManagedBrowser)content.Control).ReadConfig(xmlIn);
						}
					else if(type == "Script Explorer")
						{
						VisualScripts visualScripts = (VisualScripts)GetSessionService(typeof(VisualScripts));
						visualScripts.StartScriptExplorer();
						}
					}
			}
		catch
			{
			}
		xmlIn.Close();
			}

		/// <summary>
		/// Empty until a main page becomes current.
		/// </summary>
		public string CurrentInstance()
			{
			return currentSession;
			}

		/// <summary>
		/// Adds a separator and a Connect or Disconnect item, matching the live state, to the tab
		/// menu of main pages other than the "Untitled" placeholder; the panel is carried in the
		/// command's Tag.
		/// </summary>
		private void tabbedGroups_PageContextMenu(TabbedGroups tg, Crownwood.Magic.Controls.TGContextMenuEventArgs e)
			{
			if(e.TabPage.Control is ManagedPuttyPanel)
				{
				ManagedPuttyPanel panel = (ManagedPuttyPanel)e.TabPage.Control;
				if(panel.Main)
					if(panel.Session != "Untitled")
						{
						MenuCommand menuCommand = new MenuCommand(panel.Connected? "Disconnect" : "Connect");
						e.ContextMenu.MenuCommands.Add(new MenuCommand("-"));
						e.ContextMenu.MenuCommands.Add(menuCommand);
						menuCommand.Tag = panel;
						menuCommand.Click += new EventHandler(connectionMenuCommand_Click);
						}
				}

			}

		/// <summary>
		/// Checks the connection state again at click time, so a change made after the menu opened
		/// is respected.
		/// </summary>
		private void connectionMenuCommand_Click(object sender, EventArgs e)
			{
			ManagedPuttyPanel panel = (ManagedPuttyPanel)((MenuCommand)sender).Tag;
			if(panel.Main)
				{
				if(panel.Connected)
					Disconnect(panel.Session);
				else
					ReConnect(panel.Session);
				}
			}

		/// <summary>
		/// The tooltip is created on Load and owned by components, so it is disposed with the form.
		/// </summary>
		private void WorkBench_Load(object sender, EventArgs e)
			{
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.toolTip.AutoPopDelay = 5000;
			this.toolTip.InitialDelay = 300;
			this.toolTip.ReshowDelay = 50;
			this.toolTip.ShowAlways = true;
			}

		/// <summary>
		/// Showing or hiding a pad changes what the window list holds, so both handlers call
		/// OnListChanged on the current session's Interpreter.
		/// </summary>
		private void dockingManager_ContentShown(Content content, EventArgs e)
			{
			Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
				);
			interpreter.OnListChanged();
			}

		private void dockingManager_ContentHidden(Content content, EventArgs e)
			{
			Interpreter interpreter = (Interpreter)GetSessionService(
						typeof(Interpreter)
				);
			interpreter.OnListChanged();
			}

		/// <summary>
		/// Stores the tab layout as ASCII text inside a TabbedGroups element, followed by the
		/// Popups element; Popups must stay last because LoadPopupDetails reads to the end and
		/// closes the reader.
		/// </summary>
		private void dockingManager_SaveCustomConfig(XmlTextWriter xmlOut)
			{
			xmlOut.WriteStartElement("WintinData");

			Encoding ascii = Encoding.ASCII;
			byte[] buffer =  tabbedGroups.SaveConfigToArray(Encoding.ASCII);
			char[] chars = new char[ascii.GetCharCount(buffer, 0, buffer.Length)];
			ascii.GetChars(buffer, 0, buffer.Length, chars, 0);
			xmlOut.WriteElementString("TabbedGroups", new string(chars));

			SavePopupDetails(xmlOut);

			xmlOut.WriteEndElement();
			}

		/// <summary>
		/// Walks the custom block: TabbedGroups is read as a string, turned back into ASCII bytes
		/// and loaded; Popups is passed to LoadPopupDetails; any other element ends the inner loop.
		/// Reading stops at the closing WintinData tag, and errors end parsing without being
		/// reported.
		/// </summary>
		private void dockingManager_LoadCustomConfig(XmlTextReader xmlIn)
			{
			try {
			while(xmlIn.Read() == true)
				{
				while(xmlIn.NodeType == XmlNodeType.Element)
					if(xmlIn.Name == "TabbedGroups")
						{
						Encoding ascii = Encoding.ASCII;
						// ReadElementString moves past the element, so the inner loop then checks
						// the node that follows.
						string layout = xmlIn.ReadElementString();
						byte[] buffer =  ascii.GetBytes(layout);
						tabbedGroups.LoadConfigFromArray(buffer);
						}
					else if(xmlIn.Name == "Popups") 
						{
						LoadPopupDetails(xmlIn);
						}
					else break;

				if(xmlIn.NodeType == XmlNodeType.EndElement && xmlIn.Name == "WintinData") return;
				}
			}
			catch (System.Exception exc)
			{
			string err = exc.Message;
			}
			}

		/// <summary>
		/// Every tab control the groups create reports page focus, which is how clicking a main tab
		/// switches the current session.
		/// </summary>
		private void tabbedGroups_TabControlCreated(TabbedGroups tg, TabControl tabControl)
			{
			tabControl.PageGotFocus += new EventHandler(this.tabControl_PageGotFocus);
			}

		/// <summary>
		/// Treats a change of active leaf as focus on that leaf's selected page.
		/// </summary>
		private void tabbedGroups_ActiveLeafChanged(object sender, EventArgs e)
			{
			if(tabbedGroups.ActiveLeaf != null)
				{
				TabControl groupControl = (TabControl)tabbedGroups.ActiveLeaf.GroupControl;
				if(groupControl != null)
					tabControl_PageGotFocus(groupControl, null);
				}
			}

		/// <summary>
		/// Only a selected main terminal page changes currentSession; secondary pages and browsers
		/// keep the previous session.
		/// </summary>
		private void tabControl_PageGotFocus(object sender, System.EventArgs e)
			{
			TabControl tabControl = (TabControl)sender;
			if(tabControl.SelectedTab != null)
				if(tabControl.SelectedTab.Control is ManagedPuttyPanel)
					{
					ManagedPuttyPanel panel = (ManagedPuttyPanel)tabControl.SelectedTab.Control;
					if(panel.Main) 
						{
						currentSession = panel.Session;
						System.Diagnostics.Debug.WriteLine(currentSession + " got focus");
						}
					}
			}

		/// <summary>
		/// Finds any page with this title, or creates a secondary terminal page for session, then
		/// sets its patterns by splitting on '|': "a|b" gives two patterns, and "" gives null so
		/// every line passes. An existing page of another type is left unchanged.
		/// </summary>
		public void AddWindowFilter(string title, string filterstring, string session)
			{
			TabPage page;
			if((page = GetPageFromTitle(title)) == null)
				page = this.NewPage(title, session, false);

			if(page.Control is ManagedPuttyPanel)
				{
				ManagedPuttyControl pc = ((ManagedPuttyPanel)page.Control).puttyControl;
				if(filterstring != "")
					pc.filter = filterstring.Split('|');
				else
					pc.filter = null;
				}
			}
		/// <summary>
		/// An empty url opens about:blank; an existing non-browser page with this title is left
		/// unchanged. The browser is tied to the current session.
		/// </summary>
		public void AddHtmlWindow(string title, string url)
			{
			if(url == "") url = "about:blank";
			TabPage page;
			if((page = GetPageFromTitle(title)) == null)
				page = this.NewHtmlPage(title);

			if(page.Control is ManagedBrowser)
				{
				((ManagedBrowser)page.Control).Url = url;
				((ManagedBrowser)page.Control).Session = currentSession;
				}
			}
		/// <summary>
		/// Works like AddHtmlWindow but in a floating pad; each call widens the control by one
		/// pixel, so three calls add 3 to its width.
		/// </summary>
		public void AddHtmlPopup(string title, string url)
			{
			if(url == "") url = "about:blank";
			Content content;
			if((content = dockingManager.Contents[title]) == null)
				{
				NewFloatingPad(new ManagedBrowser(), title);
				content = dockingManager.Contents[title];
				}

			if(content.Control is ManagedBrowser)
				{
				content.BringToFront();
				content.Control.Size = new Size(content.Control.Size.Width + 1, content.Control.Size.Height);
				((ManagedBrowser)content.Control).Url = url;
				content.Control.Invalidate();
				((ManagedBrowser)content.Control).Session = currentSession;
				}

			}
		/// <summary>
		/// On first use, creates a floating terminal pad for session and routes its ReceivedText
		/// events to that session's ReceivedText service. It then brings the pad forward and sets
		/// its patterns the same way AddWindowFilter does.
		/// </summary>
		public void AddPadFilter(string title, string filterstring, string session)
			{
			Content content;
			if((content = dockingManager.Contents[title]) == null)
				{
				ManagedPuttyPanel panel = new ManagedPuttyPanel(session, false);
				NewFloatingPad(panel, title);
				ReceivedText receivedText = (ReceivedText)ServiceManager.Services.GetService(typeof(ReceivedText), session);
				panel.puttyControl.ReceivedText += new PuttyControl.PuttyControl.ReceivedTextEventHandler(receivedText.OnReceivedText);
				content = dockingManager.Contents[title];
				}

			if(content.Control is ManagedPuttyPanel)
				{
				content.BringToFront();
				content.Control.Size = new Size(content.Control.Size.Width + 1, content.Control.Size.Height);
				content.Control.Invalidate();
				ManagedPuttyControl pc = ((ManagedPuttyPanel)content.Control).puttyControl;
				if(filterstring != "")
					pc.filter = filterstring.Split('|');
				else
					pc.filter = null;
				}
			}
		/// <summary>
		/// Clears both the tab page and the pad with this title when both exist.
		/// </summary>
		public void ClearWindow(string title)
			{
			TabPage page = GetPageFromTitle(title);
			if(page != null)
				if(page.Control is IManagedControl) 
					((IManagedControl)page.Control).Clear();

			Content content = FindPadPanel(title);
			if(content != null)
				if(content.Control is IManagedControl) 
					((IManagedControl)content.Control).Clear();
			}

		/// <summary>
		/// Sends the text to both the tab page and the pad with this title when both exist.
		/// </summary>
		public void SendToWindow(string title, string text)
			{
			TabPage page = GetPageFromTitle(title);
			if(page != null)
				((IManagedControl)page.Control).SetText(text);

			Content content = FindPadPanel(title);
			if(content != null)
				if(content.Control is IManagedControl) 
					((IManagedControl)content.Control).SetText(text);
			}

		private void BrowseToWindow(string title, string url)
			{
			TabPage page = GetPageFromTitle(title);
			if(page != null)
				if(page.Control is ManagedBrowser)
					((ManagedBrowser)page.Control).Url = url;

			Content content = FindPadPanel(title);
			if(content != null)
				if(content.Control is ManagedBrowser)
					((ManagedBrowser)content.Control).Url = url;
			}

		/// <summary>
		/// With no title, the current session's name is used, which is the title of its main page.
		/// </summary>
		private void ClearWindowCommand(string args)
			{
			string title = commandInterpreter.GetVArgInBraces(ref args, true);
			if(title == "") title = CurrentInstance();
			ClearWindow(title);
			}

		/// <summary>
		/// Both arguments are required; the text is sent with \r\n appended.
		/// </summary>
		private void SendToWinCommand(string args)
			{
			string title = commandInterpreter.GetVArgInBraces(ref args, false);
			string text = commandInterpreter.GetArgInBraces(ref args, true);
			if(title == "" || text == "")
				{
				commandInterpreter.Display("#syntax: #sendtowin <window title> <text>.\r\n");
				return;
				}

			SendToWindow(title, text + "\r\n");
			}

		/// <summary>
		/// Debug and Script Explorer are reserved titles: FilterReceivedText skips Debug, and
		/// SavePopupDetails stores Script Explorer as a marker.
		/// </summary>
		private void PopupCommand(string args, string session)
			{
			string title = commandInterpreter.GetVArgInBraces(ref args, false);
			string filters = commandInterpreter.GetVArgInBraces(ref args, true);
			if(title == "")
				{
				commandInterpreter.Display("#syntax: #popup <window title> <window filter>.\r\n");
				return;
				}
			if(title == "Debug" || title == "Script Explorer")
				{
				commandInterpreter.Display("#sorry, you can't use " + title + " as a window title.\r\n");
				return;
				}
			
			AddPadFilter(title, filters, session);
			}

		private void HtmlPopupCommand(string args)
			{
			string title = commandInterpreter.GetVArgInBraces(ref args, false);
			string url = commandInterpreter.GetVArgInBraces(ref args, true);
			if(title == "")
				{
				commandInterpreter.Display("#syntax: #htmlpopup <window title> [<url>].\r\n");
				return;
				}
			if(title == "Debug" || title == "Script Explorer")
				{
				commandInterpreter.Display("#sorry, you can't use " + title + " as a window title.\r\n");
				return;
				}
			
			AddHtmlPopup(title, url);
			}

		private void HtmlWindowCommand(string args)
			{
			string title = commandInterpreter.GetVArgInBraces(ref args, false);
			string url = commandInterpreter.GetVArgInBraces(ref args, true);
			if(title == "")
				{
				commandInterpreter.Display("#syntax: #htmlwindow <title> [<url>].\r\n");
				return;
				}

			AddHtmlWindow(title, url);
			}

		/// <summary>
		/// Only browsers already open under this title change; nothing new is created.
		/// </summary>
		private void HtmlBrowseCommand(string args)
			{
			string title = commandInterpreter.GetVArgInBraces(ref args, false);
			string url = commandInterpreter.GetVArgInBraces(ref args, true);
			if(title == "" || url == "")
				{
				commandInterpreter.Display("#syntax: #htmlbrowse <window title> <url>.\r\n");
				return;
				}

			BrowseToWindow(title, url);
			}

		/// <summary>
		/// Searches the current main page: screen lines from index 1 upward, then scrollback from
		/// -1 downward, until the control returns null. Each hit is placed in front of the earlier
		/// ones, so with all set, hits "x" then "y" print as "y" above "x"; without all, the first
		/// hit ends the search. An empty pattern matches every line.
		/// </summary>
		private void FindCommand(string args, bool all)
			{
			int i = 1;
			string screenLine;
			ManagedPuttyPanel panel = FindMainPanel(CurrentInstance());
			string found = "";
			args = args.Trim();

			while((found == "" || all) && ((screenLine = panel.puttyControl.GetScreenLine(i++)) != null))
				if(screenLine.IndexOf(args) >= 0)
					found = screenLine + "\r\n" + found;

			i = -1;
			while((found == "" || all) && ((screenLine = panel.puttyControl.GetScrollbackLine(i--)) != null))
				if(screenLine.IndexOf(args) >= 0)
					found = screenLine + "\r\n" + found;

			if(found != "") commandInterpreter.Display(found);
			}

		/// <summary>
		/// Shows fixed text in panel n and clears any variable binding, so the timer does not
		/// overwrite it.
		/// </summary>
		private void PanelCommand(string args)
			{
			string panelNumber, text;
			panelNumber = commandInterpreter.GetVArgInBraces(ref args, false);
			text = commandInterpreter.GetVArgInBraces(ref args, true);
			int panelNo = PanelCheck(panelNumber, text, "#syntax: #panel <panel number> <variable name>.\r\n");
			if(panelNo < 0) return;
			displayPanel[panelNo-1].panel.Text = text;
			displayPanel[panelNo-1].varName = null;
			}

		/// <summary>
		/// Binds panel n to a variable of this session; with enable false it clears the binding and
		/// the text instead. A leading $ is stripped, so "$hp" binds "hp".
		/// </summary>
		private void PanelVarCommand(string args, string session, bool enable)
			{
			string panelNumber, varName;
			panelNumber = commandInterpreter.GetArgInBraces(ref args, false);
			varName = commandInterpreter.GetArgInBraces(ref args, true);
			// For #pvar, an empty name is passed as null to force the syntax message; #unpvar
			// needs only the number.
			int panelNo = PanelCheck(panelNumber, enable && varName == ""? null : varName, enable? "#syntax: #pvar <panel number> <variable name>.\r\n":"#syntax: #unpvar <panel number>.\r\n");
			if(panelNo < 0) return;
			if(enable)
				{
				displayPanel[panelNo-1].varName = (varName[0] == '$'? varName.Substring(1): varName);
				// A null cached value makes the next tick repaint the panel.
				displayPanel[panelNo-1].varValue = null;
				displayPanel[panelNo-1].session = session;
				}
			else
				{
				displayPanel[panelNo-1].varName = null;
				displayPanel[panelNo-1].panel.Text = "";
				displayPanel[panelNo-1].session = "";
				}

			}
		private void BossCommand()
			{
			this.WindowState = FormWindowState.Minimized;
			}

		private void WindowCommand(string args, string session)
			{
			string title = commandInterpreter.GetArgInBraces(ref args, false);
			string filters = commandInterpreter.GetVArgInBraces(ref args, true);
			if(title == "")
				commandInterpreter.Display("#syntax: #window <window title> <window filter>.\r\n");
			else
				AddWindowFilter(title, filters, session);
			}

		/// <summary>
		/// Returns the 1-based panel number, or -1. It prints errorText for a null argument or a
		/// non-number, and a range message for numbers outside 1..PanelDispItems; with 3 panels,
		/// "0" and "4" are out of range.
		/// </summary>
		private int PanelCheck(string panelNumber, string panelText, string errorText)
			{
			if(panelNumber == null || panelText == null)
				{
				commandInterpreter.Display(errorText);
				return -1;
				}
			int panelNo;
			try
			{
			panelNo = System.Convert.ToInt32(panelNumber);
			}
			catch
			{
			commandInterpreter.Display(errorText);
			return -1;
			}
			if(panelNo <= 0 || panelNo > PanelDispItems)
				{
				commandInterpreter.Display("#panel number is out of range.\r\n");
				return -1;
				}
			return panelNo;
			}

		/// <summary>
		/// Writes one "#pvar n name" line per bound panel, numbered from 1, so panel index 1 bound
		/// to hp gives "#pvar 2 hp", which replays through ProcessCommand.
		/// </summary>
		public void SavePanels(System.IO.StreamWriter sw)
			{
			for(int i=0; i<PanelDispItems; ++i)
				{
				if(displayPanel[i].varName != null && displayPanel[i].varName != "")
					sw.WriteLine("#pvar " + (i+1).ToString() + " " + displayPanel[i].varName);
				}
			}
		#endregion

		/// <summary>
		/// State of one status panel: a null varName means fixed text, varValue is the text last
		/// shown, and session picks whose VarList is read.
		/// </summary>
		private class DisplayPanel
			{
			public System.Windows.Forms.StatusBarPanel panel;
			public string varName;
			public string varValue;
			public string session;
			}

		/// <summary>
		/// Updates the clock when the second changes, and repaints a bound panel only when its
		/// value differs from varValue, showing "&lt;undefined&gt;" for a missing variable. If a
		/// panel's session has no VarList, the tick ends there and later panels are skipped.
		/// </summary>
		private void WorkBench_TimerEvent(
				object sender,
				EventArgs e
				)
			{
			if (prevTime.Second != System.DateTime.Now.Second)
				{
				prevTime = System.DateTime.Now;
				panelTime.Text = System.DateTime.Now.ToLongTimeString();
				}

			for(int i=0; i<PanelDispItems; ++i)
				{
				if(displayPanel[i].varName != null)
					{
					VarList varList = (VarList)ServiceManager.Services.GetService(typeof(VarList), displayPanel[i].session);
					if(varList == null) return;
					VarItem variable = (VarItem)varList.Search(displayPanel[i].varName);
					if(variable != null)
						{
						if(displayPanel[i].varValue != variable.Payload)
							{
							displayPanel[i].panel.Text = variable.Payload;
							displayPanel[i].varValue = variable.Payload;
							}
						}
					else 
						{
						if(displayPanel[i].varValue != "<undefined>")
							{
							displayPanel[i].panel.Text = "<undefined>";
							displayPanel[i].varValue = "<undefined>";
							}
						}
					}
				}
			}

		/// <summary>
		/// Runs one window or panel command with the Interpreter of session available to the
		/// handlers; unknown verbs do nothing, and "end" closes the form.
		/// </summary>
		public void ProcessCommand(string verb, string args, string session)
			{
			commandInterpreter = (Interpreter)ServiceManager.Services.GetService(typeof(Interpreter), session);
			if(verb == "panel")
				PanelCommand(args);
			else if(verb == "pvar")
				PanelVarCommand(args, session, true);
			else if(verb == "unpvar")
				PanelVarCommand(args, session, false);
			else if(verb == "window")
				WindowCommand(args, session);
			else if(verb == "popup")
				PopupCommand(args,session);
			else if(verb == "clearwin")
				ClearWindowCommand(args);
			else if(verb == "boss")
				BossCommand();
			else if(verb == "sendtowin")
				SendToWinCommand(args);
			else if(verb == "findlast")
				FindCommand(args, false);
			else if(verb == "findall")
				FindCommand(args, true);
			else if(verb == "htmlpopup")
				HtmlPopupCommand(args);
			else if(verb == "htmlwindow")
				HtmlWindowCommand(args);
			else if(verb == "htmlbrowse")
				HtmlBrowseCommand(args);
			else if(verb == "end")
				this.Close();
			commandInterpreter = null;
			}
		}
	}
