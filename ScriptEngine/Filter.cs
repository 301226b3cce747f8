/*
 * Base for named filters whose operations all go through the IViewManager service, which the
 * constructor looks up once; each subclass maps the abstract operations onto one kind of view.
 */
using System.Collections;
using ICSharpCode.Core.Services;
using ICSharpCode.Core;

namespace ScriptEngine
{
	public abstract class Filter
	{
		public string title;
		protected IViewManager viewManager;

		public abstract Hashtable GetFilterTitles();
		public abstract void RenameFilter(string oldname, string newname);
		public abstract void SetFilter(string title, string filter);
		public abstract string GetFilter();
		public abstract Filter Clone(string title, string filter);
		public abstract string TypeName();
		public abstract void AddFilter(string title, string filter, string session);
		public abstract void DeleteFilter(string title);

		public Filter(string _title)
		{
			title		= _title;
			viewManager	= (IViewManager)ServiceManager.Services.GetService(typeof(IViewManager));
		}
	}
}
