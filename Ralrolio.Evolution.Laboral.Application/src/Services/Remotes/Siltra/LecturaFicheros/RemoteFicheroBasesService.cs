/*
 * Client-side proxy for the bases file service. Each public method packs its arguments into a
 * lambda and hands it to the inherited Invoke, whose first type argument names the contract that
 * handles the call. Most members go to IFicheroBasesService. The block at the end goes to
 * IFicheroSiltraService, with the same bodies as the base class. No state is kept between calls.
 * Members with out parameters collect the remote results in locals and copy them out once Invoke
 * returns. The two GetRutaSiltra overloads reach one remote operation, and the second builds an
 * EmpresaDto from an id.
 */
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Siltra.LecturaFicheros
{
    /// <summary>
    /// Inherits RemoteFicheroSiltraService, so one instance serves both IFicheroSiltraService and
    /// IFicheroBasesService. The first type argument of Invoke picks the contract for each call.
    /// </summary>
    public class RemoteFicheroBasesService : RemoteFicheroSiltraService, IFicheroBasesService
    {
        /// <summary>
        /// The provider goes straight to the base constructor, and this class declares no fields,
        /// so it holds no state of its own.
        /// </summary>
        public RemoteFicheroBasesService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #region IFicheroBasesService

        public void ConfirmarFicherosRNTBorrador(IList<string> ficheros)
        {
            // The list of file names goes over as is and nothing comes back;
            // GetFicherosRNTBorradorConfirmados takes the same kind of list and does return one.
            Invoke<IFicheroBasesService>(p => p.ConfirmarFicherosRNTBorrador(ficheros));
        }

        public string GetRutaSiltra(EmpresaDto empresa)
        {
            // Sends the full EmpresaDto, unlike the overload further down, which sends only an id.
            return Invoke<IFicheroBasesService, string>(p => p.GetRutaSiltra(empresa));
        }
        #endregion

        public string GenerarFichero(int autorizadoSistemaRedId, string referenciaExterna, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, bool indicadorRectificacion, bool solicitudRecepcionRNT, IList<EmpresaBasesDto> empresas, IList<TrabajadorBasesDto> trabajadores, out IList<EmpresaSolicitudBorradorDto> empresasBorrador)
        {
            // A lambda cannot use an out parameter of its enclosing method, so the remote out
            // value lands in this local and is copied to empresasBorrador afterwards. It starts as
            // null, and the caller gets null if Invoke returns without running the lambda.
            IList<EmpresaSolicitudBorradorDto> empresasBorradorRemoto = default(IList<EmpresaSolicitudBorradorDto>);
            string resultado = Invoke<IFicheroBasesService, string>(p => p.GenerarFichero(autorizadoSistemaRedId, referenciaExterna, fechaInicio, fechaFin, liquidacion, indicadorRectificacion, solicitudRecepcionRNT, empresas, trabajadores, out empresasBorradorRemoto));
            empresasBorrador = empresasBorradorRemoto;
            return resultado;
        }

        public Dictionary<string, string> GetCCC_CodigoEmpresaByAutorizado(int autorizadoRedId)
        {
            return Invoke<IFicheroBasesService, Dictionary<string, string>>(p => p.GetCCC_CodigoEmpresaByAutorizado(autorizadoRedId));
        }

        public Dictionary<EstadoTramo, int> GetContador(IList<int> idsEmpresas, int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen)
        {
            // The nullable regimen is passed through as is, so a null reaches the server rather
            // than being replaced here. The result maps each EstadoTramo to an int.
            return Invoke<IFicheroBasesService, Dictionary<EstadoTramo, int>>(p => p.GetContador(idsEmpresas, autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen));
        }

        /// <summary>
        /// Both period bounds are nullable and are forwarded unchanged.
        /// </summary>
        public IList<ConsultaEnviosRealizadosFicherosBasesDto> GetFicherosBasesEnviados(DateTime? periodoInicio, DateTime? periodoFin)
        {
            return Invoke<IFicheroBasesService, IList<ConsultaEnviosRealizadosFicherosBasesDto>>(p => p.GetFicherosBasesEnviados(periodoInicio, periodoFin));
        }

        public IList<string> GetFicherosRNTBorradorConfirmados(IList<string> ficheros)
        {
            // Sends a list of file names and returns the list of strings the server gives back,
            // whereas ConfirmarFicherosRNTBorrador sends the same kind of list but returns
            // nothing.
            return Invoke<IFicheroBasesService, IList<string>>(p => p.GetFicherosRNTBorradorConfirmados(ficheros));
        }

        public void GetImporteCalculado(FicheroRespuestaSiltraListDto fichero)
        {
            // Returns nothing; the fichero argument is the only thing sent.
            Invoke<IFicheroBasesService>(p => p.GetImporteCalculado(fichero));
        }

        public string GetNombreEmpresaByCCC(string ccc)
        {
            // This lookup by ccc goes to IFicheroBasesService, while ObtenerNombreEmpresaPorCcc
            // near the end also takes a ccc and returns a string but goes to
            // IFicheroSiltraService.
            return Invoke<IFicheroBasesService, string>(p => p.GetNombreEmpresaByCCC(ccc));
        }

        public string GetRutaSiltra(EmpresaSelectableDto empresa)
        {
            // Only the Id of the selectable item is copied into a new EmpresaDto, so every other
            // EmpresaDto property reaches the server with its default value. A null empresa fails
            // inside the lambda when empresa.Id is read.
            return Invoke<IFicheroBasesService, string>(p => p.GetRutaSiltra(new EmpresaDto { Id = empresa.Id }));
        }


        public void LoadCCCTrabajadores(IList<TrabajadorBasesDto> trabajadores, DateTime fechaInicio, DateTime fechaFin)
        {
            // Returns nothing; the worker list is forwarded together with the period bounded by
            // fechaInicio and fechaFin.
            Invoke<IFicheroBasesService>(p => p.LoadCCCTrabajadores(trabajadores, fechaInicio, fechaFin));
        }

        /// <summary>
        /// Gives the same result shape as GetContador, but takes an already loaded worker
        /// collection instead of the company, date and filter arguments.
        /// </summary>
        public Dictionary<EstadoTramo, int> ObtenerContador(ObservableCollection<TrabajadorBasesDto> trabajadores)
        {
            return Invoke<IFicheroBasesService, Dictionary<EstadoTramo, int>>(p => p.ObtenerContador(trabajadores));
        }

        /// <summary>
        /// Same name as ILecturaFicheroRLCService.ObtenerEmpresaPorCcc, but this call goes to
        /// IFicheroBasesService.
        /// </summary>
        public EmpresaLaboral ObtenerEmpresaPorCcc(string ccc)
        {
            return Invoke<IFicheroBasesService, EmpresaLaboral>(p => p.ObtenerEmpresaPorCcc(ccc));
        }

        public void ObtenerEmpresasyTrabajadores(int autorizadoSistemaRedId, DateTime fechaInicio, DateTime fechaFin, TipoLiquidacionFiltroEnum liquidacion, RegimenEnum? regimen, bool empresasSinTramos, bool tramosPendientes, bool tramosEnviados, bool tramosAceptados, bool tramosRechazados, out ObservableCollection<EmpresaBasesDto> empresas, out ObservableCollection<TrabajadorBasesDto> trabajadores, out Dictionary<EstadoTramo, int> contador)
        {
            // This uses the same out-parameter pattern as GenerarFichero, here for three results.
            // Each local starts as null and is copied to its out parameter after Invoke returns.
            ObservableCollection<EmpresaBasesDto> empresasRemoto = default(ObservableCollection<EmpresaBasesDto>);
            ObservableCollection<TrabajadorBasesDto> trabajadoresRemoto = default(ObservableCollection<TrabajadorBasesDto>);
            Dictionary<EstadoTramo, int> contadorRemoto = default(Dictionary<EstadoTramo, int>);
            // The five booleans are forwarded by position after regimen. Their order must match
            // the contract's signature, because swapping two of them would still compile.
            Invoke<IFicheroBasesService>(p => p.ObtenerEmpresasyTrabajadores(autorizadoSistemaRedId, fechaInicio, fechaFin, liquidacion, regimen, empresasSinTramos, tramosPendientes, tramosEnviados, tramosAceptados, tramosRechazados, out empresasRemoto, out trabajadoresRemoto, out contadorRemoto));
            empresas = empresasRemoto;
            trabajadores = trabajadoresRemoto;
            contador = contadorRemoto;
        }
        /// <summary>
        /// This single lookup by id goes to IFicheroBasesService, while the list version just below
        /// goes to IFicheroSiltraService.
        /// </summary>
        public AutorizadoSistemaRedDto GetAutorizadoSistemaRed(int autorizadoSistemaRedId)
        {
            return Invoke<IFicheroBasesService, AutorizadoSistemaRedDto>(p => p.GetAutorizadoSistemaRed(autorizadoSistemaRedId));
        }

        public IList<AutorizadoSistemaRedDto> GetAutorizadosSistemaRed()
        {
            // From here on each call names IFicheroSiltraService, with the same body as the
            // same-named method in RemoteFicheroSiltraService. Because the base methods are not
            // virtual, these declarations hide them rather than override them.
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
