/*
 * Forwards response-file reading operations through the inherited Invoke helper. ComponerPeriodo,
 * GetFicherosSiltraLectura and the generic ObtenerFicheros name ILecturaFicheroSiltraService as
 * the contract, and the six shared lookups name IFicheroSiltraService. Each method wraps a lambda
 * that calls the same-named member with the caller's arguments and returns what Invoke returns.
 * RemoteLecturaRespuestasFicheroBasesService derives from this class, and no state is kept.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Base class for the response-file readers. These two calls always use the
    /// ILecturaFicheroSiltraService contract, even when reached through a subclass.
    /// </summary>
    public class RemoteLecturaFicheroSiltraService : RemoteFicheroSiltraService, ILecturaFicheroSiltraService
    {
        /// <summary>
        /// Derived readers pass their configuration provider through this constructor on its way to
        /// the base class.
        /// </summary>
        public RemoteLecturaFicheroSiltraService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Not virtual, so a subclass that declares the same signature hides this member instead of
        /// overriding it. Which one runs then depends on the static type of the reference.
        /// </summary>
        public string ComponerPeriodo(string periodoDesde, string periodoHasta)
        {
            // Neither period is checked here; both reach the remote call exactly as given.
            return Invoke<ILecturaFicheroSiltraService, string>(p => p.ComponerPeriodo(periodoDesde, periodoHasta));
        }

        public IList<FicheroSiltraLecturaDto> GetFicherosSiltraLectura()
        {
            return Invoke<ILecturaFicheroSiltraService, IList<FicheroSiltraLecturaDto>>(p => p.GetFicherosSiltraLectura());
        }

        /// <summary>
        /// The Dto type argument, constrained to BaseDto, flows into the lambda, so the contract's
        /// ObtenerFicheros is called with the same type. A null autorizadoSistemaRedId is forwarded
        /// as null, not replaced.
        /// </summary>
        public ObservableCollection<Dto> ObtenerFicheros<Dto>(int? autorizadoSistemaRedId, string startElementName) where Dto : BaseDto
        {
            // startElementName is forwarded unchanged; which element it matches is left to the
            // contract.
            return Invoke<ILecturaFicheroSiltraService, ObservableCollection<Dto>>(p => p.ObtenerFicheros<Dto>(autorizadoSistemaRedId, startElementName));
        }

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
    }
}
