/*
 * Client for IGruposTarifaRegimenMarService over GrupoTarifaRegimenMar records, with the common
 * entity operations inherited from RemoteBaseService. No member has logic of its own. Each one
 * hands a lambda to the inherited Invoke, which supplies an instance of the interface as p, and
 * returns whatever that call yields. The class stores nothing beyond what the base keeps from the
 * configuration provider, so the members can be called in any order.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteGruposTarifaRegimenMarService : RemoteBaseService<GrupoTarifaRegimenMar, GrupoTarifaRegimenMarDto, IGruposTarifaRegimenMarService>, IGruposTarifaRegimenMarService
    {
        public RemoteGruposTarifaRegimenMarService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        { }

        public IList<ZonaGrupoRegimenMarDto> CreateZonasGrupoRegimenMar(GrupoCotizacionEnum grupoCotizacion)
        {
            // grupoCotizacion is captured by the lambda and forwarded unchanged; the list comes
            // straight back from the call.
            return Invoke(p => p.CreateZonasGrupoRegimenMar(grupoCotizacion));
        }

        public GrupoTarifaRegimenMarDto FillLimites(GrupoTarifaRegimenMarDto grupoTarifaDto)
        {
            // Callers must take the returned DTO, since nothing here writes limits into
            // grupoTarifaDto.
            return Invoke(p => p.FillLimites(grupoTarifaDto));
        }

        public GrupoCotizacionEnum? GetGrupoCotizacionByRegimen(int? regimenId)
        {
            // A null regimenId is passed through without any check, and a null result is returned
            // as is.
            return Invoke(p => p.GetGrupoCotizacionByRegimen(regimenId));
        }

        public IList<GrupoCotizacionDto> GetGruposCotizacion()
        {
            return Invoke(p => p.GetGruposCotizacion());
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

        public IList<ModalidadPescaDto> GetModalidadesPesca()
        {
            return Invoke(p => p.GetModalidadesPesca());
        }

        public IList<RegimenDto> GetRegimenes()
        {
            return Invoke(p => p.GetRegimenes());
        }

        public IList<ZonaPescaDto> GetZonasPesca()
        {
            return Invoke(p => p.GetZonasPesca());
        }

        public void BeforeDelete(int entityId)
        {
            // Because this member returns nothing, it uses an Invoke overload with the interface
            // given as an explicit type argument.
            Invoke<IGruposTarifaRegimenMarService>(p => p.BeforeDelete(entityId));
        }
    }
}
