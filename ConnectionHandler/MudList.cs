using ICSharpCode.Core.Services;

using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Runtime.CompilerServices;

using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.Properties;

namespace ConnectionHandler {
	/// <summary>
	/// Holds info about a mud connection.
	/// </summary>
	
	public class MudInfo
	{
		/// <summary>
		/// Mud name.
		/// </summary>
		public string name = "";
		
		/// <summary>
		/// Address (with optional port).
		/// </summary>
		public string address = "";
		
		/// <summary>
		/// Port number.
		/// </summary>
		public int port = 0;
		
		/// <summary>
		/// Autologon on.
		/// </summary>
		public bool autoLogon = false;
		
		/// <summary>
		/// Autoreconnect on.
		/// </summary>
		public bool reconnect = false;
		
		/// <summary>
		/// User-name prompt.
		/// </summary>	
		public string namePrompt = "";
		
		/// <summary>
		/// Password prompt.
		/// </summary>
		public string passwordPrompt = "";
		
		/// <summary>
		/// Filename for associated script.
		/// </summary>
		public string scriptFile = "";
		
		/// <summary>
		/// Filename for window layout information.
		/// </summary>
		public string windowFile = "";
		
		/// <summary>
		/// Information / docs url.
		/// </summary>
		public string infoUrl = "";
		
		/// <summary>
		/// Mud-bytes rating for this mud, shown as its rank.
		/// </summary>
		public string rating = "";
			
		/// <summary>
		/// Constructor
		/// </summary>
		public MudInfo()
		{
		}
		
		/// <summary>
		/// Copy constructor.
		/// </summary>
		public MudInfo(MudInfo source)
		{
			name = source.name;
			address = source.address;
			port = source.port;
			autoLogon = source.autoLogon;
			reconnect = source.reconnect;
			namePrompt = source.namePrompt;
			passwordPrompt = source.passwordPrompt;
			scriptFile = source.scriptFile;
			windowFile = source.windowFile;
			infoUrl = source.infoUrl;
			rating = source.rating;
		}

		/// <summary>
		/// Read from xml file.
		/// </summary>
		/// <param name="reader">
		/// The xml text-reader.
		/// </param>
		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{				
					// ReadString consumes the element's text, so a repeated element overwrites the
					// earlier value.
					if ( reader.Name == "Name" )					
						name = reader.ReadString();
						
					else if ( reader.Name == "Address" )					
						address = reader.ReadString();
						
					else if ( reader.Name == "Port" ) {				
						// int.Parse throws on an empty or non-numeric Port, and the caller catches
						// that for this entry.
						port = int.Parse(reader.ReadString());
                    }
                    				
					else if (reader.Name == "Reconnect" ) {				
						// Only the exact lowercase "true" enables the flag; anything else,
						// including "True", reads as false.
						reconnect = (reader.ReadString() == "true");
					}
                    
					else if ( reader.Name == "NamePrompt" )					
						namePrompt = reader.ReadString();
						
					else if ( reader.Name == "PasswordPrompt" )					
						passwordPrompt = reader.ReadString();
						
					else if ( reader.Name == "AutoLogon" ) {				
						autoLogon = (reader.ReadString() == "true");
					}
					
					else if ( reader.Name == "Scriptfile" )					
						scriptFile = reader.ReadString();

					else if ( reader.Name == "Windowfile" )					
						windowFile = reader.ReadString();

					else if ( reader.Name == "Info" )					
						infoUrl = reader.ReadString();
						
					else if ( reader.Name == "Rating" )					
						rating = reader.ReadString();
				}
				else if ( reader.NodeType == XmlNodeType.EndElement )
				{
					// Reading stops at this entry's closing Muds tag, leaving the reader
					// positioned for the next entry.
					if ( reader.Name == "Muds" )
					{
						// An unnamed entry takes its address as its name because the name is used
						// as the hashtable key.
						if (name == "")
							name = address;
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Write to xml file.
		/// </summary>
		/// <param name="writer">
		/// The xml text-writer.
		/// </param>
		public void WriteXml(XmlWriter writer)
		{	
			// Element names must match those in ReadXml, including the casing of "Scriptfile" and
			// "Windowfile".
			writer.WriteStartElement("Muds");
			
			writer.WriteElementString("Name",name);
			writer.WriteElementString("Address",address);
			writer.WriteElementString("Port",port.ToString());
			writer.WriteElementString("Reconnect",(reconnect?"true":"false"));
			writer.WriteElementString("NamePrompt",namePrompt);
			writer.WriteElementString("PasswordPrompt",passwordPrompt);
			writer.WriteElementString("AutoLogon",(autoLogon?"true":"false"));
			writer.WriteElementString("Scriptfile", scriptFile);
			writer.WriteElementString("Windowfile", windowFile);
			writer.WriteElementString("Info", infoUrl);
			writer.WriteElementString("Rating", rating);

			writer.WriteEndElement();
		}
	}
	
	/// <summary>
	/// Character information.
	/// </summary>
	
	public class CharInfo
	{
		/// <summary>
		/// Mud name for this character.
		/// </summary>
		public string mudName = "";
		
		/// <summary>
		/// Character name.
		/// </summary>
		public string name = "";
		
		/// <summary>
		/// Password.
		/// </summary>
		public string password = "";
		
		/// <summary>
		/// Notes text.
		/// </summary>
		public string notes = "";
		
		/// <summary>
		/// Character ID.
		/// </summary>
		public int id = 0;	// char ID from the database, only required for syncing w/mud-bytes
		
		/// <summary>
		/// Filename for associated script.
		/// </summary>
		public string scriptFile = "";
		
		/// <summary>
		/// Filename for window layout information.
		/// </summary>
		public string windowFile = "";

		/// <summary>
		/// Constructor
		/// </summary>
		public CharInfo()
		{
		}

		/// <summary>
		/// Read from xml file.
		/// </summary>
		/// <param name="reader">
		/// The xml text-reader.
		/// </param>
		public void ReadXml(XmlReader reader)
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					if ( reader.Name == "Mudname" )
						mudName = reader.ReadString();
					
					else if ( reader.Name == "Name" )
						name = reader.ReadString();
					
					else if ( reader.Name == "ID" ) {
						id = int.Parse(reader.ReadString());
					}
					
					else if ( reader.Name == "Password" )
						password = reader.ReadString();

					else if ( reader.Name == "Notes" )
						notes = reader.ReadString();
						
					else if ( reader.Name == "Scriptfile" )
						scriptFile = reader.ReadString();

					else if ( reader.Name == "Windowfile" )
						windowFile = reader.ReadString();
				}
				else if ( reader.NodeType == XmlNodeType.EndElement )
				{
					// Stops at this character's closing tag so the outer loop resumes after it.
					if ( reader.Name == "Characters" )
						return;
				}
			}
		}
		
		/// <summary>
		/// Write to xml file.
		/// </summary>
		/// <param name="writer">
		/// The xml text-writer.
		/// </param>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("Characters");
			writer.WriteElementString("Mudname",mudName);
			writer.WriteElementString("Name",name);
			writer.WriteElementString("Password",password);
			// Notes are written as CDATA so that line breaks and markup characters are kept
			// unchanged.
			writer.WriteStartElement("Notes");
			writer.WriteCData(notes);
			writer.WriteEndElement();
			writer.WriteElementString("ID",id.ToString());
			writer.WriteElementString("Scriptfile",scriptFile);
			writer.WriteElementString("Windowfile",windowFile);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// List of muds and characters.
	/// </summary>
	
	public class MudList : AbstractService, ScriptEngine.IConnectionHandler
	{
		/// <summary>
		/// The collection of muds.
		/// </summary>
		public Hashtable muds;
		
		/// <summary>
		/// The collection of characters.
		/// </summary>
		public ArrayList chars;

		/// <summary>
		/// Default directory for the options files, beside the executing assembly.
		/// </summary>
		private static readonly string defaultPropertyDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + "options";

		/// <summary>
		/// Constructor
		/// </summary>
		public MudList()
		{
			muds = new Hashtable();
			chars = new ArrayList();

			Initialize += new EventHandler(MudList_Initialize);
		}
		
		/// <summary>
		/// Initialization.
		/// </summary>
		private void MudList_Initialize(object sender, EventArgs e)
		{
			// read our xml file for saved data
			
			PropertyService props = (PropertyService)GetSessionService(typeof(PropertyService));
			// This is the same property and default that WriteFile uses, so saves go back to the
			// configured file even when data was loaded from the fallback.
			string fileName = props.GetProperty("ConnectionHandler.Filename", PropertyService.ConfigDirectory + "ConnectionData.xml");
			
			if (File.Exists(fileName))
				ReadFile(fileName);
			else {
				// fall back to the options directory beside the application
				string defaultFileName = defaultPropertyDirectory + Path.DirectorySeparatorChar + "ConnectionData.xml";
				if (File.Exists(defaultFileName))
					ReadFile(defaultFileName);
			}
		}

		/// <summary>
		/// Get a list of the mud names.
		/// </summary>
		public string[] MudNames()
		{
			string[] names = new string[muds.Count];
			muds.Keys.CopyTo(names, 0);
			return names;
		}
		
		/// <summary>
		/// Get a list of the character names for a given mud.
		/// </summary>
		public string[] MudChars( string mudName )
		{
			ArrayList list = new ArrayList();
			
			foreach (CharInfo charInfo in chars)
			{
				if (mudName == charInfo.mudName)
					list.Add(charInfo.name);
			}
			
			string[] names = new string[list.Count];
			list.CopyTo(names);
			return names;
		}
				
		/// <summary>
		/// Find a mud.
		/// </summary>
		/// <param name="mud">
		/// The mud name.
		/// </param>
		public MudInfo FindMud(string mud)
		{
			return (MudInfo)muds[mud];
		}
		
		/// <summary>
		/// Remove a mud.
		/// </summary>
		/// <param name="mud">
		/// The mud name.
		/// </param>
		public void RemoveMud(string mud)
		{
			muds.Remove(mud);
		}
		
		/// <summary>
		/// Add a mud.
		/// </summary>
		/// <param name="mudInfo">
		/// Mud information.
		/// </param>
		public void AddMud(MudInfo mudInfo)
		{
			// Hashtable.Add throws on a duplicate name, so a new mud cannot silently replace
			// another; use ReplaceMud for that.
			muds.Add(mudInfo.name,mudInfo);
		}
		
		/// <summary>
		/// Replace a mud.
		/// </summary>
		/// <param name="mudInfo">
		/// Mud information.
		/// </param>
		public void ReplaceMud(MudInfo mudInfo)
		{
			// A missing key is ignored by Remove, so this also works as a plain add.
			RemoveMud(mudInfo.name);
			AddMud(mudInfo);
		}
		
		/// <summary>
		/// Find a character.
		/// </summary>
		/// <param name="mudName">
		/// Name of the mud.
		/// </param>
		/// <param name="charName">
		/// Name of the character.
		/// </param>
		public CharInfo FindChar(string mudName, string charName)
		{
			foreach (CharInfo charInfo in chars)
			{
				if (charInfo.name == charName && charInfo.mudName == mudName)
					return charInfo;
			}
			
			return null;
		}
		
		/// <summary>
		/// Remove a character.
		/// </summary>
		/// <param name="mudName">
		/// Name of the mud.
		/// </param>
		/// <param name="charName">
		/// Name of the character.
		/// </param>
		public void RemoveChar(string mudName, string charName)
		{
			foreach (CharInfo charInfo in chars)
			{
				if (charInfo.name == charName && charInfo.mudName == mudName)
				{
					// The method returns immediately after Remove, so the enumerator is never
					// advanced over the changed list; only the first match is removed.
					chars.Remove(charInfo);
					return;
				}
			}
		}
		
		/// <summary>
		/// Add a character.
		/// </summary>
		/// <param name="charInfo">
		/// Character info.
		/// </param>
		public void AddChar(CharInfo charInfo)
		{
			chars.Add(charInfo);
		}
		
		/// <summary>
		/// Replace a character.
		/// </summary>
		/// <param name="charInfo">
		/// Character info.
		/// </param>
		public void ReplaceChar(CharInfo charInfo)
		{
			// Characters are keyed by mud name plus character name, and a replaced character moves
			// to the end of the list.
			RemoveChar(charInfo.mudName, charInfo.name);
			AddChar(charInfo);
		}
		
		/// <summary>
		/// Change all the characters w/a mudName equal to the old name to use a new name.
		/// </summary>
		public void ChangeMudName(string oldName, string newName)
		{
			// Call this when a mud is renamed, or its characters will no longer be found under the
			// new name.
			foreach (CharInfo charInfo in chars)
			{
				if (charInfo.mudName == oldName)
					charInfo.mudName = newName;
			}
		}
		
		/// <summary>
		/// Read from xml file.
		/// </summary>
		/// <param name="fileName">
		/// The xml filename.
		/// </param>
		public void ReadFile(string fileName)
		{
			XmlTextReader reader = new XmlTextReader(fileName);
			// A null resolver stops external entities and DTDs from being fetched while the file
			// is read.
			reader.XmlResolver = null;
			try {
				ReadXml(reader);
			}
			finally {
				reader.Close();
			}
		}
		
		/// <summary>
		/// Write to xml file.
		/// </summary>
		public void WriteFile(string fileName)
		{
			XmlTextWriter writer = new XmlTextWriter( fileName, System.Text.Encoding.UTF8);
			writer.WriteStartDocument();
			WriteXml(writer);
			writer.WriteEndDocument();
			writer.Close();
		}
		
		/// <summary>
		/// Write to our default xml file.
		/// </summary>
		public void WriteFile()
		{
			PropertyService props = (PropertyService)GetSessionService(typeof(PropertyService));
			string fileName = props.GetProperty("ConnectionHandler.Filename", PropertyService.ConfigDirectory + "ConnectionData.xml");
			WriteFile(fileName);
		}
		
		/// <summary>
		/// Read from xml file.
		/// </summary>
		/// <param name="reader">
		/// The xml text-reader.
		/// </param>
		public void ReadXml(XmlReader reader)
		{
			try {
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element)
					{						
						if ( reader.Name == "Muds" )
						{
							MudInfo mudInfo = new MudInfo();
							
							try {
								mudInfo.ReadXml(reader);
								// A duplicate mud name throws here and is reported like a read
								// error, so only the first entry with that name is kept.
								muds.Add(mudInfo.name,mudInfo);
							}
							catch ( Exception exc )
							{
								MessageBox.Show("Error reading information for " + mudInfo.name + ":\r\n" + exc.Message);
							}
						}
						
						else if ( reader.Name == "Characters" )
						{
							CharInfo charInfo = new CharInfo();
							
							try {
								charInfo.ReadXml(reader);
								chars.Add(charInfo);
							}
							catch ( Exception exc )
							{
								MessageBox.Show("Error reading information for " + charInfo.name + ":\r\n" + exc.Message);
							}
						}
					}
					else if ( reader.NodeType == XmlNodeType.EndElement )
					{
						if ( reader.Name == "MudDataSet" )
							return;
					}
				}
			}
			catch ( Exception exc )
			{
				MessageBox.Show("Error reading Connection Data:\r\n" + exc.Message);
				// "throw exc" resets the stack trace; the partial data read so far stays in muds
				// and chars.
				throw exc;
			}
		}
		
		/// <summary>
		/// Write to xml file.
		/// </summary>
		/// <param name="writer">
		/// The xml text-writer.
		/// </param>
		public void WriteXml(XmlWriter writer)
		{	
			writer.WriteStartElement("MudDataSet");
			
			// Hashtable order is unspecified, so muds may be written in a different order than
			// they were read.
			foreach (DictionaryEntry entry in muds)
			{
				MudInfo mudInfo = (MudInfo)entry.Value;
				mudInfo.WriteXml(writer);
			}
					
			foreach (CharInfo charInfo in chars)
			{
				charInfo.WriteXml(writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Lookup mud/character info.
		/// </summary>
		public bool Lookup(string mudName, string charName, out string address, out int port, out string scriptFile)
		{
			address = "";
			port = 0;
			scriptFile = "";
				
			MudInfo mudInfo = FindMud(mudName);
			if (mudInfo == null)
				return false;
			
			// find the character
			CharInfo charInfo = FindChar(mudInfo.name,charName);
			// A character script takes priority; an empty one falls back to the mud's script.
			if (charInfo != null)
				scriptFile = charInfo.scriptFile;
			if (scriptFile == "")
				scriptFile = mudInfo.scriptFile;

			address = mudInfo.address;

			// remove any & everything after a space
			if (address.IndexOf(" ") > 0)
				address = address.Substring(0,address.IndexOf(" "));

			// remove any & everything after a /
			if (address.IndexOf("/") > 0)
				address = address.Substring(0,address.IndexOf("/"));

			port = mudInfo.port;
		
			return true;
		}
		
		/// <summary>
		/// Set-up auto-logon.
		/// </summary>
		public void AutoLogon(string mudName, string charName, string session)
		{			
			MudInfo mudInfo = FindMud(mudName);
			if (mudInfo == null)
				return;

			// find the character
			CharInfo charInfo = FindChar(mudInfo.name,charName);
			if (charInfo == null)
				return;
				
			// remove any & everything after a space
			string address = mudInfo.address;
			if (address.IndexOf(" ") > 0)
				address = address.Substring(0,address.IndexOf(" "));

			// remove any & everything after a /
			if (address.IndexOf("/") > 0)
				address = address.Substring(0,address.IndexOf("/"));

			// is auto-logon supposed to be running?
			// notice that it is single-use per session
			LogonService logonService = (LogonService)ServiceManager.Services.GetService(typeof(LogonService), session);
			// Auto-logon is enabled only when the mud has it on and the character exists; without
			// that, the session connects without logging in.
			if (mudInfo.autoLogon)
				logonService.Enable( mudInfo.namePrompt, charInfo.name, mudInfo.passwordPrompt, charInfo.password, mudInfo.reconnect, address, mudInfo.port);
		}
	}
}
