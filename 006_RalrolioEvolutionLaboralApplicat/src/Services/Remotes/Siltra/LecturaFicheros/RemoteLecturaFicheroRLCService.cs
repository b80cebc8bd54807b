using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.WCF.Client;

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
    }
}
