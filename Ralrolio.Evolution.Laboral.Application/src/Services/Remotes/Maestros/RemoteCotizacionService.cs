/*
 * Implements ICotizacionService closed over BaseCotizacionDto, paired with the BaseCotizacion
 * entity. It has the same two forwarding members as the per-regime services, differing only in the
 * interface type argument given to Invoke.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteCotizacionService : RemoteBaseService<BaseCotizacion, BaseCotizacionDto, ICotizacionService<BaseCotizacionDto>>, ICotizacionService<BaseCotizacionDto>
    {
        //--- constructors region ---

        public RemoteCotizacionService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Here the interface type argument and the return type are both BaseCotizacionDto.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id) { return Invoke<ICotizacionService<BaseCotizacionDto>, BaseCotizacionDto>(p => p.GetCotizacion(id)); }

        public IList<RegimenDto> GetRegimenes() { return Invoke<ICotizacionService<BaseCotizacionDto>, IList<RegimenDto>>(p => p.GetRegimenes()); }
    }
}
