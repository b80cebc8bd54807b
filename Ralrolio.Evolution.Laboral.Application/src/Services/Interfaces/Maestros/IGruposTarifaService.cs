/*
 * Declares the generic tariff-group service, constrained to DTOs derived from GrupoTarifaDto.
 * IGruposTarifaRegimenMarService builds on it, and its members are the regime lookup and the limit
 * lookups that every specialisation inherits.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IGruposTarifaService<TDto> : IBaseService<TDto> where TDto : GrupoTarifaDto
    {
        IList<RegimenDto> GetRegimenes();

        /// <summary>
        /// Takes and returns TDto, so callers get back the same concrete DTO type that they passed
        /// in.
        /// </summary>
        TDto FillLimites(TDto grupoTarifaDto);

        /// <summary>
        /// All three limit lookups key on the tariff-group id, but each returns its own limit DTO
        /// type: the general one, the artists regime one, and the household-employees regime one.
        /// </summary>
        IList<LimiteGrupoTarifaDto> GetLimites(int idGrupoTarifa);

        IList<LimiteRegimenArtistasDto> GetLimitesArtistas(int idGrupoTarifa);

        IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(int idGrupoTarifa);
    }
}
