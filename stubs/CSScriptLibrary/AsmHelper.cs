// Stand-in for the script library's assembly helper: creates objects of a loaded script assembly.
using System;
using System.Reflection;

namespace CSScriptLibrary
{
	/// <summary>
	/// Creates instances of the types of a compiled script.
	/// </summary>
	public class AsmHelper : IDisposable
	{
		private Assembly asm;

		public AsmHelper(Assembly asm)
		{
			this.asm = asm;
		}

		/// <summary>
		/// A new instance of the type with this full name, or else of the first type with this name.
		/// </summary>
		public object CreateObject(string typeName)
		{
			Type type = asm.GetType(typeName);
			if (type == null) {
				foreach (Type t in asm.GetTypes()) {
					if (t.Name == typeName) {
						type = t;
						break;
					}
				}
			}
			if (type == null) throw new TypeLoadException("Type '" + typeName + "' is not in the script");
			return Activator.CreateInstance(type);
		}

		public void Dispose()
		{
			asm = null;
		}
	}
}
