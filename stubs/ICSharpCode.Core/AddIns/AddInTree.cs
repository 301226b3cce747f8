// Stand-in for the add-in framework's add-in tree, written from its callers.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ICSharpCode.Core.AddIns
{
	/// <summary>
	/// The codons of every .addin file in a folder, by Extension path.
	/// </summary>
	public class AddInTree
	{
		Hashtable nodes      = new Hashtable();
		Hashtable codonTypes = new Hashtable();
		
		internal AddInTree(string directory)
		{
			RegisterCodons(typeof(AddInTree).Assembly);
			foreach (string fileName in Directory.GetFiles(directory, "*.addin")) {
				Load(fileName);
			}
		}
		
		void RegisterCodons(Assembly assembly)
		{
			foreach (Type t in assembly.GetTypes()) {
				CodonNameAttribute codonName = (CodonNameAttribute)Attribute.GetCustomAttribute(t, typeof(CodonNameAttribute));
				if (codonName != null) {
					codonTypes[codonName.Name] = t;
				}
			}
		}
		
		void Load(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			AddIn addIn = new AddIn();
			foreach (XmlElement import in doc.DocumentElement.SelectNodes("Runtime/Import")) {
				string path = Path.Combine(Path.GetDirectoryName(fileName), import.GetAttribute("assembly"));
				Assembly assembly = Assembly.Load(AssemblyName.GetAssemblyName(path));
				addIn.assemblies.Add(assembly);
				RegisterCodons(assembly);
			}
			addIn.assemblies.Add(typeof(AddIn).Assembly);
			foreach (XmlElement extension in doc.DocumentElement.SelectNodes("Extension")) {
				string path = extension.GetAttribute("path");
				if (nodes[path] == null) {
					nodes[path] = new AddInTreeNode();
				}
				AddCodons((AddInTreeNode)nodes[path], extension, addIn);
			}
		}
		
		void AddCodons(AddInTreeNode node, XmlElement parent, AddIn addIn)
		{
			foreach (XmlNode child in parent.ChildNodes) {
				XmlElement el = child as XmlElement;
				if (el == null) {
					continue;
				}
				Type codonType = (Type)codonTypes[el.Name];
				if (codonType == null) {
					throw new XmlException("Unknown codon " + el.Name + " in " + parent.GetAttribute("path"));
				}
				AbstractCodon codon = (AbstractCodon)Activator.CreateInstance(codonType, true);
				codon.addIn = addIn;
				SetXmlMembers(codon, el);
				AddCodons(codon.subNode, el, addIn);
				node.codons.Add(codon);
			}
		}
		
		static void SetXmlMembers(AbstractCodon codon, XmlElement el)
		{
			for (Type t = codon.GetType(); t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					XmlMemberAttribute member = (XmlMemberAttribute)Attribute.GetCustomAttribute(field, typeof(XmlMemberAttribute));
					if (member == null) {
						continue;
					}
					if (el.HasAttribute(member.Name)) {
						field.SetValue(codon, Convert.ChangeType(el.GetAttribute(member.Name), field.FieldType, CultureInfo.InvariantCulture));
					} else if (member.IsRequired) {
						throw new XmlException("Attribute " + member.Name + " missing on " + el.Name);
					}
				}
			}
		}
		
		/// <summary>
		/// The node of an Extension path; an unknown path throws.
		/// </summary>
		public AddInTreeNode GetTreeNode(string path)
		{
			AddInTreeNode node = (AddInTreeNode)nodes[path];
			if (node == null) {
				throw new ArgumentException("No Extension for " + path + " in the .addin files");
			}
			return node;
		}
	}
}
