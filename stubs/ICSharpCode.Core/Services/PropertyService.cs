// Stand-in for the add-in framework's PropertyService, written from its callers.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using ICSharpCode.Core.Properties;

namespace ICSharpCode.Core.Services
{
	/// <summary>
	/// Global key/value settings kept in a file in the per-user ConfigDirectory; saved on unload.
	/// </summary>
	public class PropertyService : AbstractService
	{
		static string configDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Wintin") + Path.DirectorySeparatorChar;
		
		/// <summary>
		/// The per-user settings folder, ending with a directory separator.
		/// </summary>
		public static string ConfigDirectory {
			get {
				return configDirectory;
			}
		}
		
		static PropertyService()
		{
			Directory.CreateDirectory(configDirectory);
		}
		
		string fileName = configDirectory + "WintinProperties.xml";
		Hashtable properties = new Hashtable();
		
		public PropertyService()
		{
			PropertyFile.Load(fileName, properties);
			Unload += new EventHandler(PropertyService_Unload);
		}
		
		void PropertyService_Unload(object sender, EventArgs e)
		{
			PropertyFile.Save(fileName, properties);
		}
		
		/// <summary>
		/// The stored value converted to the default's type (an enum default gives the enum back).
		/// </summary>
		public object GetProperty(string key, object defaultValue)
		{
			string val = (string)properties[key];
			if (val == null) {
				return defaultValue;
			}
			if (defaultValue == null || defaultValue is string) {
				return val;
			}
			Type t = defaultValue.GetType();
			if (t.IsEnum) {
				return Enum.Parse(t, val);
			}
			return Convert.ChangeType(val, t, CultureInfo.InvariantCulture);
		}
		
		public string GetProperty(string key, string defaultValue)
		{
			return (string)GetProperty(key, (object)defaultValue);
		}
		
		public int GetProperty(string key, int defaultValue)
		{
			return (int)GetProperty(key, (object)defaultValue);
		}
		
		public bool GetProperty(string key, bool defaultValue)
		{
			return (bool)GetProperty(key, (object)defaultValue);
		}
		
		public void SetProperty(string key, object val)
		{
			properties[key] = Convert.ToString(val, CultureInfo.InvariantCulture);
		}
	}
}
