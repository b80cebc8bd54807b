/*
 * Implements ICotizacionService closed over CotizacionRegimenGeneralDto, with the
 * CotizacionRegimenGeneral entity as the base-class entity type. Each member passes a lambda
 * calling the matching interface method to the inherited Invoke.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteCotizacionRegimenGeneralService : RemoteBaseService<CotizacionRegimenGeneral, CotizacionRegimenGeneralDto, ICotizacionService<CotizacionRegimenGeneralDto>>, ICotizacionService<CotizacionRegimenGeneralDto>
    {
        //--- constructors region ---

        public RemoteCotizacionRegimenGeneralService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Although the class is specialised for the general regime, the signature fixed by the
        /// interface returns BaseCotizacionDto.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id) { return Invoke<ICotizacionService<CotizacionRegimenGeneralDto>, BaseCotizacionDto>(p => p.GetCotizacion(id)); }

        public IList<RegimenDto> GetRegimenes() { return Invoke<ICotizacionService<CotizacionRegimenGeneralDto>, IList<RegimenDto>>(p => p.GetRegimenes()); }
    }
}
