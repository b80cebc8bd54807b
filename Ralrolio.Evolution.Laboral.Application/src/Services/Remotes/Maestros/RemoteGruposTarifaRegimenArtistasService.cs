/*
 * Client for the grupos de tarifa contract closed over GrupoTarifaRegimenArtistasDto. Each of the
 * five methods forwards its arguments through the inherited Invoke, naming
 * IGruposTarifaService<GrupoTarifaRegimenArtistasDto> as the target and the expected return type
 * as the second type argument. No state lives in this class, so the calls are independent of one
 * another.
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
	public class RemoteGruposTarifaRegimenArtistasService : Ralrolio.Evolution.WCF.Client.RemoteBaseService<GrupoTarifaRegimenArtistas, GrupoTarifaRegimenArtistasDto, IGruposTarifaService<GrupoTarifaRegimenArtistasDto>>, IGruposTarifaService<GrupoTarifaRegimenArtistasDto>
	{
		/// <summary>
		/// Constructor de la clase <see cref="RemoteGruposTarifaRegimenArtistasService"/>.
		/// </summary>
		/// <param name="configurationProvider"></param>
		public RemoteGruposTarifaRegimenArtistasService(IConfigurationProvider configurationProvider)
			: base(configurationProvider)
		{
		}

		/// <summary>
		/// Returns the object produced by the interface call, not the argument itself, so callers
		/// should keep the returned DTO.
		/// </summary>
		public GrupoTarifaRegimenArtistasDto FillLimites(GrupoTarifaRegimenArtistasDto grupoTarifaDto)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenArtistasDto>, GrupoTarifaRegimenArtistasDto>(p => p.FillLimites(grupoTarifaDto));
		}

		public IList<LimiteGrupoTarifaDto> GetLimites(int idGrupoTarifa)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenArtistasDto>, IList<LimiteGrupoTarifaDto>>(p => p.GetLimites(idGrupoTarifa));
		}

		public IList<LimiteRegimenArtistasDto> GetLimitesArtistas(int idGrupoTarifa)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenArtistasDto>, IList<LimiteRegimenArtistasDto>>(p => p.GetLimitesArtistas(idGrupoTarifa));
		}

		/// <summary>
		/// Present even in the artistas class because the generic interface declares it for every
		/// type argument; it is forwarded like the other calls.
		/// </summary>
		public IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(int idGrupoTarifa)
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenArtistasDto>, IList<LimiteRegimenEmpleadosHogarDto>>(p => p.GetLimitesEmpleadosHogar(idGrupoTarifa));
		}

		/// <summary>
		/// Takes no arguments, so the lambda closes over nothing and only selects the interface
		/// method.
		/// </summary>
		public IList<RegimenDto> GetRegimenes()
		{
			return Invoke<IGruposTarifaService<GrupoTarifaRegimenArtistasDto>, IList<RegimenDto>>(p => p.GetRegimenes());
		}
	}
}
