/*
 * Generic counterpart of the authorization manager that declares no members of its own. It only
 * hands the configuration provider to InvokationService and carries the same service behavior
 * settings.
 */
using Ralrolio.Core.Application.Authorization.Interfaces;
using System.ServiceModel;
using Ralrolio.Evolution.WCF.Client;
namespace Ralrolio.Evolution.Application.Services.Remotes
{
	[ServiceBehavior(IncludeExceptionDetailInFaults = true, IgnoreExtensionDataObject = true, UseSynchronizationContext = false)]
	public class RemoteAuthorizationManagerWithTypeId<TTypeId> : InvokationService, IAuthorizationManagerWithTypeId<TTypeId>
	{

		public RemoteAuthorizationManagerWithTypeId(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{ 
		}

	}

}
