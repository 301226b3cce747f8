using System;
using ICSharpCode.Core.Services;
using IPuttyWinNS;

namespace ScriptEngine
{
	/// <summary>
	/// Stores each setting as a property named "PuttyStore.&lt;session&gt;.&lt;key&gt;", for
	/// example "PuttyStore.home.Port". Session names are kept in "PuttyStoreList", separated by
	/// '|', so a name must not contain '|'.
	/// </summary>
	public class PuttyStore : AbstractService, IPuttyStore
	{
		PropertyService ps;
		string psPrefix="PuttyStore.";
		string psSessions="PuttyStoreList";
		int counter=-1;

		public PuttyStore() : base()
		{
			this.Initialize += new EventHandler(PuttyStore_Initialize);
		}

		private void PuttyStore_Initialize(object sender, EventArgs e)
		{
			ps = (PropertyService)this.GetSessionService(typeof(PropertyService));
		}

		public void OpenSettingsW(string sessionName)
		{
		}
		public void WriteSettingS(string sessionName, string key, string value)
		{
			ps.SetProperty(psPrefix+sessionName+"."+key, value);
		}
		public void WriteSettingI(string sessionName, string key, int value)
		{
			ps.SetProperty(psPrefix+sessionName+"."+key, value);
		}
		/// <summary>
		/// Registers the session name once. A name already in the list is not added again.
		/// </summary>
		public void CloseSettingsW(string sessionName)
		{
			string sessions = ps.GetProperty(psSessions, "");
			if (sessions=="")
				ps.SetProperty(psSessions, sessionName);
			else
			{
				string[] names = sessions.Split('|');
				foreach (string s in names)
					if (s==sessionName)
						return;
				ps.SetProperty(psSessions, sessions+"|"+sessionName);
			}
		}
		public bool OpenSettingsR(string sessionName)
		{
			string sessions = ps.GetProperty(psSessions, "");
			string[] names = sessions.Split('|');
			foreach (string s in names)
				if (s==sessionName)
					return true;
			return false;
		}

		public string ReadSettingS(string sessionName, string key, string value)
		{
			// "<undef>" marks a missing key so it can be told apart from a stored value. The value
			// argument is not used as a default.
			string s = ps.GetProperty(psPrefix+sessionName+"."+key, "<undef>");
			if (s=="<undef>")
				return null;
			else
				return s;
		}

		public int ReadSettingI(string sessionName, string key, int value)
		{
			// A missing key yields the value passed as the default.
			return ps.GetProperty(psPrefix+sessionName+"."+key, value);
		}
		public void CloseSettingsR(string sessionName)
		{
		}
		/// <summary>
		/// Removes the name from the list only. The session's keys stay in the property store.
		/// </summary>
		public void DelSettings(string sessionName)
		{
			string sessions=ps.GetProperty(psSessions, "");
			string[] names = sessions.Split('|');
			string remaining="";
			foreach (string s in names)
				if (s!=sessionName)
					remaining = (remaining=="" ? s : remaining+"|"+s);
			ps.SetProperty(psSessions, remaining);
		}
		public int EnumSettingsStart()
		{
			// Resets the enumeration cursor used by EnumSettingsNext.
			counter=0;
			return 1;
		}
		public string EnumSettingsNext()
		{
			// Returns "" after the last name. An empty list also returns "" first, because Split
			// yields one empty element.
			string sessions=ps.GetProperty(psSessions, "");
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
