using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Proxy for ILecturaFicheroINSSEmpresaService. Unlike the other file readers here, it derives
    /// from InvokationService directly rather than from RemoteLecturaFicheroSiltraService.
    /// </summary>
    public class RemoteLecturaFicheroINSSEmpresaService : InvokationService, ILecturaFicheroINSSEmpresaService
    {
        public RemoteLecturaFicheroINSSEmpresaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #region ILecturaFicheroINSSEmpresaService

        public FicheroINSSEmpresaDto LeerDatosDeFichero(FicheroRespuestaDto ficheroDto)
        {
            return Invoke<ILecturaFicheroINSSEmpresaService, FicheroINSSEmpresaDto>(p => p.LeerDatosDeFichero(ficheroDto));
        }

        #endregion ILecturaFicheroINSSEmpresaService
    }
}
