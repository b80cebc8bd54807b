/*
 * Two client-side proxies implement their service interfaces by wrapping each call in a lambda
 * over the interface and passing it to the inherited Invoke, so neither class holds any state of
 * its own. Methods that return a value call Invoke with two type arguments: the interface and the
 * result type. Methods that return nothing call the overload with only the interface type. Both
 * constructors only hand an IConfigurationProvider to InvokationService, and no method depends on
 * another having been called first.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Certificados
{
    /// <summary>
    /// Proxy that passes each call through Invoke to the remote ICertificadoEmpresaService, which
    /// it also implements. Arguments go out unchanged and unchecked.
    /// </summary>
    public class RemoteCertificadoEmpresaService : InvokationService, ICertificadoEmpresaService
    {
        #region Constructor
        /// <summary>
        /// The provider goes straight to the base constructor. This class keeps no copy of it and
        /// does not check it for null.
        /// </summary>
        public RemoteCertificadoEmpresaService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
        #endregion

        #region Métodos Públicos
        public IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, TipoModeloCertificadoEmpresaEnum? tipoCertificado)
        {
            // Because tipoCertificado is typed as the nullable enum, the call inside the lambda
            // binds to the interface overload that takes that enum, not the date-range overload,
            // even when its value is null.
            return Invoke<ICertificadoEmpresaService, IList<LineaBaseCotizacionCertificadoEmpresaDto>>(p => p.GetBasesCotizadas(trabajadorId, fichaId, datos, refundirFichas, tipoCertificado));
        }

        /// <summary>
        /// Optional defaults are bound where the call is compiled, so a call through
        /// ICertificadoEmpresaService uses the interface's defaults, not these. Named arguments
        /// must spell TipoCertificado with its capital T.
        /// </summary>
        public CertificadoEmpresaDto GetDatosCertificadoEmpresa(int empresaId, int centroId, int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas = false, TipoModeloCertificadoEmpresaEnum? TipoCertificado = null, DateTime? fechaFinSuspensionERE = null, string numeroERE = null)
        {
            // All nine values are passed by position, so the interface's defaults never apply to
            // the forwarded call. Whatever this method received, defaulted or supplied, is what is
            // sent.
            return Invoke<ICertificadoEmpresaService, CertificadoEmpresaDto>(p => p.GetDatosCertificadoEmpresa(empresaId, centroId, trabajadorId, fichaId, datos, refundirFichas,TipoCertificado, fechaFinSuspensionERE, numeroERE));
        }

        /// <summary>
        /// A literal null as the fifth argument matches both this overload and the one taking
        /// TipoModeloCertificadoEmpresaEnum?, so the call is ambiguous and will not compile. Cast
        /// the null or use a named argument. With only four arguments, this overload is chosen.
        /// </summary>
        public IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, DateTime? fechaInicio = null, DateTime? fechaFin = null, int? dias = null)
        {
            // The three optional values are always forwarded explicitly. A call with only four
            // arguments therefore sends fechaInicio, fechaFin and dias as null rather than leaving
            // them out.
            return Invoke<ICertificadoEmpresaService, IList<LineaBaseCotizacionCertificadoEmpresaDto>>(p => p.GetBasesCotizadas(trabajadorId, fichaId, datos, refundirFichas,fechaInicio, fechaFin, dias));
        }

        /// <summary>
        /// Item2 is a nullable date, so callers must handle a missing value.
        /// </summary>
        public Tuple<string, DateTime?> GetCCCFechaAlta(int idTrabajador, int idFicha)
        {
            // The second type argument of Invoke is the type of value the lambda yields. Here it
            // repeats the interface method's return type, Tuple<string, DateTime?>, exactly.
            return Invoke<ICertificadoEmpresaService, Tuple<string, DateTime?>>(p => p.GetCCCFechaAlta(idTrabajador, idFicha));
        }

        public DomicilioDto GetDomicilioFiscalDto(int idEmpresa)
        {
            return Invoke<ICertificadoEmpresaService, DomicilioDto>(p => p.GetDomicilioFiscalDto(idEmpresa));
        }

        public RepresentanteDto GetRepresentanteDto(int idCentro, DateTime? periodoInicial)
        {
            return Invoke<ICertificadoEmpresaService, RepresentanteDto>(p => p.GetRepresentanteDto(idCentro, periodoInicial));
        }
        public Tuple<bool, decimal> GetCoeficienteTiempoParcial(int idTrabajador, DateTime day)
        {
            // The day is forwarded with any time-of-day component it carries. Nothing here
            // truncates it to a date.
            return Invoke<ICertificadoEmpresaService, Tuple<bool, decimal>>(p => p.GetCoeficienteTiempoParcial(idTrabajador, day));
        }

        public VariacionDiaYHoraDto FindVariacionExpedienteRegulacion(int fichaId, DateTime periodo)
        {
            // The periodo value is passed on as given. This method does not normalise it to the
            // start of a month or any other boundary.
            return Invoke<ICertificadoEmpresaService, VariacionDiaYHoraDto>(p => p.FindVariacionExpedienteRegulacion(fichaId, periodo));
        }

        public string GetCodigoSeguridadSocial(int idCentro)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GetCodigoSeguridadSocial(idCentro));
        }
        /// <summary>
        /// COMUNICACION_UNICATYPE is written out in full to pin it to the XML Certificados
        /// namespace.
        /// </summary>
        public Dictionary<string, Ralrolio.Evolution.Laboral.Domain.XML.Certificados.COMUNICACION_UNICATYPE> GetPeriodosActividadFijosDiscontinuos_ERE(EmpresaListDto empresa, IList<TrabajadorListadoCalendarioDto> trabajadoresSelected, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE)
        {
            // The key type and the value type of the dictionary come straight from the interface
            // method. This proxy neither builds nor filters the entries.
            return Invoke<ICertificadoEmpresaService, Dictionary<string, Ralrolio.Evolution.Laboral.Domain.XML.Certificados.COMUNICACION_UNICATYPE>>(p => p.GetPeriodosActividadFijosDiscontinuos_ERE(empresa, trabajadoresSelected, periodo, tipoActividad, numeroERE));
        }
        /// <summary>
        /// global:: selects the ERE_TYPE declared outside any namespace, so a same-named type
        /// closer to this namespace cannot shadow it.
        /// </summary>
        public global::ERE_TYPE GetERE_TYPE(ProcedimientoEREDto procedimientoERE)
        {
            return Invoke<ICertificadoEmpresaService, global::ERE_TYPE>(p => p.GetERE_TYPE(procedimientoERE));
        }
        #endregion

        public void GenerarCertificadoEmpresaXml(IList<CertificadoEmpresaDto> datosList, string ruta)
        {
            // The single-type-argument Invoke is used because the interface method returns
            // nothing. The caller gets no result back, and ruta is only passed on, not checked
            // here.
            Invoke<ICertificadoEmpresaService>(p => p.GenerarCertificadoEmpresaXml(datosList, ruta));
        }

        public Respuesta_Certificado_empresa LeerRespuestaCertificadoEmpresaXml(string rutaFicheroRecibido)
        {
            // Only the path string is handed on. This method opens and reads no file itself.
            return Invoke<ICertificadoEmpresaService, Respuesta_Certificado_empresa>(p => p.LeerRespuestaCertificadoEmpresaXml(rutaFicheroRecibido));
        }

        public IList<string> ProcesarRespuestaCertificadoEmpresaXml(RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion respuestaCertificadoEmpresa)
        {
            return Invoke<ICertificadoEmpresaService, IList<string>>(p => p.ProcesarRespuestaCertificadoEmpresaXml(respuestaCertificadoEmpresa));
        }

        public string GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(CertificadoEmpresaDto datos, string ruta, int year)
        {
            // The year is sent as a separate integer alongside datos. The two are not reconciled
            // here.
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(datos, ruta, year));
        }

        public string GenerarSolicitudPrestacionIncapacidadTemporal(CertificadoEmpresaDto datos, string ruta)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarSolicitudPrestacionIncapacidadTemporal(datos, ruta));
        }

        public string GenerarSolicitudRiesgoEmbarazo(CertificadoEmpresaDto datos, string ruta)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarSolicitudRiesgoEmbarazo(datos, ruta));
        }

        public string GenerarSolicitudMaternidadPaternidad(CertificadoEmpresaDto datos, string ruta)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarSolicitudMaternidadPaternidad(datos, ruta));
        }

        public string GenerarAcuerdoEmpresaTrabajadorMaternidadPaternidad(CertificadoEmpresaDto datos, string ruta)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarAcuerdoEmpresaTrabajadorMaternidadPaternidad(datos, ruta));
        }

        public string GenerarJubilacion(CertificadoEmpresaDto datos, string ruta)
        {
            // GenerarJubilacion, GenerarJubilacionAnticipada and GenerarJubilacionParcial have
            // identical signatures and differ only in the remote method they name. Copying one
            // into another without renaming the call would silently route it to the wrong
            // operation.
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarJubilacion(datos, ruta));
        }

        public string GenerarJubilacionAnticipada(CertificadoEmpresaDto datos, string ruta)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarJubilacionAnticipada(datos, ruta));
        }

        public string GenerarJubilacionParcial(CertificadoEmpresaDto datos, string ruta)
        {
            return Invoke<ICertificadoEmpresaService, string>(p => p.GenerarJubilacionParcial(datos, ruta));
        }

        public IList<LineaResultadoCalculoDto> GenerarPeriodosActividadFijosDiscontinuos_ERE(string path, EmpresaListDto Empresa, IList<TrabajadorListadoCalendarioDto> trabajadores, DateTime periodo, TipoActividadEnum tipoActividad, string NumeroERE)
        {
            // The parameters Empresa and NumeroERE are capitalised, so named arguments from
            // callers must use that casing. They are forwarded in the same order as the interface
            // expects.
            return Invoke<ICertificadoEmpresaService, IList<LineaResultadoCalculoDto>>(p => p.GenerarPeriodosActividadFijosDiscontinuos_ERE(path, Empresa, trabajadores, periodo, tipoActividad, NumeroERE));
        }

        public void ImprimirExcelCovid(List<TrabajadorListadoDto> list1, List<CentroListadoDto> list2, CausasERETemporalEnum causasERETemporalEnum, string p1, AmbitoGeograficoEREEnum ambitoGeograficoEREEnum, TipoMedidaEREEnum tipoMedidaEREEnum, DateTime? dateTime, DateTime? nullable, IList<EmpresaLaboralListadoDto> empresas, string ruta, DateTime periodo, TipoModeloCertificadoEmpresaEnum? tipoCertificado)
        {
            // The twelve arguments are forwarded by position, so their order must match the
            // interface's parameter order. dateTime and nullable are both DateTime?, and p1 and
            // ruta are both strings, so swapping either pair would still compile and pass values
            // to the wrong parameters.
            Invoke<ICertificadoEmpresaService>(p => p.ImprimirExcelCovid(list1, list2, causasERETemporalEnum, p1, ambitoGeograficoEREEnum, tipoMedidaEREEnum, dateTime, nullable, empresas, ruta, periodo, tipoCertificado));
        }

        public void ImprimirExcelBajaOrFinCOVID(TipoModeloCertificadoEmpresaEnum certificado, List<TrabajadorListadoDto> trabajadores, List<CentroListadoDto> centros, List<EmpresaLaboralListadoDto> empresas, DateTime periodo, string ruta, string identificacion, string telefono, string correo)
        {
            // identificacion, telefono and correo are three adjacent strings. A reordering here or
            // in the interface would compile without error and send each value into the wrong
            // field.
            Invoke<ICertificadoEmpresaService>(p => p.ImprimirExcelBajaOrFinCOVID(certificado, trabajadores, centros, empresas, periodo, ruta, identificacion, telefono, correo));
        }

        public string ValidarProcedimientoEREXml(string ficheroXML)
        {
            // The string result comes directly from the remote validation. This method does not
            // interpret it.
            return Invoke<ICertificadoEmpresaService, string>(p => p.ValidarProcedimientoEREXml(ficheroXML));
        }

        public void GenerarProcedimientoEREXml(ProcedimientoEREDto procedimientoERE, string ruta)
        {
            // ruta and procedimientoERE are only forwarded, and no result comes back. Any output
            // this call produces is not visible here.
            Invoke<ICertificadoEmpresaService>(p => p.GenerarProcedimientoEREXml(procedimientoERE, ruta));
        }

        public HORAS LeerEsquemaHorasComplementarias(string rutaFicheroRecibido)
        {
            return Invoke<ICertificadoEmpresaService, HORAS>(p => p.LeerEsquemaHorasComplementarias(rutaFicheroRecibido));
        }

        public void GenerarExcelTrabajadoresERTEMedidasExtraordinarias(List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas, DateTime PeriodoInicial, DateTime? PeriodoInicioSuspension, AmbitoGeograficoEREEnum SelectedAmbitoGeografico, AutoridadLaboral SelectedAutoridadLaboral, string NumeroERE, TipoERTE SelectedTipoERTE, string ruta, ProvinciaDto provincia)
        {
            // PeriodoInicial is required while PeriodoInicioSuspension is nullable. Both are
            // forwarded unchanged, so a null suspension start reaches the interface as null.
            Invoke<ICertificadoEmpresaService>(p => p.GenerarExcelTrabajadoresERTEMedidasExtraordinarias(trabajadores, empresas, PeriodoInicial, PeriodoInicioSuspension, SelectedAmbitoGeografico, SelectedAutoridadLaboral, NumeroERE, SelectedTipoERTE, ruta, provincia));
        }
    }

    /// <summary>
    /// Same pattern, forwarding to IModelosTAService. GetDatosTA2S takes a concrete List, not an
    /// IList.
    /// </summary>
    public class RemoteModelosTAService : InvokationService, IModelosTAService
    {
        #region Constructor
        /// <summary>
        /// As in RemoteCertificadoEmpresaService, the constructor only forwards the provider to
        /// InvokationService.
        /// </summary>
        public RemoteModelosTAService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {


        }
        #endregion

        #region Métodos

        public IList<DatosTA2SDto> GetDatosTA2S(List<TrabajadorListadoDto> trabajadores, DateTime periodoInicial )
        {
            return Invoke<IModelosTAService, IList<DatosTA2SDto>>(p => p.GetDatosTA2S(trabajadores,periodoInicial));
        }

        public IList<string> GenerarTA2S(string rutaCompleta, List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas, DateTime periodoInicial)
        {
            // Unlike the certificate generators above, which take the path last, this method takes
            // rutaCompleta as its first argument. The order here must match the interface.
            return Invoke<IModelosTAService, IList<string>>(p => p.GenerarTA2S(rutaCompleta, trabajadores, empresas, periodoInicial));
        }



        #endregion

    }
}
