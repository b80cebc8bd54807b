using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.FicherosSolicitud
{
    /// <summary>
    /// Unlike the other request proxies, this one works from response files alone, with no date
    /// range or company list.
    /// </summary>
    public class RemoteFicheroSolicitudConfirmacionService : RemoteFicheroSiltraService, IFicheroSolicitudConfirmacionService
    {
        public RemoteFicheroSolicitudConfirmacionService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, IList<FicheroRespuestaSiltraListDto> ficherosRespuesta, bool solicitudRecepcionRNT)
        {
            // ficherosRespuesta and solicitudRecepcionRNT reach the remote call unchanged and
            // unchecked.
            return Invoke<IFicheroSolicitudConfirmacionService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, ficherosRespuesta, solicitudRecepcionRNT));
        }
    }
}
