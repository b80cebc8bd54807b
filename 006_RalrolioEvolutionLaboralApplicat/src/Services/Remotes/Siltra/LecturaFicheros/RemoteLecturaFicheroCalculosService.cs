using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Proxy for ILecturaFicheroCalculosService, built on RemoteLecturaFicheroSiltraService.
    /// </summary>
    public class RemoteLecturaFicheroCalculosService : RemoteLecturaFicheroSiltraService, ILecturaFicheroCalculosService
    {
        public RemoteLecturaFicheroCalculosService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #region ILecturaFicheroCalculosService, ILecturaFicheroSiltraService, IFicheroSiltraService

        /// <summary>
        /// This method and the next take the same submitter id and file name. One returns the
        /// concepts and the other the workers, each as an ObservableCollection.
        /// </summary>
        public ObservableCollection<FicheroCalculoDetalleConceptosDto> ObtenerConceptosFicheroCalculos(int autorizadoSistemaRedId, string filename)
        {
            return Invoke<ILecturaFicheroCalculosService, ObservableCollection<FicheroCalculoDetalleConceptosDto>>(p => p.ObtenerConceptosFicheroCalculos(autorizadoSistemaRedId, filename));
        }

        public ObservableCollection<FicheroCalculoDetalleTrabajadorDto> ObtenerTrabajadoresFicheroCalculos(int autorizadoSistemaRedId, string filename)
        {
            return Invoke<ILecturaFicheroCalculosService, ObservableCollection<FicheroCalculoDetalleTrabajadorDto>>(p => p.ObtenerTrabajadoresFicheroCalculos(autorizadoSistemaRedId, filename));
        }
        #endregion
    }
}
