// Stand-in for the script library's loader: compiles a C# or VB source file with the
// framework's code compiler chosen by the file's extension and returns the loaded assembly.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace CSScriptLibrary
{
	/// <summary>
	/// Compiles script files into assemblies.
	/// </summary>
	public class CSScript
	{
		/// <summary>
		/// Compiles scriptFile (.cs or .vb) against the framework assemblies a script uses, the
		/// ScriptEngine assembly and the caller's assembly. On compile errors throws an exception
		/// whose message lists them as "path(line,col): error CODE: text".
		/// </summary>
		public static Assembly Load(string scriptFile, string assemblyName, bool debug)
		{
			string extension = Path.GetExtension(scriptFile);
			if (!CodeDomProvider.IsDefinedExtension(extension))
				throw new Exception("No compiler for '" + extension + "' script files");

			CompilerParameters options = new CompilerParameters();
			options.GenerateInMemory = true;
			options.IncludeDebugInformation = debug;
			if (assemblyName != null) options.OutputAssembly = assemblyName;
			foreach (string reference in References(Assembly.GetCallingAssembly()))
				options.ReferencedAssemblies.Add(reference);

			CompilerResults results;
			using (CodeDomProvider provider = CodeDomProvider.CreateProvider(CodeDomProvider.GetLanguageFromExtension(extension))) {
				try {
					results = provider.CompileAssemblyFromFile(options, scriptFile);
				} catch (SystemException e) {
					// the provider is there but its compiler program is not (no VB compiler under Mono)
					throw new Exception("No compiler for '" + extension + "' script files: " + e.Message, e);
				}
			}

			StringBuilder errors = new StringBuilder();
			foreach (CompilerError error in results.Errors) {
				if (error.IsWarning) continue;
				if (errors.Length > 0) errors.Append(" ");
				errors.AppendFormat("{0}({1},{2}): error {3}: {4}", error.FileName, error.Line, error.Column, error.ErrorNumber, error.ErrorText);
			}
			if (errors.Length > 0) throw new Exception(errors.ToString());
			return results.CompiledAssembly;
		}

		// System, System.Windows.Forms, System.Drawing, System.Xml, ScriptEngine and the caller
		private static List<string> References(Assembly caller)
		{
			List<string> list = new List<string>();
			list.Add("System.dll");
			list.Add("System.Windows.Forms.dll");
			list.Add("System.Drawing.dll");
			list.Add("System.Xml.dll");
			List<Assembly> own = new List<Assembly>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				if (a.GetName().Name == "ScriptEngine") own.Add(a);
			}
			if (own.Count == 0) {
				string beside = Path.Combine(Path.GetDirectoryName(typeof(CSScript).Assembly.Location), "ScriptEngine.dll");
				if (File.Exists(beside)) list.Add(beside);
			}
			own.Add(caller);
			foreach (Assembly a in own) {
				if (a.Location != "" && !list.Contains(a.Location)) list.Add(a.Location);
			}
			return list;
		}
	}
}
