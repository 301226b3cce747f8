using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace ScriptEngine
{

	//a ScriptEngine command to process
	public interface ICommand
	{
		/// <summary>
		/// verb is the command word, args the rest of the line, session the session it applies to.
		/// </summary>
		void ProcessCommand(string verb, string args, string session);
	}


	/// <summary>
	/// Interface for Plugins that will resolve connection-handle names into address/port
	/// pairs, and that will be able to do auto-logon when Wintin connects
	/// </summary>
	public interface IConnectionHandler
	{
		/// <summary>
		/// Returns whether the names were resolved; address, port and scriptfile are meaningful
		/// only when true.
		/// </summary>
		bool Lookup(string mudName, string charName, out string address, out int port, out string scriptfile);

		/// <summary>
		/// Runs the logon sequence for the given character on an already open session.
		/// </summary>
		void AutoLogon(string mudName, string charName, string session);

	}

	/// <summary>
	/// Interface for objects that wrap existing UI controls (mainly the split-window scrolling ones)
	/// to allow Filter pads to perform a common set of operations on various control types.
	/// </summary>
	public interface IManagedControl
	{
		string Session
		{
			get; set;
		}
		
		//for filter windows pad
		void SetText(string text);
		/// <summary>
		/// WriteConfig and ReadConfig should mirror each other so a saved pad can be restored.
		/// </summary>
		void WriteConfig(XmlTextWriter writer);
		void ReadConfig(XmlTextReader reader);
		/// <summary>
		/// Names the kind of wrapped control, for recording alongside its configuration.
		/// </summary>
		string Type();
		void Clear();

	}

	// Interface for a compiled script that takes in only a ref to Wintin
	public interface IScript
	{
		/// <summary>
		/// Entry point of a compiled script; all access to the client goes through wintin.
		/// </summary>
		void Main(Wintin wintin);
	}

	public interface IScriptElement
	{
		string Trigger
		{
			get; set;
		}
		string Payload
		{
			get; set;
		}
		bool Enabled
		{
			get; set;
		}
		string Group
		{
			get; set;
		}

		/// <summary>
		/// Tests whether this element's Trigger fires on one piece of received text.
		/// </summary>
		bool Match(EncodedString input);
	}

	public interface IScriptList
	{
		void SaveScripts(string group, System.IO.StreamWriter sw);
		Hashtable CollectGroups();
		Hashtable GetElements();

		/// <summary>
		/// Groups are identified by name; these calls act on every element sharing that Group
		/// value.
		/// </summary>
		void EnableGroup(string group, bool enabled);
		void DeleteGroup(string group);
		void AddNewWithDefaults(string group);
		/// <summary>
		/// Returns whether the user accepted the edit.
		/// </summary>
		bool PropertyDialog(AbstractScriptItem item);
		/// <summary>
		/// Ends the list's activity.
		/// </summary>
		void Kill();
		void RenameGroup(string oldName, string newName);
	}

	public interface ISession
	{
		//Show the character picker dialog, possibly with the selected mud name, 
		//and possibly by just connecting with a session name
		void Connect(string mudName, string charName, string session);
		void ReConnect(string session);
		void Disconnect(string session);
		void Settings();	//display a character dialog in 'editing' mode
	}

	public interface IViewManager
	{
		void NewView();
		void NewMainWindow(string title, string session);
		void DeleteWindow(string title);
		bool IsMainWindow(string title);
		bool IsMainWindowConnected(string title);
		/// <summary>
		/// Windows and pads are addressed by title, so titles need to be unique.
		/// </summary>
		bool IsWindow(string title);	//main window, or filtered window
		void NewPad(System.Windows.Forms.Control control, string title);
		void NewFloatingPad(System.Windows.Forms.Control control, string title);
		void ShowScriptHelp(string groupname, bool editable);
		Hashtable GetFilterPopups();
		Hashtable GetFilterWindows();
		void RenamePad(string oldname, string newname);
		void DeletePad(string name);
		bool PadExists(string name);
		bool PadVisible(string name);
		void BringPadToFront(string name);
		void MakeWindowCurrent(string name);
		void ShowContextMenu(ContextMenu menu);
		Control GetPadControl(string name);
		void RenameWindow(string oldname, string newname);

		/// <summary>
		/// Filters decide which received text a filter pad or window shows; the Add forms also tie
		/// it to a session.
		/// </summary>
		void SetPadFilter(string title, string filter);
		string GetPadFilter(string title);
		void SetWindowFilter(string title, string filter);
		string GetWindowFilter(string title);
		void AddWindowFilter(string title, string filter, string session);
		void AddPadFilter(string title, string filter, string session);
		void DeletePadFilter(string title);
		void DeleteWindowFilter(string title);
		void InsertCommand(string command);
		void Copy();
		void Paste();
	}

	/// <summary>
	/// Names the session the user is working in now (the focused main page).
	/// </summary>
	public interface IInstance
	{
		string CurrentInstance();
	}

	public delegate void InterpreterEventHandler(object sender, InterpreterEventArgs e);

	public delegate void ReceivedTextEventHandler(object sender, ReceivedTextEventArgs e);

}
