/*
 * Client for IGruposTarifaService, closed over GrupoTarifaDto, for GrupoTarifa records, with the
 * common operations inherited from RemoteBaseService. It shares FillLimites and the limit and
 * regimen lookups with RemoteGruposTarifaRegimenMarService but has no zone, fishing or cotización
 * members. Each member forwards its arguments through Invoke and returns the result.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteGruposTarifaService : RemoteBaseService<GrupoTarifa, GrupoTarifaDto, IGruposTarifaService<GrupoTarifaDto>>, IGruposTarifaService<GrupoTarifaDto>
    {
        public RemoteGruposTarifaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        { }

        public GrupoTarifaDto FillLimites(GrupoTarifaDto grupoTarifaDto)
        {
            // As in RemoteGruposTarifaRegimenMarService, the filled DTO is the return value, and
            // grupoTarifaDto is not changed here.
            return Invoke(p => p.FillLimites(grupoTarifaDto));
        }

        public IList<LimiteGrupoTarifaDto> GetLimites(int idGrupoTarifa)
        {
            return Invoke(p => p.GetLimites(idGrupoTarifa));
        }

        public IList<LimiteRegimenArtistasDto> GetLimitesArtistas(int idGrupoTarifa)
        {
            return Invoke(p => p.GetLimitesArtistas(idGrupoTarifa));
        }

        public IList<LimiteRegimenEmpleadosHogarDto> GetLimitesEmpleadosHogar(int idGrupoTarifa)
        {
            return Invoke(p => p.GetLimitesEmpleadosHogar(idGrupoTarifa));
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return Invoke(p => p.GetRegimenes());
        }
    }
}
