/*
 * Implements ICotizacionService closed over CotizacionRegimenAgrarioDto on top of
 * RemoteBaseService, pairing it with the CotizacionRegimenAgrario entity. Both members forward to
 * Invoke through a lambda that calls the same interface method.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteCotizacionRegimenAgrarioService : RemoteBaseService<CotizacionRegimenAgrario, CotizacionRegimenAgrarioDto, ICotizacionService<CotizacionRegimenAgrarioDto>>, ICotizacionService<CotizacionRegimenAgrarioDto>
    {
        //--- constructors region ---

        public RemoteCotizacionRegimenAgrarioService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// The result is typed as BaseCotizacionDto, not the agrarian DTO, because that is the
        /// signature the generic interface declares.
        /// </summary>
        public BaseCotizacionDto GetCotizacion(int id) { return Invoke<ICotizacionService<CotizacionRegimenAgrarioDto>, BaseCotizacionDto>(p => p.GetCotizacion(id)); }

        public IList<RegimenDto> GetRegimenes() { return Invoke<ICotizacionService<CotizacionRegimenAgrarioDto>, IList<RegimenDto>>(p => p.GetRegimenes()); }
    }
}
