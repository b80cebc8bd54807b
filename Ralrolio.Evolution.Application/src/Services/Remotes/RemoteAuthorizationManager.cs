/*
 * Answers authorization checks by forwarding each IAuthorizationManager call through the inherited
 * Invoke and returning its result unchanged.
 */
using Ralrolio.Core.Application.Authorization.Interfaces;
using System.Collections.Generic;
using System.ServiceModel;
using Ralrolio.Evolution.WCF.Client;
namespace Ralrolio.Evolution.Application.Services.Remotes
{

	/// <summary>
	/// UseSynchronizationContext = false keeps WCF from marshalling calls onto the host's
	/// synchronization context, and IgnoreExtensionDataObject drops unknown data-contract members
	/// instead of carrying them through.
	/// </summary>
	[ServiceBehavior(IncludeExceptionDetailInFaults = true, IgnoreExtensionDataObject = true, UseSynchronizationContext = false)]
	public class RemoteAuthorizationManager : InvokationService, IAuthorizationManager
	{
		public RemoteAuthorizationManager(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{ 
		}


		#region IAuthorizationManager Members

		public IList<int> EmpresasWithoutAccess(IList<int> empresasId)
		{
			return Invoke<IAuthorizationManager, IList<int>>(p => p.EmpresasWithoutAccess(empresasId));
		}

		/// <summary>
		/// The dictionary is forwarded whole, and the result is a list of strings rather than ids.
		/// </summary>
		public IList<string> EmpresasWithoutAccessByNifCif(Dictionary<int, string> empresasNifCif)
		{
			return Invoke<IAuthorizationManager, IList<string>>(p => p.EmpresasWithoutAccessByNifCif(empresasNifCif));
		}

		public bool HasPermission(string permission)
		{
			return Invoke<IAuthorizationManager, bool>(p => p.HasPermission(permission));
		}
		#endregion

	}

}
