/*
 * Proxies IBonificacionService over RemoteBaseService for Bonificacion and its DTO, and adds five
 * forwarding methods: four parameterless lookups that return lists of related DTOs, and one that
 * builds a line from a given Bonificacion.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteBonificacionService : RemoteBaseService<Bonificacion, BonificacionDto, IBonificacionService>, IBonificacionService
    {
        public RemoteBonificacionService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public System.Collections.Generic.IList<ColectivoIncentivadoDto> GetColectivosIncentivados()
        {
            // Each lookup uses the two-type-argument Invoke overload, whose second type argument
            // fixes the result type, here the list, which goes back to the caller as Invoke yields
            // it.
            return Invoke<IBonificacionService, System.Collections.Generic.IList<ColectivoIncentivadoDto>>(p => p.GetColectivosIncentivados());
        }

        public System.Collections.Generic.IList<BonificacionImporteDto> GetImportesBonificacion()
        {
            return Invoke<IBonificacionService, System.Collections.Generic.IList<BonificacionImporteDto>>(p => p.GetImportesBonificacion());
        }

        public System.Collections.Generic.IList<SituacionAplicacionDto> GetSituacionesAplicacion()
        {
            return Invoke<IBonificacionService, System.Collections.Generic.IList<SituacionAplicacionDto>>(p => p.GetSituacionesAplicacion());
        }

        public System.Collections.Generic.IList<BonificacionTipoDto> GetTiposBonificacion()
        {
            return Invoke<IBonificacionService, System.Collections.Generic.IList<BonificacionTipoDto>>(p => p.GetTiposBonificacion());
        }

        public BonificacionLineaDto NewLinea(BonificacionDto bonificacion)
        {
            // The only member here that takes input: the bonificacion DTO is captured by the
            // lambda and forwarded as is, and the returned line comes from the service, not from
            // this class.
            return Invoke<IBonificacionService, BonificacionLineaDto>(p => p.NewLinea(bonificacion));
        }
    }
}
