/*
 * Adds reading of bases response files on top of RemoteLecturaFicheroSiltraService, sending
 * marking, detail, company and name lookups through the inherited Invoke helper. It also
 * redeclares ObtenerFicheros, ComponerPeriodo, GetFicherosSiltraLectura and the six shared
 * members. Those redeclarations use the same contracts and lambdas as the base, so callers get the
 * same forwarding whichever declaration is reached. The code enforces no order between listing a
 * file, reading its companies or details, and marking it read.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// The inherited ComponerPeriodo and GetFicherosSiltraLectura still invoke the base contract.
    /// Only the four members below use ILecturaRespuestasFicheroBasesService.
    /// </summary>
    public class RemoteLecturaRespuestasFicheroBasesService : RemoteLecturaFicheroSiltraService, ILecturaRespuestasFicheroBasesService
    {
        /// <summary>
        /// The provider is passed up to RemoteLecturaFicheroSiltraService, which passes it on to
        /// its own base.
        /// </summary>
        public RemoteLecturaRespuestasFicheroBasesService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// Returns the contract's bool unchanged; this proxy keeps no record of which files were
        /// marked.
        /// </summary>
        public bool MarcarFicheroComoLeido(string fichero)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, bool>(p => p.MarcarFicheroComoLeido(fichero));
        }

        /// <summary>
        /// ccc defaults to null, so callers that omit it send null through the lambda. What null
        /// means for filtering is decided by the contract.
        /// </summary>
        public ObservableCollection<FicheroRespuestaDetalleDto> ObtenerDetalles(int? autorizadoSistemaRedId, string fichero, string ccc = null)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, ObservableCollection<FicheroRespuestaDetalleDto>>(p => p.ObtenerDetalles(autorizadoSistemaRedId, fichero, ccc));
        }

        /// <summary>
        /// fechaPeriodo is a DateTime here, while ComponerPeriodo works with period strings; this
        /// class does no conversion between the two.
        /// </summary>
        public ObservableCollection<FicheroRespuestaEmpresaDto> ObtenerEmpresas(int? autorizadoSistemaRedId, string fichero, DateTime fechaPeriodo)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, ObservableCollection<FicheroRespuestaEmpresaDto>>(p => p.ObtenerEmpresas(autorizadoSistemaRedId, fichero, fechaPeriodo));
        }

        /// <summary>
        /// Differs from ObtenerNombreEmpresaPorCcc only in the case of CCC, and C# treats them as
        /// two members. This one goes to ILecturaRespuestasFicheroBasesService and the other to
        /// IFicheroSiltraService, so the spelling chosen decides the contract used.
        /// </summary>
        public string ObtenerNombreEmpresaPorCCC(string ccc)
        {
            return Invoke<ILecturaRespuestasFicheroBasesService, string>(p => p.ObtenerNombreEmpresaPorCCC(ccc));
        }

        /// <summary>
        /// Same signature as the base declaration and not marked override, so it hides the base
        /// member. A reference typed as this class reaches this one, and a reference typed as the
        /// base reaches the base. Both invoke ILecturaFicheroSiltraService with identical
        /// arguments.
        /// </summary>
        public ObservableCollection<Dto> ObtenerFicheros<Dto>(int? autorizadoSistemaRedId, string startElementName) where Dto : BaseDto
        {
            return Invoke<ILecturaFicheroSiltraService, ObservableCollection<Dto>>(p => p.ObtenerFicheros<Dto>(autorizadoSistemaRedId, startElementName));
        }

        /// <summary>
        /// Hides the base ComponerPeriodo in the same way, and the forwarding is identical.
        /// </summary>
        public string ComponerPeriodo(string periodoDesde, string periodoHasta)
        {
            return Invoke<ILecturaFicheroSiltraService, string>(p => p.ComponerPeriodo(periodoDesde, periodoHasta));
        }

        /// <summary>
        /// Also hides the base GetFicherosSiltraLectura, using the same contract and lambda.
        /// </summary>
        public IList<FicheroSiltraLecturaDto> GetFicherosSiltraLectura()
        {
            return Invoke<ILecturaFicheroSiltraService, IList<FicheroSiltraLecturaDto>>(p => p.GetFicherosSiltraLectura());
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

        /// <summary>
        /// Case-distinct counterpart of ObtenerNombreEmpresaPorCCC above, served by
        /// IFicheroSiltraService instead.
        /// </summary>
        public string ObtenerNombreEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroSiltraService, string>(p => p.ObtenerNombreEmpresaPorCcc(ccc));
        }
    }
}
