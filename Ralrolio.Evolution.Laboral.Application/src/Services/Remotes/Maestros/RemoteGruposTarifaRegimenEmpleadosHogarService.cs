/*
 * Client for the same generic grupos de tarifa contract, closed over
 * GrupoTarifaRegimenEmpleadosHogarDto instead. It mirrors the artistas client method for method.
 * Each call passes a lambda to the inherited Invoke with
 * IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto> as the target, and returns Invoke's
 * result unchanged.
 */
#region Usings

using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using AutoMapper;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
	/// <summary>
	/// The entity, the DTO and the interface's type argument must all agree for the base class to
	/// bind the three together.
	/// </summary>
	public class RemoteGruposTarifaRegimenEmpleadosHogarService : Ralrolio.Evolution.WCF.Client.RemoteBaseService<GrupoTarifaRegimenEmpleadosHogar, GrupoTarifaRegimenEmpleadosHogarDto, IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>>, IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>
	{
		/// <summary>
		/// Constructor de la clase <see cref="RemoteGruposTarifaRegimenEmpleadosHogarService"/>.
		/// </summary>
		/// <param name="configurationProvider"></param>
		public RemoteGruposTarifaRegimenEmpleadosHogarService(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{
		}

		/// <summary>
		/// The result is whatever DTO the interface call yields, so callers should use the return
		/// value rather than rely on the argument being changed.
		/// </summary>
		public GrupoTarifaRegimenEmpleadosHogarDto FillLimites(GrupoTarifaRegimenEmpleadosHogarDto grupoTarifaDto)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>, GrupoTarifaRegimenEmpleadosHogarDto>(p => p.FillLimites(grupoTarifaDto));
		}

		public IList<LimiteGrupoTarifaDto> GetLimites(int idGrupoTarifa)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>, IList<LimiteGrupoTarifaDto>>(p => p.GetLimites(idGrupoTarifa));
		}

		/// <summary>
		/// Kept because the generic interface requires it for every régimen type; the idGrupoTarifa
		/// is forwarded as given.
		/// </summary>
		public IList<LimiteRegimenArtistasDto> GetLimitesArtistas(int idGrupoTarifa)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>, IList<LimiteRegimenArtistasDto>>(p => p.GetLimitesArtistas(idGrupoTarifa));
		}

		public IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(int idGrupoTarifa)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>, IList<LimiteRegimenEmpleadosHogarDto>>(p => p.GetLimitesEmpleadosHogar(idGrupoTarifa));
		}

		/// <summary>
		/// Takes no arguments, so the lambda closes over nothing and only selects the interface
		/// method.
		/// </summary>
		public IList<RegimenDto> GetRegimenes()
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenEmpleadosHogarDto>, IList<RegimenDto>>(p => p.GetRegimenes());
		}
	}
}
