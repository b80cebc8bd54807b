/*
 * Specialises the generic tariff-group service for GrupoTarifaRegimenMarDto. It adds lookups for
 * cotización groups, fishing zones and fishing modalities, builds zone rows for a group, and
 * provides a hook keyed by entity id that is named for the step before deletion.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IGruposTarifaRegimenMarService : IGruposTarifaService<GrupoTarifaRegimenMarDto>
    {
        /// <summary>
        /// Takes a nullable regime id and returns a nullable GrupoCotizacionEnum, so callers must
        /// handle a null result.
        /// </summary>
        GrupoCotizacionEnum? GetGrupoCotizacionByRegimen(int? regimenId);
        IList<GrupoCotizacionDto> GetGruposCotizacion();
        IList<ZonaPescaDto> GetZonasPesca();
        IList<ModalidadPescaDto> GetModalidadesPesca();
        /// <summary>
        /// Requires a non-null GrupoCotizacionEnum, so a result from GetGrupoCotizacionByRegimen
        /// must be checked for a value before it is passed here.
        /// </summary>
        IList<ZonaGrupoRegimenMarDto> CreateZonasGrupoRegimenMar(GrupoCotizacionEnum grupoCotizacion);

        void BeforeDelete(int entityId);
    }
}
