// Stand-in for the add-in framework's property storage (the namespace ICSharpCode.Core.Properties).
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace ICSharpCode.Core.Properties
{
	/// <summary>
	/// Reads and writes the PropertyService's keys as &lt;Property key="" value=""/&gt; elements.
	/// </summary>
	internal class PropertyFile
	{
		public static void Load(string fileName, Hashtable properties)
		{
			if (!File.Exists(fileName)) {
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			foreach (XmlElement el in doc.DocumentElement.SelectNodes("Property")) {
				properties[el.GetAttribute("key")] = el.GetAttribute("value");
			}
		}
		
		public static void Save(string fileName, Hashtable properties)
		{
			XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartElement("Properties");
			foreach (DictionaryEntry entry in properties) {
				writer.WriteStartElement("Property");
				writer.WriteAttributeString("key", (string)entry.Key);
				writer.WriteAttributeString("value", (string)entry.Value);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Close();
		}
	}
}
