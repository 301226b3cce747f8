// Stand-in for the add-in framework's AddIn, written from its callers.
using System;
using System.Collections;
using System.Reflection;

namespace ICSharpCode.Core.AddIns
{
	/// <summary>
	/// One .addin file and the assemblies it imports.
	/// </summary>
	public class AddIn
	{
		internal ArrayList assemblies = new ArrayList();
		
		/// <summary>
		/// Creates an instance of a class (public or internal) from the imported assemblies.
		/// </summary>
		public object CreateObject(string className)
		{
			foreach (Assembly assembly in assemblies) {
				Type t = assembly.GetType(className);
				if (t != null) {
					return Activator.CreateInstance(t, true);
				}
			}
			throw new TypeLoadException("Class " + className + " not found in the add-in's assemblies");
		}
	}
}
