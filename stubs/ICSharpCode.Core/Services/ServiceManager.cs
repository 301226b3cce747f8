// Stand-in for the add-in framework's ServiceManager (global and per-session services), written from its callers.
using System;
using System.Collections;
using System.Collections.Specialized;
using ICSharpCode.Core.AddIns;
using ICSharpCode.Core.AddIns.Codons;

namespace ICSharpCode.Core.Services
{
	/// <summary>
	/// Builds the services listed under an add-in tree path: global ones once, per-session ones
	/// for the master session "" and for every session created later.
	/// </summary>
	public class ServiceManager
	{
		public delegate void ServiceChangedEventHandler(object sender, ServiceChangedArgs e);
		
		/// <summary>
		/// Tells whether a session's services were added or removed.
		/// </summary>
		public class ServiceChangedArgs : EventArgs
		{
			bool added;
			
			public bool Added {
				get {
					return added;
				}
			}
			
			public ServiceChangedArgs(bool added)
			{
				this.added = added;
			}
		}
		
		static ServiceManager defaultServiceManager = new ServiceManager();
		
		public static ServiceManager Services {
			get {
				return defaultServiceManager;
			}
		}
		
		ArrayList globalServices = new ArrayList();
		ArrayList sessionCodons  = new ArrayList();
		OrderedDictionary sessions = new OrderedDictionary();
		
		public event ServiceChangedEventHandler ServiceChanged;
		
		/// <summary>
		/// Constructs the global services and the master session's services, then initializes
		/// the globals and after them the master session's services.
		/// </summary>
		public void InitializeServicesSubsystem(string path)
		{
			foreach (ClassCodon codon in AddInTreeSingleton.AddInTree.GetTreeNode(path).codons) {
				if (codon.Scope == "session") {
					sessionCodons.Add(codon);
				} else {
					globalServices.Add(CreateService(codon, ""));
				}
			}
			if (GetService(typeof(PropertyService)) == null) {
				globalServices.Insert(0, new PropertyService());
			}
			ConstructSession("");
			foreach (IService service in globalServices) {
				service.InitializeService(ServiceType.Global, "");
			}
			InitializeSession("");
		}
		
		/// <summary>
		/// Builds every per-session service for a new session, then initializes them.
		/// </summary>
		public void CreateSession(string session)
		{
			if (sessions.Contains(session)) {
				return;
			}
			ConstructSession(session);
			InitializeSession(session);
		}
		
		IService CreateService(ClassCodon codon, string session)
		{
			IService service = (IService)codon.AddIn.CreateObject(codon.Class);
			if (service is AbstractService) {
				((AbstractService)service).serviceInstance = session;
			}
			return service;
		}
		
		void ConstructSession(string session)
		{
			ArrayList services = new ArrayList();
			foreach (ClassCodon codon in sessionCodons) {
				services.Add(CreateService(codon, session));
			}
			sessions[session] = services;
		}
		
		void InitializeSession(string session)
		{
			foreach (IService service in (ArrayList)sessions[session]) {
				service.InitializeService(ServiceType.Session, session);
			}
			OnServiceChanged(new ServiceChangedArgs(true));
		}
		
		void OnServiceChanged(ServiceChangedArgs e)
		{
			if (ServiceChanged != null) {
				ServiceChanged(this, e);
			}
		}
		
		static IService Find(ArrayList services, Type t)
		{
			foreach (IService service in services) {
				if (t.IsInstanceOfType(service)) {
					return service;
				}
			}
			return null;
		}
		
		/// <summary>
		/// The global service assignable to t, or null.
		/// </summary>
		public IService GetService(Type t)
		{
			return Find(globalServices, t);
		}
		
		/// <summary>
		/// The session's service assignable to t, else the global one, else null.
		/// </summary>
		public IService GetService(Type t, string session)
		{
			ArrayList services = (ArrayList)sessions[session];
			IService service = services == null ? null : Find(services, t);
			if (service == null) {
				service = GetService(t);
			}
			return service;
		}
		
		/// <summary>
		/// Unloads and drops a session's services.
		/// </summary>
		public void RemoveSession(string session)
		{
			ArrayList services = (ArrayList)sessions[session];
			if (services == null) {
				return;
			}
			foreach (IService service in services) {
				service.UnloadService();
			}
			sessions.Remove(session);
			OnServiceChanged(new ServiceChangedArgs(false));
		}
		
		/// <summary>
		/// The named sessions; the master session "" is left out.
		/// </summary>
		public string[] GetSessions()
		{
			ArrayList names = new ArrayList();
			foreach (string session in sessions.Keys) {
				if (session != "") {
					names.Add(session);
				}
			}
			return (string[])names.ToArray(typeof(string));
		}
		
		/// <summary>
		/// Unloads every session's services, then the globals in reverse order, so the
		/// PropertyService (first) saves last.
		/// </summary>
		public void UnloadAllServices()
		{
			foreach (ArrayList services in sessions.Values) {
				foreach (IService service in services) {
					service.UnloadService();
				}
			}
			for (int i = globalServices.Count - 1; i >= 0; --i) {
				((IService)globalServices[i]).UnloadService();
			}
		}
	}
}
