// Stand-in for the add-in framework's AbstractService, written from its callers.
using System;

namespace ICSharpCode.Core.Services
{
	/// <summary>
	/// Base of the services: raises Initialize and Unload and knows the session it serves.
	/// </summary>
	public abstract class AbstractService : IService
	{
		internal string serviceInstance = "";
		
		/// <summary>
		/// The session name; "" for the master session and for global services.
		/// </summary>
		public string ServiceInstance {
			get {
				return serviceInstance;
			}
		}
		
		public event EventHandler Initialize;
		public event EventHandler Unload;
		
		public virtual void InitializeService(ServiceType st, string session)
		{
			serviceInstance = session;
			OnInitialize(EventArgs.Empty);
		}
		
		public virtual void UnloadService()
		{
			OnUnload(EventArgs.Empty);
		}
		
		protected virtual void OnInitialize(EventArgs e)
		{
			if (Initialize != null) {
				Initialize(this, e);
			}
		}
		
		protected virtual void OnUnload(EventArgs e)
		{
			if (Unload != null) {
				Unload(this, e);
			}
		}
		
		/// <summary>
		/// This session's instance of the type, or the global service of that type.
		/// </summary>
		protected IService GetSessionService(Type t)
		{
			return ServiceManager.Services.GetService(t, serviceInstance);
		}
	}
}
