/*
 * Filter over windows: each operation forwards to the view manager's window methods and TypeName
 * returns "windows". Clone keeps only the given title and drops the filter text, and GetFilter
 * reads the filter for this instance's title rather than taking a parameter.
 */
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using ICSharpCode.Core;

namespace ScriptEngine
{
	public class FilterWin : Filter
	{
		public FilterWin(string _title) : base(_title)
		{
		}

		public override Hashtable GetFilterTitles()
		{
			return viewManager.GetFilterWindows();
		}

		public override void RenameFilter(string oldname, string newname)
		{
			viewManager.RenameWindow(oldname, newname);
		}

		public override void SetFilter(string title, string filter)
		{
			viewManager.SetWindowFilter(title, filter);
		}

		public override string GetFilter()
		{
			return viewManager.GetWindowFilter(title);
		}

		public override Filter Clone(string title, string filter)
		{
			return new FilterWin(title);
		}

		public override string TypeName()
		{
			return "windows";
		}

		public override void AddFilter(string title, string filter, string session)
		{
			viewManager.AddWindowFilter(title, filter, session);
		}

		public override void DeleteFilter(string title)
		{
			viewManager.DeleteWindowFilter(title);
		}
	}
}
