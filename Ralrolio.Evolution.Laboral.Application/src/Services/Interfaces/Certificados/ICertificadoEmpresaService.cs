/*
 * Contract for company certificates and related Social Security filings. It gathers certificate
 * data and contribution bases for a worker's file, and writes and reads XML exchanges. It also
 * generates benefit, maternity/paternity and retirement request documents into a path, and handles
 * ERE procedures and related spreadsheets. Lookups are offered for the CCC code, registration
 * date, part-time coefficient, fiscal address and representative.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados
{
    public interface ICertificadoEmpresaService : ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// Takes a CertificadoEmpresaDto alongside the ids and returns one. Merging files,
        /// certificate type, ERE suspension end and ERE number are all optional.
        /// </summary>
        CertificadoEmpresaDto GetDatosCertificadoEmpresa(int empresaId, int centroId, int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas = false, TipoModeloCertificadoEmpresaEnum? TipoCertificado = null, DateTime? fechaFinSuspensionERE = null, string numeroERE = null);
        /// <summary>
        /// Two overloads: this one picks the range by certificate type, and the next by optional
        /// start and end dates or a day count.
        /// </summary>
        IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, TipoModeloCertificadoEmpresaEnum? tipoCertificado);
        IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, DateTime? fechaInicio = null, DateTime? fechaFin = null, int? dias = null);

        /// <summary>
        /// Writes one XML output for a whole list of certificates into ruta.
        /// </summary>
        void GenerarCertificadoEmpresaXml(IList<CertificadoEmpresaDto> datosList, string ruta);

        /// <summary>
        /// Reading a received file yields Respuesta_Certificado_empresa.
        /// ProcesarRespuestaCertificadoEmpresaXml then works on a single contribution-account
        /// element and returns a list of strings.
        /// </summary>
        Respuesta_Certificado_empresa LeerRespuestaCertificadoEmpresaXml(string rutaFicheroRecibido);
        IList<string> ProcesarRespuestaCertificadoEmpresaXml(RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion respuestaCertificadoEmpresa);
        /// <summary>
        /// Each Generar method from here on takes the certificate data and a path and returns a
        /// string; this one also needs a year.
        /// </summary>
        string GenerarSolicitudPrestacionDesempleoRegulacionEmpleo(CertificadoEmpresaDto datos, string ruta, int year);
        string GenerarSolicitudPrestacionIncapacidadTemporal(CertificadoEmpresaDto datos, string ruta);
        string GenerarSolicitudRiesgoEmbarazo(CertificadoEmpresaDto datos, string ruta);
        string GenerarSolicitudMaternidadPaternidad(CertificadoEmpresaDto datos, string ruta);
        string GenerarAcuerdoEmpresaTrabajadorMaternidadPaternidad(CertificadoEmpresaDto datos, string ruta);
        string GenerarJubilacion(CertificadoEmpresaDto datos, string ruta);
        string GenerarJubilacionAnticipada(CertificadoEmpresaDto datos, string ruta);
        string GenerarJubilacionParcial(CertificadoEmpresaDto datos, string ruta);

        /// <summary>
        /// Writes activity periods for the selected workers in a period under path and returns
        /// result lines. GetPeriodosActividadFijosDiscontinuos_ERE takes the same inputs, minus the
        /// path, and returns XML objects keyed by string.
        /// </summary>
        IList<LineaResultadoCalculoDto> GenerarPeriodosActividadFijosDiscontinuos_ERE(string path, EmpresaListDto Empresa, IList<TrabajadorListadoCalendarioDto> trabajadores, DateTime periodo, TipoActividadEnum tipoActividad, string NumeroERE);
        
        /// <summary>
        /// Takes workers, centres and companies, the ERE cause, scope and measure, two optional
        /// dates and the string p1, and writes under ruta.
        /// </summary>
        void ImprimirExcelCovid(List<TrabajadorListadoDto> list1, List<CentroListadoDto> list2, CausasERETemporalEnum causasERETemporalEnum, string p1, AmbitoGeograficoEREEnum ambitoGeograficoEREEnum, TipoMedidaEREEnum tipoMedidaEREEnum, DateTime? dateTime, DateTime? nullable, IList<EmpresaLaboralListadoDto> empresas, string ruta, DateTime periodo, TipoModeloCertificadoEmpresaEnum? tipoCertificado);
        void ImprimirExcelBajaOrFinCOVID(TipoModeloCertificadoEmpresaEnum certificado, List<TrabajadorListadoDto> trabajadores, List<CentroListadoDto> centros, List<EmpresaLaboralListadoDto> empresas, DateTime periodo, string ruta, string identificacion, string telefono, string correo);
        /// <summary>
        /// Validation returns a string for an XML file. GenerarProcedimientoEREXml writes the
        /// procedure DTO to a path, and GetERE_TYPE builds the global ERE_TYPE from the same DTO.
        /// </summary>
        string ValidarProcedimientoEREXml(string ficheroXML);
        void GenerarProcedimientoEREXml(ProcedimientoEREDto procedimientoERE, string ruta);
        /// <summary>
        /// Reads a received file into a HORAS object.
        /// </summary>
        HORAS LeerEsquemaHorasComplementarias(string rutaFicheroRecibido);
        void GenerarExcelTrabajadoresERTEMedidasExtraordinarias(List<TrabajadorListadoDto> trabajadores, List<EmpresaLaboralListadoDto> empresas, DateTime PeriodoInicial, DateTime? PeriodoInicioSuspension, AmbitoGeograficoEREEnum SelectedAmbitoGeografico, AutoridadLaboral SelectedAutoridadLaboral, string NumeroERE, TipoERTE SelectedTipoERTE, string ruta, ProvinciaDto provincia);

        VariacionDiaYHoraDto FindVariacionExpedienteRegulacion(int fichaId, DateTime periodo);

        /// <summary>
        /// Returns a pair: the CCC string and an optional registration date.
        /// </summary>
        Tuple<string, DateTime?> GetCCCFechaAlta(int idTrabajador, int idFicha);

        string GetCodigoSeguridadSocial(int idCentro);

        /// <summary>
        /// Returns a flag and a coefficient for one worker on one day.
        /// </summary>
        Tuple<bool, decimal> GetCoeficienteTiempoParcial(int idTrabajador, DateTime day);

        DomicilioDto GetDomicilioFiscalDto(int idEmpresa);

        global::ERE_TYPE GetERE_TYPE(ProcedimientoEREDto procedimientoERE);

        Dictionary<string, Ralrolio.Evolution.Laboral.Domain.XML.Certificados.COMUNICACION_UNICATYPE> GetPeriodosActividadFijosDiscontinuos_ERE(EmpresaListDto empresa, IList<TrabajadorListadoCalendarioDto> trabajadoresSelected, DateTime periodo, TipoActividadEnum tipoActividad, string numeroERE);

        /// <summary>
        /// periodoInicial is nullable.
        /// </summary>
        RepresentanteDto GetRepresentanteDto(int idCentro, DateTime? periodoInicial);
    }
}
