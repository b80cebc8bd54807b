/*
 * Exposes user, role and selected-empresa operations by forwarding each IRalrolioUserService call
 * to the inherited Invoke. RemoteBaseService is parameterised by RalrolioUser, RalrolioUserDto and
 * the contract, and void operations use the single-type-argument Invoke.
 */
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;
using System.ServiceModel;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Empresas.EjerciciosFiscales;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Authentication;

namespace Ralrolio.Evolution.Application.Services.Remotes
{

	[ServiceBehavior(IncludeExceptionDetailInFaults = true, IgnoreExtensionDataObject = true, UseSynchronizationContext = false)]
	public class RemoteRalrolioUserService : RemoteBaseService<RalrolioUser, RalrolioUserDto, IRalrolioUserService>, IRalrolioUserService
	{
		public RemoteRalrolioUserService(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{
		}

		#region IRalrolioUserService Members

		/// <summary>
		/// Takes the Empresa domain entity rather than a DTO, so the entity itself is what the
		/// lambda passes on.
		/// </summary>
		public void CreatePermissions(Empresa empresa)
		{
			Invoke<IRalrolioUserService>(p => p.CreatePermissions(empresa));
		}
		public IList<RalrolioRoleDto> GetRoles()
		{
			return Invoke<IRalrolioUserService, IList<RalrolioRoleDto>>(p => p.GetRoles());
		}
		public IList<RalrolioUserDto> GetUsers()
		{
			return Invoke<IRalrolioUserService, IList<RalrolioUserDto>>(p => p.GetUsers());
		}

		/// <summary>
		/// Forwards the whole user DTO, and nothing here reads or changes it before the call.
		/// </summary>
		public void SetSelectedEmpresa(RalrolioUserDto userDto)
		{
			Invoke<IRalrolioUserService>(p => p.SetSelectedEmpresa(userDto));
		}
		public EjercicioFiscalDto GetEjercicioFiscalConAsiento(EmpresaDto empresa)
		{
			return Invoke<IRalrolioUserService, EjercicioFiscalDto>(p => p.GetEjercicioFiscalConAsiento(empresa));
		}
		/// <summary>
		/// Returns the received flag as is, and the username is not trimmed or normalised here.
		/// </summary>
		public bool UsernameExists(string username)
		{
			return Invoke<IRalrolioUserService, bool>(p => p.UsernameExists(username));
		}
		#endregion
	}
}
