/*
 * Sends RLC file requests to ILecturaFicheroRLCService through the Invoke inherited via
 * RemoteLecturaFicheroSiltraService. Each method forwards its path or code and returns what the
 * server gives back.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Reports;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    public class RemoteLecturaFicheroRLCService : RemoteLecturaFicheroSiltraService, ILecturaFicheroRLCService
    {
        public RemoteLecturaFicheroRLCService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #region ILecturaFicheroRLCService

        /// <summary>
        /// cccProvinciaNumero is passed unchanged to ILecturaFicheroRLCService. The method of the
        /// same name in RemoteFicheroBasesService goes to a different contract.
        /// </summary>
        public EmpresaLaboralListadoDto ObtenerEmpresaPorCcc(string cccProvinciaNumero)
        {
            return Invoke<ILecturaFicheroRLCService, EmpresaLaboralListadoDto>(p => p.ObtenerEmpresaPorCcc(cccProvinciaNumero));
        }

        #endregion ILecturaFicheroRLCService

        /// <summary>
        /// LeerFichero, UpDocumentoLaboralRLCAsesorDesk and CreateReport each take the same path
        /// string in a separate remote call, so reading a file and building its report costs two
        /// calls.
        /// </summary>
        public FicheroRLC LeerFichero(string path)
        {
            return Invoke<ILecturaFicheroRLCService, FicheroRLC>(p => p.LeerFichero(path));
        }

        /// <summary>
        /// Callers that go through this class and omit isManual send false, because the default is
        /// taken from this declaration when the caller is compiled.
        /// </summary>
        public bool UpDocumentoLaboralRLCAsesorDesk(string path, bool isManual = false)
        {
            return Invoke<ILecturaFicheroRLCService, bool>(p => p.UpDocumentoLaboralRLCAsesorDesk(path, isManual));
        }

        public ReportBase CreateReport(string path)
        {
            return Invoke<ILecturaFicheroRLCService, ReportBase>(p => p.CreateReport(path));
        }
    }
}
