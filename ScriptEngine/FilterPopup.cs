/*
 * Filter over pads: every operation forwards to the view manager's pad methods, and TypeName
 * returns "popups". Clone ignores its filter argument and only creates a new instance with the
 * given title, and GetFilter looks up this instance's own title.
 */
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.Core.Services;
using ICSharpCode.Core;


namespace ScriptEngine
{
	public class FilterPopup : Filter
	{
		public FilterPopup(string _title) : base(_title)
		{
		}

		public override Hashtable GetFilterTitles()
		{
			return viewManager.GetFilterPopups();
		}

		public override void RenameFilter(string oldname, string newname)
		{
			viewManager.RenamePad(oldname, newname);
		}

		public override void SetFilter(string title, string filter)
		{
			viewManager.SetPadFilter(title, filter);
		}

		public override string GetFilter()
		{
			return viewManager.GetPadFilter(title);
		}

		public override Filter Clone(string title, string filter)
		{
			return new FilterPopup(title);
		}

		public override string TypeName()
		{
			return "popups";
		}

		public override void AddFilter(string title, string filter, string session)
		{
			viewManager.AddPadFilter(title, filter, session);
		}

		public override void DeleteFilter(string title)
		{
			viewManager.DeletePadFilter(title);
		}
	}
}
