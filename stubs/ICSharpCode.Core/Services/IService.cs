// Stand-in for the add-in framework's service contract (IService, ServiceType), written from its callers.
using System;

namespace ICSharpCode.Core.Services
{
	/// <summary>
	/// The scope a service instance is initialized for.
	/// </summary>
	public enum ServiceType
	{
		Global,
		Session
	}
	
	/// <summary>
	/// A service built and held by the ServiceManager.
	/// </summary>
	public interface IService
	{
		event EventHandler Initialize;
		event EventHandler Unload;
		
		void InitializeService(ServiceType st, string session);
		void UnloadService();
	}
}
