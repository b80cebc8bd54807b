/*
 * Forwards requests about calculation files through the inherited Invoke, choosing one of three
 * contracts for each call: ILecturaFicheroCalculosService, ILecturaFicheroSiltraService or
 * IFicheroSiltraService. A file's concepts and workers can be fetched with two separate calls, or
 * together with LeerFicheroCalculos, which fills two out collections in one call. The generic
 * ObtenerFicheros carries its type argument into the remote call. No state is held between calls.
 */
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Proxy for ILecturaFicheroCalculosService, built on RemoteLecturaFicheroSiltraService.
    /// </summary>
    public class RemoteLecturaFicheroCalculosService : RemoteLecturaFicheroSiltraService, ILecturaFicheroCalculosService
    {
        /// <summary>
        /// Adds no fields; the provider is handed on to RemoteLecturaFicheroSiltraService.
        /// </summary>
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

        /// <summary>
        /// Dto is the method's own type parameter, limited to BaseDto subtypes, and is passed on
        /// unchanged as the type argument of the remote ObtenerFicheros. A null
        /// autorizadoSistemaRedId is forwarded as null.
        /// </summary>
        public ObservableCollection<Dto> ObtenerFicheros<Dto>(int? autorizadoSistemaRedId, string startElementName) where Dto : BaseDto
        {
            return Invoke<ILecturaFicheroSiltraService, ObservableCollection<Dto>>(p => p.ObtenerFicheros<Dto>(autorizadoSistemaRedId, startElementName));
        }

        public string ComponerPeriodo(string periodoDesde, string periodoHasta)
        {
            // Both period strings go over unchanged and the composed string comes back; no
            // formatting is done on this side.
            return Invoke<ILecturaFicheroSiltraService, string>(p => p.ComponerPeriodo(periodoDesde, periodoHasta));
        }

        public IList<FicheroSiltraLecturaDto> GetFicherosSiltraLectura()
        {
            // Goes to ILecturaFicheroSiltraService, not to the calculations contract.
            return Invoke<ILecturaFicheroSiltraService, IList<FicheroSiltraLecturaDto>>(p => p.GetFicherosSiltraLectura());
        }

        /// <summary>
        /// This method and the next five name IFicheroSiltraService, with bodies identical to the
        /// like-named methods of RemoteFicheroSiltraService.
        /// </summary>
        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            return Invoke<IFicheroSiltraService, IList<AutorizadoSistemaRedDto>>(p => p.GetAutorizadosSistemaRed());
        }

        public void EjecutarSiltraApp(int autorizadoSistemaRedId)
        {
            Invoke<IFicheroSiltraService>(p => p.EjecutarSiltraApp(autorizadoSistemaRedId));
        }

        public void GetBasesCuotasDCLRLC(FicheroRespuestaSiltraListDto selectedFichero)
        {
            Invoke<IFicheroSiltraService>(p => p.GetBasesCuotasDCLRLC(selectedFichero));
        }

        public string GetNombreDePersonaPorNAF(string NAF)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.GetNombreDePersonaPorNAF(NAF));
        }

        public string GetCodigoEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.GetCodigoEmpresaPorCcc(ccc));
        }

        public string ObtenerNombreEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.ObtenerNombreEmpresaPorCcc(ccc));
        }

        /// <summary>
        /// Fetches both collections in one remote call instead of calling
        /// ObtenerConceptosFicheroCalculos and ObtenerTrabajadoresFicheroCalculos separately.
        /// </summary>
        public void LeerFicheroCalculos(int autorizadoSistemaRedId, string filename, out ObservableCollection<FicheroCalculoDetalleConceptosDto> conceptos, out ObservableCollection<FicheroCalculoDetalleTrabajadorDto> trabajadores)
        {
            // The out parameters cannot be used inside the lambda, so the remote values are caught
            // in these null-initialized locals and copied out after Invoke returns. If Invoke
            // returns without running the lambda, both outputs are null.
            ObservableCollection<FicheroCalculoDetalleConceptosDto> conceptosRemoto = default(ObservableCollection<FicheroCalculoDetalleConceptosDto>);
            ObservableCollection<FicheroCalculoDetalleTrabajadorDto> trabajadoresRemoto = default(ObservableCollection<FicheroCalculoDetalleTrabajadorDto>);
            Invoke<ILecturaFicheroCalculosService>(p => p.LeerFicheroCalculos(autorizadoSistemaRedId, filename, out conceptosRemoto, out trabajadoresRemoto));
            conceptos = conceptosRemoto;
            trabajadores = trabajadoresRemoto;
        }
    }
}
