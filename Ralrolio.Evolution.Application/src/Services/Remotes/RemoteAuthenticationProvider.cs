/*
 * Implements the authentication contract by wrapping each operation in a lambda over
 * IRalrolioAuthenticationProvider and passing it to the inherited Invoke. The two-type-argument
 * form returns the call's result, and the single-argument form serves void operations. The class
 * also stores a super-admin provider given at construction.
 */
using Ralrolio.Core.Application.Authentication;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.WCF.Client;
using System.ServiceModel;

namespace Ralrolio.Evolution.Application.Services.Remotes
{

	/// <summary>
	/// IncludeExceptionDetailInFaults makes WCF put exception details into the faults returned to
	/// clients when this class is hosted as a service.
	/// </summary>
	[ServiceBehavior(IncludeExceptionDetailInFaults = true)]
	public class RemoteAuthenticationProvider : InvokationService, Services.Interfaces.IRalrolioAuthenticationProvider
	{
		public RemoteAuthenticationProvider(IConfigurationProvider configurationProvider
			, ISuperAdminProvider<RalrolioUser, RalrolioRole, RalrolioPermission, Empresa> superAdminProvider
			)
			: base(configurationProvider)
		{ 
			SuperAdminProvider = superAdminProvider;
		}
		private ISuperAdminProvider<RalrolioUser, RalrolioRole, RalrolioPermission, Empresa> SuperAdminProvider { get; set; }

		#region IAuthenticationProvider Members

		/// <summary>
		/// Default values are applied at this call site, so all four arguments, defaults included,
		/// are passed on explicitly.
		/// </summary>
		public RalrolioUserDto AuthenticateUser(string login, string password, bool windowsAuthentication = false, bool setUserIntoPrincipal = true)
		{
			return Invoke<IRalrolioAuthenticationProvider, RalrolioUserDto>(t => t.AuthenticateUser(login, password, windowsAuthentication, setUserIntoPrincipal));
		}
		/// <summary>
		/// Takes no credentials, so the current user is whatever the invoked side considers
		/// current, unlike IsSuperAdmin below, which checks the given login and password.
		/// </summary>
		public bool CurrentUserIsSuperAdmin()
		{
			return Invoke<IRalrolioAuthenticationProvider, bool>(p => p.CurrentUserIsSuperAdmin());
		}
		public RalrolioUserDto GetCurrentUser()
		{
			return Invoke<IRalrolioAuthenticationProvider, RalrolioUserDto>(p => p.GetCurrentUser());
		}
		public bool IsSuperAdmin(string login, string password)
		{
			return Invoke<IRalrolioAuthenticationProvider, bool>(p => p.IsSuperAdmin(login, password));
		}
		public void Logout()
		{
			Invoke<IRalrolioAuthenticationProvider>(p => p.Logout());
		}
		public string GetVersionService()
		{
			return Invoke<IRalrolioAuthenticationProvider, string>(p => p.GetVersionService());
		}
		public void RefreshCurrentUserIntoIdentity()
		{
			Invoke<IRalrolioAuthenticationProvider>(p => p.RefreshCurrentUserIntoIdentity());
		}

		public void SetCurrentUserSelectedEmpresa(EmpresaSelectableDto ambit)
		{
			Invoke<IRalrolioAuthenticationProvider>(p => p.SetCurrentUserSelectedEmpresa(ambit));
		}


		#endregion
	}
}
