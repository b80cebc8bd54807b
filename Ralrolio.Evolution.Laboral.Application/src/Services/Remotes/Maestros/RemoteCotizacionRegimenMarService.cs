/*
 * Implements ICotizacionService closed over CotizacionRegimenMarDto, pairing it with the
 * CotizacionRegimenMar entity in RemoteBaseService. Both members forward through Invoke with a
 * lambda calling the matching interface method.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteCotizacionRegimenMarService : RemoteBaseService<CotizacionRegimenMar, CotizacionRegimenMarDto, ICotizacionService<CotizacionRegimenMarDto>>, ICotizacionService<CotizacionRegimenMarDto>
    {
        //--- constructors region ---

        public RemoteCotizacionRegimenMarService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// The interface signature fixes the return type as BaseCotizacionDto, not
        /// CotizacionRegimenMarDto.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id) { return Invoke<ICotizacionService<CotizacionRegimenMarDto>, BaseCotizacionDto>(p => p.GetCotizacion(id)); }

        public IList<RegimenDto> GetRegimenes() { return Invoke<ICotizacionService<CotizacionRegimenMarDto>, IList<RegimenDto>>(p => p.GetRegimenes()); }
    }
}
