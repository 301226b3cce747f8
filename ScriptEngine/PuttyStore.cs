/*
 * Implements the IPuttyStore interface over the session's PropertyService, storing each value
 * under PuttyStore.<session>.<key> and the known session names as one '|'-separated property. A
 * session joins that list only when CloseSettingsW runs, and OpenSettingsR just checks the list.
 * Enumeration keeps one shared counter, so EnumSettingsStart must come before EnumSettingsNext.
 */
using System;
using ICSharpCode.Core.Services;
using IPuttyWinNS;

namespace ScriptEngine
{
	public class PuttyStore : AbstractService, IPuttyStore
	{
		PropertyService propertyService;
		string keyPrefix="PuttyStore.";
		string sessionListKey="PuttyStoreList";
		int counter=-1;

		public PuttyStore() : base()
		{
			this.Initialize += new EventHandler(PuttyStore_Initialize);
		}

		private void PuttyStore_Initialize(object sender, EventArgs e)
		{
			propertyService = (PropertyService)this.GetSessionService(typeof(PropertyService));
		}

		public void OpenSettingsW(string sessionName)
		{
		}
		public void WriteSettingS(string sessionName, string key, string value)
		{
			propertyService.SetProperty(keyPrefix+sessionName+"."+key, value);
		}
		public void WriteSettingI(string sessionName, string key, int value)
		{
			propertyService.SetProperty(keyPrefix+sessionName+"."+key, value);
		}
		public void CloseSettingsW(string sessionName)
		{
			// Appends the name only once: list a|b plus c gives a|b|c, and a name already listed
			// leaves the list unchanged.
			string sessions = propertyService.GetProperty(sessionListKey, "");
			if (sessions=="")
				propertyService.SetProperty(sessionListKey, sessionName);
			else
			{
				string[] names = sessions.Split('|');
				foreach (string name in names)
					if (name==sessionName)
						return;
				propertyService.SetProperty(sessionListKey, sessions+"|"+sessionName);
			}
		}
		public bool OpenSettingsR(string sessionName)
		{
			string sessions = propertyService.GetProperty(sessionListKey, "");
			string[] names = sessions.Split('|');
			foreach (string name in names)
				if (name==sessionName)
					return true;
			return false;
		}

		public string ReadSettingS(string sessionName, string key, string value)
		{
			string setting = propertyService.GetProperty(keyPrefix+sessionName+"."+key, "<undef>");
			// The sentinel default marks a missing key, which reads as null; a stored value equal
			// to the sentinel also reads as null.
			if (setting=="<undef>")
				return null;
			else
				return setting;
		}

		public int ReadSettingI(string sessionName, string key, int value)
		{
			// A missing key yields the value passed as the default.
			return propertyService.GetProperty(keyPrefix+sessionName+"."+key, value);
		}
		public void CloseSettingsR(string sessionName)
		{
		}
		public void DelSettings(string sessionName)
		{
			// Only the name leaves the list; the session's stored keys stay in PropertyService.
			string sessions=propertyService.GetProperty(sessionListKey, "");
			string[] names = sessions.Split('|');
			string remaining="";
			foreach (string name in names)
				if (name!=sessionName)
					remaining = (remaining=="" ? name : remaining+"|"+name);
			propertyService.SetProperty(sessionListKey, remaining);
		}
		public int EnumSettingsStart()
		{
			counter=0;
			return 1;
		}
		public string EnumSettingsNext()
		{
			// Re-reads the list on each call: for a|b it returns a, then b, then empty text, and
			// an empty list gives empty text at once.
			string sessions=propertyService.GetProperty(sessionListKey, "");
			string[] names = sessions.Split('|');
			if (counter<names.Length)
				return names[counter++];
			else
				return "";
		}
		public void EnumSettingsFinish()
		{
			counter=-1;
		}
	}
}
