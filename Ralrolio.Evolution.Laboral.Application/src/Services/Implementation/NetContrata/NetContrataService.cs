/*
 * Turns worker, incapacity, contract and authorization data into one XML request for a selected
 * NetContrata operation, sends it through a configured gateway and returns the parsed reply.
 * Execute drives the path: it picks the operation from the AFI or FDI data or from the caller's
 * option, and has GetXml build and serialize the matching payload. It then wraps the payload
 * Base64-encoded in an envelope, posts it, and deserializes the reply into the class that
 * GetOpcionRespuesta picks for that operation. Each payload builder fills a single operation,
 * mostly from the first worker entry, with enum translators and GetCCCPrincipal supplying the
 * coded fields. The service has no fields, so calls share no state.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.NetContrata;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.NetContrata;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._110_consulta_id_contrato;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._111_pedir_huella;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._112_anulacion;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._202_203_consulta_descarga_certificado_cese;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using _1_2_alta_baja_trabajador = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._1_2_alta_baja_trabajador;
using _9_certificado_situacion_cotizacion_empresa = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._9_certificado_situacion_cotizacion_empresa;
using _10_anotacion_convenio_colectivo_empresa = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._10_anotacion_convenio_colectivo_empresa;
using _11_informe_afiliados_alta_ccc = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._11_informe_afiliados_alta_ccc;
using _12_informe_datos_cotizacion_idc = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._12_informe_datos_cotizacion_idc;
using _13_consulta_de_trabajadores_en_una_empresa = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._13_consulta_de_trabajadores_en_una_empresa;
using _14_informe_datos_cotizacion_periodo_ccc = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._14_informe_datos_cotizacion_periodo_ccc;
using _24_consulta_de_ccs_asignados_a_una_autorizacion = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._24_consulta_de_ccs_asignados_a_una_autorizacion;
using _25_duplicado_rlc = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._25_duplicado_rlc;
using _28_cambio_de_ocupacion_at = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._28_cambio_de_ocupacion_at;
using _29_anotacion_convenio_colectivo_trabajador = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._29_anotacion_convenio_colectivo_trabajador;
using _3_variacion_grupo_cotizacion = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._3_variacion_grupo_cotizacion;
using _32_informe_datos_cotizacion_relacion_laboral = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._32_informe_datos_cotizacion_relacion_laboral;
using _34_eliminacion_altas_consolidadas = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._34_eliminacion_altas_consolidadas;
using _35_eliminacion_bajas_consolidadas = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._35_eliminacion_bajas_consolidadas;
using _36_situaciones_adicionales_afiliacion = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._36_situaciones_adicionales_afiliacion;
using _37_modificacion_eliminacion_movimientos_previos = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._37_modificacion_eliminacion_movimientos_previos;
using _38_trabajadores_subcontratados_cedidos = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._38_trabajadores_subcontratados_cedidos;
using _4_variacion_datos_contrato_generico = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._4_variacion_datos_contrato_generico;
using _40_consulta_de_usuarios_secundarios = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._40_consulta_de_usuarios_secundarios;
using _41_alta_baja_modificacion_usuarios_secundarios = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._41_alta_baja_modificacion_usuarios_secundarios;
using _47_solicitud_asignacion_ccc_empresario_individual = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._47_solicitud_asignacion_ccc_empresario_individual;
using _48_solicitud_asignacion_ccc_empresario_colectivo = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._48_solicitud_asignacion_ccc_empresario_colectivo;
using _49_modificacion_domicilio_cuentas_de_cotizacion = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._49_modificacion_domicilio_cuentas_de_cotizacion;
using _5_consulta_general_de_trabajadores = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._5_consulta_general_de_trabajadores;
using _50_reinicio_de_cuentas_de_cotizacion = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._50_reinicio_de_cuentas_de_cotizacion;
using _52_consulta_de_naf_a_un_autorizado = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._52_consulta_de_naf_a_un_autorizado;
using _53_consulta_ccc_naf_receptor_notificaciones_electronicas = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._53_consulta_ccc_naf_receptor_notificaciones_electronicas;
using _6_consulta_de_situacion_de_la_empresa_SSocial = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._6_consulta_de_situacion_de_la_empresa_SSocial;
using _60_certificado_ejercicios_economicos = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._60_certificado_ejercicios_economicos;
using _61_duplicado_documentos_empresarios = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._61_duplicado_documentos_empresarios;
using _62_informe_plantilla_media_trabajadores_alta = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._62_informe_plantilla_media_trabajadores_alta;
using _63_informe_de_situacion_un_ccc = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._63_informe_de_situacion_un_ccc;
using _7_consulta_naf_por_ipf_SSocial = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._7_consulta_naf_por_ipf_SSocial;
using _70_remision_certificados_maternidad_paternidad = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._70_remision_certificados_maternidad_paternidad;
using _71_consulta_maternidad_paternidad = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._71_consulta_maternidad_paternidad;
using _72_modificacion_anulacion_maternidad_paternidad = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._72_modificacion_anulacion_maternidad_paternidad;
using _75_incapacidad_temporal = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._75_incapacidad_temporal;
using _76_consulta_partes_it = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._76_consulta_partes_it;
using _77_anulacion_partes_it = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._77_anulacion_partes_it;
using _78_autorizacion_certificado_art_42 = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._78_autorizacion_certificado_art_42;
using _79_emision_informes_it = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._79_emision_informes_it;
using _8_duplicados_ta = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._8_duplicados_ta;
using _81_informe_vida_laboral_ccc = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._81_informe_vida_laboral_ccc;
using _82_informe_vida_laboral_afiliado = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._82_informe_vida_laboral_afiliado;
using _83_informe_mov_previos_afiliado = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._83_informe_mov_previos_afiliado;
using _84_informe_trabajadores_movimientos_previos_ccc = Ralrolio.Evolution.Laboral.Domain.XML.NetContrata._84_informe_trabajadores_movimientos_previos_ccc;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.NetContrata
{
    /// <summary>
    /// Has no fields and an empty constructor, so each call works only from its arguments and from
    /// the configuration value read in Post. Execute, GetRespuestaNetContrata and the contract
    /// overload of GetOpcion are public; every other member is private.
    /// </summary>
    public class NetContrataService : INetContrataService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public NetContrataService()
        {
        }

        /// <summary>
        /// Runs one full request. Each step has a precondition: serialCertificado must be
        /// non-empty, the operation must resolve, and GetXml must return text. Each failure throws
        /// a plain Exception with a Spanish message. A reply whose msg or reason is filled is also
        /// thrown, so a value that is returned always came back with both empty. The optional
        /// arguments matter only to the operations that read them: trabajador feeds
        /// ConsultarNAFporInfoTrabajador and ConsultaIdContrato, ficha the contract lookups, and
        /// certificadoEmpresa the two cese certificate options.
        /// </summary>
        public RespuestaNetContrata Execute(string cifAsesoria, string serialCertificado, AFIDto afi = null, FDIDto fdi = null, OpcionesNetContrataEnum? opcion = null, string fileXmlPath = null, TrabajadorDto trabajador = null, FichaDto ficha = null, CentroDto centro = null, ConsultaAutorizadoNetContrataDto consultaAutorizado = null, CertificadoEmpresaDto certificadoEmpresa = null)
        {
            // Stays null only until Post fills it; every path that would otherwise return null
            // throws first.
            RespuestaNetContrata result = null;
            // The serial is checked before any XML is built, so a missing serial fails at once
            // through the final else below.
            if (!string.IsNullOrEmpty(serialCertificado))
            {
                // Precedence: a non-null afi decides the operation through its first worker's
                // movement, else a non-null fdi through its action, else the opcion argument.
                // Whichever way the fileXmlPath/trabajador test goes, that last branch yields
                // opcion. An afi or fdi whose value has no mapping gives null here even when
                // opcion was also passed.
                OpcionesNetContrataEnum? optionNetContrata = afi != null ? GetOpcion(afi) : fdi != null ? GetOpcion(fdi) : (!string.IsNullOrEmpty(fileXmlPath) && trabajador == null) ? opcion : opcion;
                // Null means that neither the data nor the caller supplied an operation that maps.
                if (optionNetContrata != null)
                {
                    // Every optional input is forwarded; GetXml reads only the ones its operation
                    // needs.
                    string xml = GetXml(optionNetContrata.Value, afi, fdi, fileXmlPath, trabajador, ficha, centro, consultaAutorizado, certificadoEmpresa);
                    // Empty text covers operations that GetXml has no case for, and the file-based
                    // contract options when fileXmlPath does not name an existing file; both end
                    // in "Opción no disponible".
                    if (!string.IsNullOrEmpty(xml))
                    {
                        // The payload is Base64 over the ISO-8859-1 bytes of the XML, so accented
                        // Spanish letters such as 'ñ' take one byte each. Characters outside that
                        // code page are replaced by the encoder's fallback '?' before encoding.
                        string xmlBase64 = Evolution.Application.Helpers.NetContrataManager.GetBase64FromString(xml, Encoding.GetEncoding("ISO-8859-1"));
                        // The envelope carries the fixed NIF from VariablesAccesibles, the
                        // caller's cifAsesoria and serial, the operation code and the encoded
                        // payload.
                        Ralrolio.Evolution.Laboral.Domain.XML.NetContrata.NetContrata netContrata = new Ralrolio.Evolution.Laboral.Domain.XML.NetContrata.NetContrata(VariablesAccesibles.NifRalrolio, cifAsesoria, serialCertificado, (OpcionesNetContrataEnum)optionNetContrata, xmlBase64);
                        // Derived from the same operation, so the reply is parsed into the class
                        // that this kind of operation answers with.
                        RespuestaNetContrataEnum opcionRepsuestaNetContrata = GetOpcionRespuesta(optionNetContrata.Value);
                        // Post returns null only when the response kind matches none of its cases.
                        // A reply that cannot be parsed throws inside GetRespuestaNetContrata
                        // instead of returning null.
                        result = Post(netContrata, opcionRepsuestaNetContrata);
                        if (result != null)
                        {
                            // Either field being filled counts as failure, and the exception text
                            // is reason. When only msg is filled, reason is null, so the exception
                            // gets the default Exception message.
                            if (!string.IsNullOrEmpty(result.msg) || !string.IsNullOrEmpty(result.reason)) throw new Exception(result.reason);
                        }
                        else
                        {
                            // Reached when Post produced no object at all.
                            throw new Exception("Sin respuesta del servidor");
                        }
                    }
                    else throw new Exception("Opción no disponible");
                }
                else
                {
                    throw new Exception("Opción no disponible");
                }
            }
            else throw new Exception("El certificado no tiene un serial válido");

            // Reached only with a non-null reply whose msg and reason are both empty.
            return result;
        }

        /// <summary>
        /// Maps an operation to the shape of its expected reply. Contract communications, the
        /// contract id lookup, the fingerprint request and contract cancellation get
        /// RESPUESTA_CONTRATA. The NetContrata document call and the two cese certificate calls get
        /// RESPUESTA_CERTIFICA2. Every other operation falls to DATOS, so a new operation with a
        /// different reply shape must be added here or it will be parsed as DATOS.
        /// </summary>
        private RespuestaNetContrataEnum GetOpcionRespuesta(OpcionesNetContrataEnum opcion)
        {
            switch (opcion)
            {
                case OpcionesNetContrataEnum.ContratoAlta:
                case OpcionesNetContrataEnum.ContratoCopiaBasica:
                case OpcionesNetContrataEnum.ContratoProrroga:
                case OpcionesNetContrataEnum.ContratoTransformacion:
                case OpcionesNetContrataEnum.ContratoBaja:
                case OpcionesNetContrataEnum.ConsultaIdContrato:
                case OpcionesNetContrataEnum.EnviarDatosParaCalcularHuella:
                case OpcionesNetContrataEnum.AnulacionOperacionesContrato:

                    return RespuestaNetContrataEnum.RESPUESTA_CONTRATA;
                case OpcionesNetContrataEnum.LlamarDocumentoNetcontrata:
                case OpcionesNetContrataEnum.ConsultarCertificadosCeseDeTrabajadoresEnUnaEmpresa:
                case OpcionesNetContrataEnum.DescargarCertificadoCeseDeTrabajadorPorEmpresa:

                    return RespuestaNetContrataEnum.RESPUESTA_CERTIFICA2;

                default:
                    return RespuestaNetContrataEnum.DATOS;
            }
        }

        /// <summary>
        /// Sends the envelope and parses the returned text according to the expected reply kind.
        /// Exceptions thrown by the transport call are not caught here and reach Execute's caller
        /// unchanged.
        /// </summary>
        private RespuestaNetContrata Post(Ralrolio.Evolution.Laboral.Domain.XML.NetContrata.NetContrata netContrata, RespuestaNetContrataEnum opcionRespuesta)
        {
            // The gateway address is the setting NetContrataUrl; without it, this machine.
            string targetUrl = ConfigManager.GetValue("NetContrataUrl") ?? "http://localhost:8736/";
            // The returned text is handed unchanged to the deserializer in the switch below.
            string responseFromServer = Evolution.Application.Helpers.NetContrataManager.Execute(targetUrl, netContrata, false);

            RespuestaNetContrata respuestaNetContrata = null;

            // Each case deserializes into a different root type. If the real reply does not match
            // the chosen type, XmlSerializer throws, and GetRespuestaNetContrata turns that into
            // an exception carrying the reply text. A kind outside these three cases leaves the
            // result null.
            switch (opcionRespuesta)
            {
                case RespuestaNetContrataEnum.RESPUESTA_CONTRATA:
                    respuestaNetContrata = GetRespuestaNetContrata<RESPUESTA_CONTRATA>(responseFromServer);
                    break;
                case RespuestaNetContrataEnum.DATOS:
                    respuestaNetContrata = GetRespuestaNetContrata<DATOS>(responseFromServer);
                    break;
                case RespuestaNetContrataEnum.RESPUESTA_CERTIFICA2:
                    respuestaNetContrata = GetRespuestaNetContrata<RESPUESTA_CERTIFICA2>(responseFromServer);
                    break;
            }

            return respuestaNetContrata;
        }

        /// <summary>
        /// Generic over the concrete reply class; the constraint lets the deserialized T be
        /// returned as the common RespuestaNetContrata. For example,
        /// GetRespuestaNetContrata&lt;DATOS&gt;(text) accepts only a document whose root element is
        /// the one the DATOS type maps to.
        /// </summary>
        public RespuestaNetContrata GetRespuestaNetContrata<T>(string responseFromServer) where T : RespuestaNetContrata
        {
            RespuestaNetContrata respuestaNetContrata = null;

            XmlSerializer serializer = null;

            try
            {

                // A new serializer is built on every call for typeof(T).
                serializer = new XmlSerializer(typeof(T));

                // The using blocks dispose the StringReader and the XmlReader even when
                // deserialization throws.
                using (StringReader reader = new StringReader(responseFromServer))
                {
                    using (var xmlReader = XmlReader.Create(reader))
                    {
                        // Deserialize throws InvalidOperationException when the text is not
                        // well-formed or its root does not match T. A null responseFromServer
                        // makes the StringReader constructor throw ArgumentNullException, which
                        // the catch below also handles.
                        respuestaNetContrata = (T)serializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as a plain Exception. Its message is the server text,
                // a newline, then the parser's message, both passed through Safe(), so callers can
                // see what the server actually sent.
                throw new Exception(responseFromServer.Safe() + Environment.NewLine + ex.Message.Safe());
            }

            return respuestaNetContrata;
        }

        /// <summary>
        /// Builds the XML text for one operation. Most cases call a Create* builder and serialize
        /// the result with FileHelper.GetXml; the contract file cases load a prepared file instead.
        /// Operations with no case leave string.Empty, which Execute reports as unavailable. The
        /// builders dereference their input without checks, so passing the wrong DTO for an
        /// operation, such as a null afi for an AFI-based option, ends in a NullReferenceException
        /// rather than an empty result.
        /// </summary>
        private string GetXml(OpcionesNetContrataEnum opcion, AFIDto afi = null, FDIDto fdi = null, string fileXmlPath = null, TrabajadorDto trabajador = null, FichaDto ficha = null, CentroDto centro = null, ConsultaAutorizadoNetContrataDto consultaAutorizado = null, CertificadoEmpresaDto certificadoEmpresa = null)
        {
            string xmlString = string.Empty;

            switch (opcion)
            {
                // Alta and baja share one payload type and one builder; only the isBaja flag
                // differs.
                case OpcionesNetContrataEnum.AltaAfiliacionTrabajador:
                    {
                        _1_2_alta_baja_trabajador.DATOS alta = CreateAltaBajaTrabajador(afi);
                        xmlString = FileHelper.GetXml(alta);
                    }
                    break;
                // isBaja: true makes the affiliation block add the leaving date, the leaving
                // cause, the holiday end date and the SAA indicator.
                case OpcionesNetContrataEnum.BajaTrabajador:
                    {
                        _1_2_alta_baja_trabajador.DATOS baja = CreateAltaBajaTrabajador(afi, isBaja: true);
                        xmlString = FileHelper.GetXml(baja);
                    }
                    break;
                case OpcionesNetContrataEnum.VariacionGrupoTarifa:
                    {
                        _3_variacion_grupo_cotizacion.DATOS datos = CreateVariacionGrupoCotizacion(afi);
                        xmlString = FileHelper.GetXml(datos);
                    }
                    break;
                case OpcionesNetContrataEnum.VariacionDatosAsociadosMovimiento:
                    {
                        _4_variacion_datos_contrato_generico.DATOS datos = CreateVariacionDatosContrato(afi);
                        xmlString = FileHelper.GetXml(datos);
                    }
                    break;
                case OpcionesNetContrataEnum.ConsultaGeneralTrabajadores:
                    {
                        _5_consulta_general_de_trabajadores.DATOS datos = CreateConsultaGeneralTrabajadores(afi);
                        xmlString = FileHelper.GetXml(datos);
                    }
                    break;
                // Built as the company situation query, from the AFI company identifier alone.
                case OpcionesNetContrataEnum.ConsultaDatosCentro:
                    {
                        _6_consulta_de_situacion_de_la_empresa_SSocial.DATOS datos = CreateConsultaSituacionEmpresaSS(afi);
                        xmlString = FileHelper.GetXml(datos);
                    }
                    break;
                // Reads trabajador, not afi, so this option is reached through the opcion argument
                // with afi and fdi both null, because those two take precedence in Execute.
                case OpcionesNetContrataEnum.ConsultarNAFporInfoTrabajador:
                    {
                        _7_consulta_naf_por_ipf_SSocial.DATOS datos = CreateConsultaNafPorIPfSSocial(trabajador);
                        xmlString = FileHelper.GetXml(datos);
                    }
                    break;
                case OpcionesNetContrataEnum.PeticionDocumentacionDuplicadaTA:
                    {
                        _8_duplicados_ta.DATOS dato = CreateDuplicadosTA(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;
                // The CCC comes from consultaAutorizado; when that is null, an empty CCC is sent
                // instead of throwing.
                case OpcionesNetContrataEnum.ConsultarCertificacionDeEstarAlCorrienteEnElPagoDeLasCotizaciones:
                    {
                        _9_certificado_situacion_cotizacion_empresa.DATOS dato = CreateCertificadoSituacionCotizacionEmpresa(consultaAutorizado != null ? consultaAutorizado.CCCEmpresa : "");
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;
                case OpcionesNetContrataEnum.AnotacionConvenioColectivoEmpresaControlEntradaSalida:
                    {
                        _10_anotacion_convenio_colectivo_empresa.DATOS dato = CreateAnotacionConvenioColectivoEmpresa("", "", 0);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;
                case OpcionesNetContrataEnum.ConsultaInformeAfiliadosAltaCCC:
                    {
                        _11_informe_afiliados_alta_ccc.DATOS dato = CreateInformeAfiliadosAltaCCC(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;
                case OpcionesNetContrataEnum.ConsultarDatosCotizacionIDC:
                    {
                        _12_informe_datos_cotizacion_idc.DATOS dato = CreateInformeDatosCotizacionIDC(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;
                case OpcionesNetContrataEnum.ConsultaTrabajadoresEnEmpresa:
                    {
                        _13_consulta_de_trabajadores_en_una_empresa.DATOS dato = CreateConsultaTrabajadoresEmpresa(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;
                case OpcionesNetContrataEnum.ConsultaInformeDatosCotizacionPeriodoDatosLiquidacionControlEntradaSalida:
                    {
                        _14_informe_datos_cotizacion_periodo_ccc.DATOS dato = CreateInformeDatosCotizacionPeriodoLiquidacionCCC(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                // The authorization-based options read consultaAutorizado. Like the NAF lookup by
                // identity data, they are selected through opcion with afi and fdi left null.
                case OpcionesNetContrataEnum.ConsultaCCCAsignadosAutorizacion:
                    {
                        _24_consulta_de_ccs_asignados_a_una_autorizacion.DATOS dato = CreateConsultaCCCsAsignadosAutorizacion(consultaAutorizado);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultarDocumentacionDuplicadaRLC:
                    {
                        _25_duplicado_rlc.DATOS dato = CreateDuplicadoRLC();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.VariacionDatosTrabajador:
                    {
                        _28_cambio_de_ocupacion_at.DATOS dato = CreateCambioOcupacionAT(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                // GetOpcion also routes the convenio update and removal movements here; the
                // builder turns the movement into A, M or E.
                case OpcionesNetContrataEnum.VariacionCodigoConvenio:
                    {
                        _29_anotacion_convenio_colectivo_trabajador.DATOS dato = CreateAnotacionConvenioColectivoTrabajador(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultaInformeDatosCotizacionRelacionLaboral:
                    {
                        _32_informe_datos_cotizacion_relacion_laboral.DATOS dato = CreateInformeDatosCotizacionRelacionLaboral(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.EliminacionAltasConsolidadas:
                    {
                        _34_eliminacion_altas_consolidadas.DATOS dato = CreateEliminacionAltasConsolidadas(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.EliminacionBajasConsolidadas:
                    {
                        _35_eliminacion_bajas_consolidadas.DATOS dato = CreateEliminacionBajasConsolidadas(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.CertificacionSituacionesAdicionalesEnElMomentoDeLaAfiliacion:
                    {
                        _36_situaciones_adicionales_afiliacion.DATOS dato = CreateSituacionesAdicionalesAfiliacion(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ModificacionEliminacionMovimientosPrevios:
                    {
                        _37_modificacion_eliminacion_movimientos_previos.DATOS dato = CreateModificacionEliminacionMovimientosPrevios(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.TrabajadoresSubcontratadosOCedidos:
                    {
                        _38_trabajadores_subcontratados_cedidos.DATOS dato = CreateTrabajadoresSubcontratadoCedidos(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultaUsuariosSecundariosSSocial:
                    {
                        _40_consulta_de_usuarios_secundarios.DATOS dato = CreateConsultaUsuariosSecundarios(consultaAutorizado);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ModificacionAltaBajaUsuariosSecundariosSSocial:
                    {
                        _41_alta_baja_modificacion_usuarios_secundarios.DATOS dato = CreateAltaBajaModificacionUsuariosSecundarios();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.SolicitudParaAsignacionCCCEmpresariosIndividualesDeAlta:
                    {
                        _47_solicitud_asignacion_ccc_empresario_individual.DATOS dato = CreateSolicitudAsignacionCCCEmpresarioIndividual();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.SolicitudParaAsignacionCCCEmpresariosAutonomosColectivosDeAlta:
                    {
                        _48_solicitud_asignacion_ccc_empresario_colectivo.DATOS dato = CreateSolicitudAsignacionCCCEmpresarioColectivo();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.CambioDomicilioCuentasDeCotizacion:
                    {
                        _49_modificacion_domicilio_cuentas_de_cotizacion.DATOS dato = CreateModificacionDomicilioCuentasCotizacion();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ReinicioCuentasDeCotizacion:
                    {
                        _50_reinicio_de_cuentas_de_cotizacion.DATOS dato = CreateReinicioCuentasCotizacion();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultarDatosDeNAFCuentasDeCotizacionAUnAutorizado:
                    {
                        _52_consulta_de_naf_a_un_autorizado.DATOS dato = CreateConsultaNAFAutorizado(consultaAutorizado);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultaTrabajadoresANotificarElectronicamente:
                    {
                        _53_consulta_ccc_naf_receptor_notificaciones_electronicas.DATOS dato = CreateConsultaCCCNAFReceptorNotificacionesElectronicas(consultaAutorizado);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.CertificadoEjerciciosEconomicos:
                    {
                        _60_certificado_ejercicios_economicos.DATOS dato = CreateCertificadoEjerciciosEconomicos("", "2020");
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ApartadosPDFDocumentosEmpresarios:
                    {
                        _61_duplicado_documentos_empresarios.DATOS dato = CreateDuplicadoDocumentosEmpresarios();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultaInformePlantillaMediaTrabajadoresAlta:
                    {
                        _62_informe_plantilla_media_trabajadores_alta.DATOS dato = CreateInformePlantillaMediaTrabajadoresAlta(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.CertificadoInformeDeSituacionDeUnCCC:
                    {
                        _63_informe_de_situacion_un_ccc.DATOS dato = CreateInformeSituacionCCC(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.RemisionCertificadosMaternidadPaternidad:
                    {
                        _70_remision_certificados_maternidad_paternidad.DATOS dato = CreateRemisionCertificadosMaternidadPaternidad();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultaMaternidadPaternidad:
                    {
                        _71_consulta_maternidad_paternidad.DATOS dato = CreateConsultaCertificadoMaternidadPaternidad(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ModificacionAnulacionMaternidadPaternidad:
                    {
                        _72_modificacion_anulacion_maternidad_paternidad.DATOS dato = CreateModificacionAnulacionMaternidad();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                // The only option that GetOpcion(FDIDto) returns; an FDI whose action is Abierto,
                // Cerrado or Confirmado always lands here.
                case OpcionesNetContrataEnum.IncapacidadTemporalGrabacionPartesAltaConfirmacionBaja:
                    {
                        _75_incapacidad_temporal.DATOS dato = CreateIncapacidadTemporalGrabacionPartesAltaConfirmacionBaja(fdi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultaIncapacidadTemporalPartes:
                    {
                        _76_consulta_partes_it.DATOS dato = CreateConsultaParteIT(fdi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.AnulacionPartesIT:
                    {
                        _77_anulacion_partes_it.DATOS dato = CreateAnulacionPartesIT();
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.AutorizacionCertificadosArt42EstablecimientosYTrabajadores:
                    {
                        _78_autorizacion_certificado_art_42.DATOS dato = CreateAutorizacíonCertificadoArt42EstTrab(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.EmisionInformesDeILT:
                    {
                        _79_emision_informes_it.DATOS dato = CreateEmisionInformesIT(fdi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultarVidaLaboralDeUnCCC:
                    {
                        _81_informe_vida_laboral_ccc.DATOS dato = CreateInformeVidaLaboralCCC(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultarVidaLaboralDeUnAfiliado:
                    {
                        _82_informe_vida_laboral_afiliado.DATOS dato = CreateInformeVidaLaboralAfiliado(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultarMovimientosPreviosDeUnAfiliado:
                    {
                        _83_informe_mov_previos_afiliado.DATOS dato = CreateInformeMovPreviosAfiliado(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                case OpcionesNetContrataEnum.ConsultarMovimientosPreviosDeUnCCC:
                    {
                        _84_informe_trabajadores_movimientos_previos_ccc.DATOS dato = CreateInformeTrabajadoresMovimientosPreviosCCC(afi);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                // Contract communications are not built in code. The XML is read from the file at
                // fileXmlPath and loaded into an XmlDocument, so malformed content throws
                // XmlException, and InnerXml returns the parsed markup. File.Exists gives false
                // for a missing or null path, which leaves the result empty.
                case OpcionesNetContrataEnum.ContratoAlta:
                case OpcionesNetContrataEnum.ContratoCopiaBasica:
                case OpcionesNetContrataEnum.ContratoProrroga:
                case OpcionesNetContrataEnum.ContratoTransformacion:
                case OpcionesNetContrataEnum.ContratoBaja:
                case OpcionesNetContrataEnum.LlamarDocumentoNetcontrata:
                    if (File.Exists(fileXmlPath))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(fileXmlPath);
                        xmlString = xmlDoc.InnerXml;
                    }
                    break;

                // The contract id lookup needs trabajador for the document type and number, and
                // ficha for the contract start date.
                case OpcionesNetContrataEnum.ConsultaIdContrato:
                    {
                        IDENCONTRATO dato = CreateConsultaIDContrato(trabajador, ficha);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                // The fingerprint request reads only ficha.
                case OpcionesNetContrataEnum.EnviarDatosParaCalcularHuella:
                    {
                        HUELLAS dato = CreatePedirHuella(ficha);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;
                // The cancellation request also reads only ficha, through its contract
                // registration number.
                case OpcionesNetContrataEnum.AnulacionOperacionesContrato:
                    {
                        ANULACION_MOVIMIENTOS_CONTRATA dato = CreateAnulacionOperacionesContrata(ficha);
                        xmlString = FileHelper.GetXml(dato);
                    }
                    break;

                // Both cese certificate options send the same request, built from the worker's
                // NIF. The operation code on the envelope is what tells consultation and download
                // apart.
                case OpcionesNetContrataEnum.ConsultarCertificadosCeseDeTrabajadoresEnUnaEmpresa:
                    {
                        Certificado_empresa_consulta dto = CreateConsultaCertificadoCese(certificadoEmpresa);
                        xmlString = FileHelper.GetXml(dto);
                    }
                    break;

                case OpcionesNetContrataEnum.DescargarCertificadoCeseDeTrabajadorPorEmpresa:
                    {
                        Certificado_empresa_consulta dto = CreateDescargaCertificadoCese(certificadoEmpresa);
                        xmlString = FileHelper.GetXml(dto);
                    }
                    break;
            }

            return xmlString;
        }

        /// <summary>
        /// Maps a contract DTO to the option for its communication type: alta and bonifiable alta
        /// both become ContratoAlta, and prórroga, transformación and baja map to their own
        /// options. Any other type returns null. The options it returns are ones that GetXml serves
        /// from fileXmlPath.
        /// </summary>
        public OpcionesNetContrataEnum? GetOpcion(ContratoTrabajoDto contrato)
        {
            switch (contrato.TipoComunicacion)
            {
                case TipoComunicacionContratoEnum.Alta:
                case TipoComunicacionContratoEnum.AltaBonificable:

                    return OpcionesNetContrataEnum.ContratoAlta;

                case TipoComunicacionContratoEnum.Prorroga:

                    return OpcionesNetContrataEnum.ContratoProrroga;

                case TipoComunicacionContratoEnum.Transformacion:

                    return OpcionesNetContrataEnum.ContratoTransformacion;

                case TipoComunicacionContratoEnum.Baja:

                    return OpcionesNetContrataEnum.ContratoBaja;
            }

            return null;
        }

        /// <summary>
        /// Each recognised IT action maps to the same recording option; the kind of parte is
        /// encoded later by GetParte. Any other action gives null, which Execute reports as
        /// unavailable.
        /// </summary>
        private OpcionesNetContrataEnum? GetOpcion(FDIDto fDIDto)
        {
            switch (fDIDto.Accion)
            {
                case AccionINSSEnum.Abierto:
                case AccionINSSEnum.Cerrado:
                case AccionINSSEnum.Confirmado:

                    return OpcionesNetContrataEnum.IncapacidadTemporalGrabacionPartesAltaConfirmacionBaja;
            }
            return null;
        }

        /// <summary>
        /// Derives the operation from the first worker entry's Accion text alone; further entries
        /// are ignored. Several movements share an option: the three situación adicional movements
        /// share one, the three subcontracted or ceded worker movements share one, and
        /// AltaTrabajadorRegimen goes to VariacionGrupoTarifa like the group change itself. An
        /// Accion with no case returns null.
        /// </summary>
        private OpcionesNetContrataEnum? GetOpcion(AFIDto aFIDto)
        {
            // Needs at least one worker entry. An empty list gives null here, and the next line
            // then throws NullReferenceException.
            var monitorWorkBatch = aFIDto.DatosTrabajadores.FirstOrDefault();

            switch (monitorWorkBatch.FechasAltaBaja.Accion.GetEnumByEnumToString<TipoMovimientoAfiliacionEnum>())
            {
                case TipoMovimientoAfiliacionEnum.Alta:
                    return OpcionesNetContrataEnum.AltaAfiliacionTrabajador;
                case TipoMovimientoAfiliacionEnum.Baja:
                    return OpcionesNetContrataEnum.BajaTrabajador;
                case TipoMovimientoAfiliacionEnum.VariacionGrupoTarifa:
                    return OpcionesNetContrataEnum.VariacionGrupoTarifa;
                case TipoMovimientoAfiliacionEnum.ModificacionMovimientosPrevios:
                    return OpcionesNetContrataEnum.ModificacionEliminacionMovimientosPrevios;
                case TipoMovimientoAfiliacionEnum.VariacionDatosContratoGenerico:
                    return OpcionesNetContrataEnum.VariacionDatosAsociadosMovimiento;
                case TipoMovimientoAfiliacionEnum.VariacionDatosTrabajador:
                    return OpcionesNetContrataEnum.VariacionDatosTrabajador;
                case TipoMovimientoAfiliacionEnum.ConsultaAltasConsolidadas:
                    return OpcionesNetContrataEnum.EliminacionAltasConsolidadas;
                case TipoMovimientoAfiliacionEnum.ConsultaBajasConsolidadas:
                    return OpcionesNetContrataEnum.EliminacionBajasConsolidadas;
                case TipoMovimientoAfiliacionEnum.CertificacionEnDevengoTrabajador:
                    return OpcionesNetContrataEnum.ConsultarMovimientosPreviosDeUnAfiliado;
                case TipoMovimientoAfiliacionEnum.ConsultaGeneralTrabajadores:
                    return OpcionesNetContrataEnum.ConsultaGeneralTrabajadores;
                case TipoMovimientoAfiliacionEnum.DuplicadoTA:
                    return OpcionesNetContrataEnum.PeticionDocumentacionDuplicadaTA;
                case TipoMovimientoAfiliacionEnum.AltaSituacionAdicional:
                case TipoMovimientoAfiliacionEnum.ModificacionSituacionAdicional:
                case TipoMovimientoAfiliacionEnum.EliminacionSituacionAdicional:
                    return OpcionesNetContrataEnum.CertificacionSituacionesAdicionalesEnElMomentoDeLaAfiliacion;
                case TipoMovimientoAfiliacionEnum.AltaTrabajadorSubcontratadoCedido:
                case TipoMovimientoAfiliacionEnum.BajaTrabajadorSubcontratadoCedido:
                case TipoMovimientoAfiliacionEnum.ConsultaTrabajadorSubcontratadoCedido:
                    return OpcionesNetContrataEnum.TrabajadoresSubcontratadosOCedidos;
                case TipoMovimientoAfiliacionEnum.VariacionDatosCodigoConvenio:
                case TipoMovimientoAfiliacionEnum.ActualizacionConvenioCodigoSim:
                case TipoMovimientoAfiliacionEnum.EliminacionConvenioColectivo:
                    return OpcionesNetContrataEnum.VariacionCodigoConvenio;
                case TipoMovimientoAfiliacionEnum.AltaTrabajadorRegimen:
                    return OpcionesNetContrataEnum.VariacionGrupoTarifa;
                case TipoMovimientoAfiliacionEnum.Certificacion_IDC:
                    return OpcionesNetContrataEnum.ConsultarDatosCotizacionIDC;
                case TipoMovimientoAfiliacionEnum.CertificacionDatosCotizacionControlEntradaSalida:
                    return OpcionesNetContrataEnum.ConsultaInformeDatosCotizacionPeriodoDatosLiquidacionControlEntradaSalida;
                case TipoMovimientoAfiliacionEnum.ConsultaRelacionLaboral:
                    return OpcionesNetContrataEnum.ConsultaInformeDatosCotizacionRelacionLaboral;
                case TipoMovimientoAfiliacionEnum.CertificacionEnDevengoEmpresa:
                    return OpcionesNetContrataEnum.ConsultarMovimientosPreviosDeUnCCC;
                case TipoMovimientoAfiliacionEnum.ConsultaSituacionEmpresa:
                    return OpcionesNetContrataEnum.ConsultaDatosCentro;
                case TipoMovimientoAfiliacionEnum.TrabajadoresEnAlta:
                    return OpcionesNetContrataEnum.ConsultaInformeAfiliadosAltaCCC;
                case TipoMovimientoAfiliacionEnum.TrabajadoresPendExcluidosEnvioDatos:
                    return OpcionesNetContrataEnum.ConsultaTrabajadoresEnEmpresa;
                case TipoMovimientoAfiliacionEnum.CertificadoVidaLaboralEmpresa:
                    return OpcionesNetContrataEnum.ConsultarVidaLaboralDeUnCCC;
                case TipoMovimientoAfiliacionEnum.CertificadoPlantillaMedia:
                    return OpcionesNetContrataEnum.ConsultaInformePlantillaMediaTrabajadoresAlta;
                case TipoMovimientoAfiliacionEnum.CertificadoArt42Establecimientos:
                case TipoMovimientoAfiliacionEnum.CertificadoArt42Trabajadores:
                    return OpcionesNetContrataEnum.AutorizacionCertificadosArt42EstablecimientosYTrabajadores;
                case TipoMovimientoAfiliacionEnum.CertificacionParaPeriodosDeLiquidacion:
                    return OpcionesNetContrataEnum.ConsultaInformeDatosCotizacionPeriodoDatosLiquidacionControlEntradaSalida;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Builds the alta or baja payload from the first worker entry. Identity, document and
        /// contact fields go on the operation, and the affiliation block comes from
        /// CreateDatosAltaAfiliacion. The operation carries the principal account from
        /// GetCCCPrincipal, while the block carries the account pair from GetCCC. The result always
        /// holds exactly one operation.
        /// </summary>
        private _1_2_alta_baja_trabajador.DATOS CreateAltaBajaTrabajador(AFIDto afi, bool isBaja = false)
        {
            _1_2_alta_baja_trabajador.DATOS datos = new _1_2_alta_baja_trabajador.DATOS();

            IList<_1_2_alta_baja_trabajador.DATOSOPERACION> operacions = new List<_1_2_alta_baja_trabajador.DATOSOPERACION>();
            _1_2_alta_baja_trabajador.DATOSOPERACION operacion = new _1_2_alta_baja_trabajador.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.EMPRESA_CIF = afi.IdentificadorEmpresa.NumeroIdentificacionEmpresario;
            operacion.USOLIBRE_EMPRESA = null;
            // Names are trimmed, so Nombre and PrimerApellido must be non-null because Trim is
            // called on them directly.
            operacion.NOMBRE = afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.Nombre.Trim();
            operacion.PRIMER_APELLIDO = afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.PrimerApellido.Trim();
            // Trim runs before the emptiness test, so SegundoApellido must be non-null. A blank
            // value becomes null: "  " gives null, while " abc " gives "abc".
            operacion.SEGUNDO_APELLIDO = !string.IsNullOrEmpty(afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.SegundoApellido.Trim()) ? afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.SegundoApellido.Trim() : null;
            // ToShortDateString follows the current thread culture, so under a day/month/year
            // culture the day comes first. A missing birth date is sent as an empty string, not
            // null.
            operacion.FECHA_NACIMIENTO = afi.DatosTrabajadores.FirstOrDefault().FechasAltaBaja.FechaNacimiento.HasValue ? afi.DatosTrabajadores.FirstOrDefault().FechasAltaBaja.FechaNacimiento.Value.ToShortDateString() : string.Empty;
            operacion.NUMERO_DOCUMENTO = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Alfaclave;
            // The worker's identifier-type text becomes a DOC_TYPE code through GetTipoDocumento,
            // and types it does not list become D.
            operacion.TIPO_DOCUMENTO = GetTipoDocumento(afi.DatosTrabajadores.FirstOrDefault().Trabajador.TipoIdentificador);
            operacion.SEXO = afi.DatosTrabajadores.FirstOrDefault().FechasAltaBaja.Sexo.ToString();
            operacion.TELEFONO = afi.DatosTrabajadores.FirstOrDefault().Domicilio.MensajesSMS;
            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.NACIONALIDAD = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Nacionalidad;
            operacion.PAIS = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Pais;
            operacion.ESTUDIOS = null;
            operacion.DOMICILIO = null;
            operacion.REPRESENTANTE = null;
            // isBaja is passed through. On baja, the leaving date is the same FechaReal that is
            // also used as the alta date.
            operacion.DATOS_ALTA_AFILIACION = CreateDatosAltaAfiliacion(afi, isBaja);



            // OPERACION is an array, so the single operation is collected in a list and converted
            // to an array.
            operacions.Add(operacion);

            datos.OPERACION = operacions.ToArray();

            return datos;
        }

        /// <summary>
        /// Group-change payload: the company, plus the first worker's document and NAF, plus a full
        /// affiliation block without the baja fields. Here the NAF goes into
        /// NUMERO_SEGURIDAD_SOCIAL rather than NUMERO_AFILIACION.
        /// </summary>
        private _3_variacion_grupo_cotizacion.DATOS CreateVariacionGrupoCotizacion(AFIDto afi)
        {
            _3_variacion_grupo_cotizacion.DATOS datos = new _3_variacion_grupo_cotizacion.DATOS();

            IList<_3_variacion_grupo_cotizacion.DATOSOPERACION> operacions = new List<_3_variacion_grupo_cotizacion.DATOSOPERACION>();
            _3_variacion_grupo_cotizacion.DATOSOPERACION operacion = new _3_variacion_grupo_cotizacion.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.EMPRESA_CIF = afi.IdentificadorEmpresa.NumeroIdentificacionEmpresario;
            operacion.USOLIBRE_EMPRESA = null;
            operacion.NUMERO_DOCUMENTO = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Alfaclave;
            operacion.TIPO_DOCUMENTO = GetTipoDocumento(afi.DatosTrabajadores.FirstOrDefault().Trabajador.TipoIdentificador);
            operacion.NUMERO_SEGURIDAD_SOCIAL = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.DATOS_ALTA_AFILIACION = CreateDatosAltaAfiliacion(afi);

            operacions.Add(operacion);

            datos.OPERACION = operacions.ToArray();

            return datos;
        }

        /// <summary>
        /// Contract-data variation: the same identity fields as the alta payload, without birth
        /// date, sex and contact data. The affiliation block is built in its non-baja form.
        /// </summary>
        private _4_variacion_datos_contrato_generico.DATOS CreateVariacionDatosContrato(AFIDto afi)
        {
            _4_variacion_datos_contrato_generico.DATOS datos = new _4_variacion_datos_contrato_generico.DATOS();

            IList<_4_variacion_datos_contrato_generico.DATOSOPERACION> operacions = new List<_4_variacion_datos_contrato_generico.DATOSOPERACION>();
            _4_variacion_datos_contrato_generico.DATOSOPERACION operacion = new _4_variacion_datos_contrato_generico.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.EMPRESA_CIF = afi.IdentificadorEmpresa.NumeroIdentificacionEmpresario;
            operacion.USOLIBRE_EMPRESA = null;
            operacion.NOMBRE = afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.Nombre.Trim();
            operacion.PRIMER_APELLIDO = afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.PrimerApellido.Trim();
            operacion.SEGUNDO_APELLIDO = !string.IsNullOrEmpty(afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.SegundoApellido.Trim()) ? afi.DatosTrabajadores.FirstOrDefault().ApellidosNombre.SegundoApellido.Trim() : null;
            operacion.NUMERO_DOCUMENTO = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Alfaclave;
            operacion.TIPO_DOCUMENTO = GetTipoDocumento(afi.DatosTrabajadores.FirstOrDefault().Trabajador.TipoIdentificador);
            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.DATOS_ALTA_AFILIACION = CreateDatosAltaAfiliacion(afi);

            operacions.Add(operacion);

            datos.OPERACION = operacions.ToArray();

            return datos;
        }

        /// <summary>
        /// Needs only the first worker's NAF. In this schema OPERACION is a single object, not an
        /// array.
        /// </summary>
        private _5_consulta_general_de_trabajadores.DATOS CreateConsultaGeneralTrabajadores(AFIDto afi)
        {
            _5_consulta_general_de_trabajadores.DATOS datos = new _5_consulta_general_de_trabajadores.DATOS();

            _5_consulta_general_de_trabajadores.DATOSOPERACION operacion = new _5_consulta_general_de_trabajadores.DATOSOPERACION();

            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Company situation query: only the principal CCC and the employer identifier are sent.
        /// </summary>
        private _6_consulta_de_situacion_de_la_empresa_SSocial.DATOS CreateConsultaSituacionEmpresaSS(AFIDto afi)
        {
            _6_consulta_de_situacion_de_la_empresa_SSocial.DATOS datos = new _6_consulta_de_situacion_de_la_empresa_SSocial.DATOS();

            _6_consulta_de_situacion_de_la_empresa_SSocial.DATOSOPERACION operacion = new _6_consulta_de_situacion_de_la_empresa_SSocial.DATOSOPERACION();


            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.EMPRESA_CIF = afi.IdentificadorEmpresa.NumeroIdentificacionEmpresario;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// NAF lookup from a TrabajadorDto rather than an AFI. Unlike the AFI builders, the
        /// surnames are not trimmed, and only the second surname is turned into null when empty.
        /// The document type comes from TipoDocumento.Codigo, so TipoDocumento must be set.
        /// </summary>
        private _7_consulta_naf_por_ipf_SSocial.DATOS CreateConsultaNafPorIPfSSocial(TrabajadorDto trabajador)
        {
            _7_consulta_naf_por_ipf_SSocial.DATOS datos = new _7_consulta_naf_por_ipf_SSocial.DATOS();

            IList<_7_consulta_naf_por_ipf_SSocial.DATOSOPERACION> operacions = new List<_7_consulta_naf_por_ipf_SSocial.DATOSOPERACION>();
            _7_consulta_naf_por_ipf_SSocial.DATOSOPERACION operacion = new _7_consulta_naf_por_ipf_SSocial.DATOSOPERACION();

            operacion.PRIMER_APELLIDO = trabajador.Apellido;
            operacion.SEGUNDO_APELLIDO = !string.IsNullOrEmpty(trabajador.SegundoApellido) ? trabajador.SegundoApellido : null;
            operacion.NUMERO_DOCUMENTO = trabajador.NifCif;
            operacion.TIPO_DOCUMENTO = GetTipoDocumento(trabajador.TipoDocumento.Codigo);
            operacion.USOLIBRE_EMPRESA = null;

            operacions.Add(operacion);

            datos.OPERACION = operacions.ToArray();

            return datos;
        }

        /// <summary>
        /// Duplicate TA request for the first worker. FechaReal must have a value, because .Value
        /// on an empty nullable throws InvalidOperationException.
        /// </summary>
        private _8_duplicados_ta.DATOS CreateDuplicadosTA(AFIDto afi)
        {
            _8_duplicados_ta.DATOS datos = new _8_duplicados_ta.DATOS();

            _8_duplicados_ta.DATOSOPERACION operacion = new _8_duplicados_ta.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.USOLIBRE_EMPRESA = null;
            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.FECHA = afi.DatosTrabajadores.FirstOrDefault().FechasAltaBaja.FechaReal.Value.ToShortDateString();

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Single-field request: the CCC string is sent as given, including an empty one.
        /// </summary>
        private _9_certificado_situacion_cotizacion_empresa.DATOS CreateCertificadoSituacionCotizacionEmpresa(string CCC)
        {
            _9_certificado_situacion_cotizacion_empresa.DATOS datos = new _9_certificado_situacion_cotizacion_empresa.DATOS();

            _9_certificado_situacion_cotizacion_empresa.DATOSOPERACION operacion = new _9_certificado_situacion_cotizacion_empresa.DATOSOPERACION();

            operacion.NUMERO_SEGURIDAD_SOCIAL_CCC = CCC;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Company convenio annotation. Either date may be null, and a null date stays null in the
        /// payload instead of being formatted.
        /// </summary>
        private _10_anotacion_convenio_colectivo_empresa.DATOS CreateAnotacionConvenioColectivoEmpresa(string CCC, string codigoConvenio, ALTA_MODIFICACION_ELIMINACION_TYPE tipo, DateTime? fechaDesde = null, DateTime? fechaHasta = null)
        {
            _10_anotacion_convenio_colectivo_empresa.DATOS datos = new _10_anotacion_convenio_colectivo_empresa.DATOS();

            _10_anotacion_convenio_colectivo_empresa.DATOSOPERACION operacion = new _10_anotacion_convenio_colectivo_empresa.DATOSOPERACION();


            operacion.EMPRESA_CCC = CCC;
            operacion.CONVENIO = codigoConvenio;
            operacion.DESDE = fechaDesde.HasValue ? fechaDesde.Value.ToShortDateString() : null;
            operacion.HASTA = fechaHasta.HasValue ? fechaHasta.Value.ToShortDateString() : null;
            operacion.OPERACION = tipo;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Report of the affiliates in alta on the principal CCC; no worker data is read.
        /// </summary>
        private _11_informe_afiliados_alta_ccc.DATOS CreateInformeAfiliadosAltaCCC(AFIDto afi)
        {
            _11_informe_afiliados_alta_ccc.DATOS datos = new _11_informe_afiliados_alta_ccc.DATOS();

            _11_informe_afiliados_alta_ccc.DATOSOPERACION operacion = new _11_informe_afiliados_alta_ccc.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// IDC request for one worker on one date. FechasControlTrabajadores.FechaDesde must have a
        /// value.
        /// </summary>
        private _12_informe_datos_cotizacion_idc.DATOS CreateInformeDatosCotizacionIDC(AFIDto afi)
        {
            _12_informe_datos_cotizacion_idc.DATOS datos = new _12_informe_datos_cotizacion_idc.DATOS();

            _12_informe_datos_cotizacion_idc.DATOSOPERACION operacion = new _12_informe_datos_cotizacion_idc.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.USOLIBRE_EMPRESA = null;
            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.FECHA = afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaDesde.Value.ToShortDateString();

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// The request is always sent with ALTAS_REALES set to N.
        /// </summary>
        private _13_consulta_de_trabajadores_en_una_empresa.DATOS CreateConsultaTrabajadoresEmpresa(AFIDto afi)
        {
            _13_consulta_de_trabajadores_en_una_empresa.DATOS datos = new _13_consulta_de_trabajadores_en_una_empresa.DATOS();

            _13_consulta_de_trabajadores_en_una_empresa.DATOSOPERACION operacion = new _13_consulta_de_trabajadores_en_una_empresa.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.EMPRESA_CIF = afi.IdentificadorEmpresa.NumeroIdentificacionEmpresario;
            operacion.USOLIBRE_EMPRESA = null;
            operacion.ALTAS_REALES = DATOSOPERACIONALTAS_REALES.N;

            datos.OPERACION = operacion;

            return datos;
        }


        /// <summary>
        /// Liquidation-period data request. The date is the company control start date, a
        /// non-nullable DateTime formatted with the current culture.
        /// </summary>
        private _14_informe_datos_cotizacion_periodo_ccc.DATOS CreateInformeDatosCotizacionPeriodoLiquidacionCCC(AFIDto afi)
        {
            _14_informe_datos_cotizacion_periodo_ccc.DATOS datos = new _14_informe_datos_cotizacion_periodo_ccc.DATOS();

            _14_informe_datos_cotizacion_periodo_ccc.DATOSOPERACION operacion = new _14_informe_datos_cotizacion_periodo_ccc.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.EMPRESA_CIF = afi.IdentificadorEmpresa.NumeroIdentificacionEmpresario;
            operacion.USOLIBRE_EMPRESA = null;
            operacion.FECHA = afi.FechasControlEmpresa.FechaInicio.ToShortDateString();

            datos.OPERACION = operacion;

            return datos;
        }


        /// <summary>
        /// The CCC and the authorization id are copied exactly as given, and SITUACION is fixed to
        /// V.
        /// </summary>
        private _24_consulta_de_ccs_asignados_a_una_autorizacion.DATOS CreateConsultaCCCsAsignadosAutorizacion(ConsultaAutorizadoNetContrataDto consultaAutorizado)
        {
            _24_consulta_de_ccs_asignados_a_una_autorizacion.DATOS datos = new _24_consulta_de_ccs_asignados_a_una_autorizacion.DATOS();

            _24_consulta_de_ccs_asignados_a_una_autorizacion.DATOSOPERACION operacion = new _24_consulta_de_ccs_asignados_a_una_autorizacion.DATOSOPERACION();

            operacion.EMPRESA_CCC = consultaAutorizado.CCCEmpresa;
            operacion.ID_AUTORIZACION = consultaAutorizado.IdAutorizacion;
            operacion.SITUACION = DATOSOPERACIONSITUACION.V;

            datos.OPERACION = operacion;

            return datos;
        }

        private _25_duplicado_rlc.DATOS CreateDuplicadoRLC()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _28_cambio_de_ocupacion_at.DATOS CreateCambioOcupacionAT(AFIDto afi)
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        /// <summary>
        /// Worker convenio annotation. The dates come from the worker's control dates, the convenio
        /// code from OtrosDatos, the identity from Trabajador, and the movement kind from the first
        /// worker's Accion.
        /// </summary>
        private _29_anotacion_convenio_colectivo_trabajador.DATOS CreateAnotacionConvenioColectivoTrabajador(AFIDto afi)
        {
            _29_anotacion_convenio_colectivo_trabajador.DATOS datos = new _29_anotacion_convenio_colectivo_trabajador.DATOS();

            _29_anotacion_convenio_colectivo_trabajador.DATOSOPERACION operacion = new _29_anotacion_convenio_colectivo_trabajador.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);

            // FechasControlTrabajadores must be non-null; each date that is missing is sent as
            // null.
            operacion.DESDE = afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaDesde.HasValue ? afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaDesde.Value.ToShortDateString() : null;
            operacion.HASTA = afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaHasta.HasValue ? afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaHasta.Value.ToShortDateString() : null;

            // OtrosDatos must be non-null here; CreateDatosAltaAfiliacion checks it, but this
            // builder does not.
            operacion.CONVENIO = afi.DatosTrabajadores.FirstOrDefault() != null ? afi.DatosTrabajadores.FirstOrDefault().OtrosDatos.ConvenioColectivo : null;

            operacion.USOLIBRE_EMPRESA = null;

            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.TIPO_DOCUMENTO = GetTipoDocumento(afi.DatosTrabajadores.FirstOrDefault().Trabajador.TipoIdentificador);
            operacion.NUMERO_DOCUMENTO = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Alfaclave;

            // Reads the same Accion that GetOpcion used to route here, so the three convenio
            // movements map one-to-one onto A, M and E. Any other movement is sent as A.
            TipoMovimientoAfiliacionEnum tipo = afi.DatosTrabajadores.FirstOrDefault().FechasAltaBaja.Accion.GetEnumByEnumToString<TipoMovimientoAfiliacionEnum>();

            switch (tipo)
            {

                case TipoMovimientoAfiliacionEnum.VariacionDatosCodigoConvenio:
                    operacion.MOVIMIENTO = ALTA_MODIFICACION_ELIMINACION_TYPE.A;
                    break;
                case TipoMovimientoAfiliacionEnum.ActualizacionConvenioCodigoSim:
                    operacion.MOVIMIENTO = ALTA_MODIFICACION_ELIMINACION_TYPE.M;
                    break;
                case TipoMovimientoAfiliacionEnum.EliminacionConvenioColectivo:
                    operacion.MOVIMIENTO = ALTA_MODIFICACION_ELIMINACION_TYPE.E;
                    break;
                default:
                    operacion.MOVIMIENTO = ALTA_MODIFICACION_ELIMINACION_TYPE.A;
                    break;

            }

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Contribution data for one employment relation: the principal CCC, the first worker's
        /// NAF, and an optional date range taken from the worker's control dates.
        /// </summary>
        private _32_informe_datos_cotizacion_relacion_laboral.DATOS CreateInformeDatosCotizacionRelacionLaboral(AFIDto afi)
        {
            _32_informe_datos_cotizacion_relacion_laboral.DATOS datos = new _32_informe_datos_cotizacion_relacion_laboral.DATOS();

            _32_informe_datos_cotizacion_relacion_laboral.DATOSOPERACION operacion = new _32_informe_datos_cotizacion_relacion_laboral.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.DESDE = afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaDesde.HasValue ? afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaDesde.Value.ToShortDateString() : null;
            operacion.HASTA = afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaHasta.HasValue ? afi.DatosTrabajadores.FirstOrDefault().FechasControlTrabajadores.FechaHasta.Value.ToShortDateString() : null;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        private _34_eliminacion_altas_consolidadas.DATOS CreateEliminacionAltasConsolidadas(AFIDto afi)
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _35_eliminacion_bajas_consolidadas.DATOS CreateEliminacionBajasConsolidadas(AFIDto afi)
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _36_situaciones_adicionales_afiliacion.DATOS CreateSituacionesAdicionalesAfiliacion(AFIDto afi)
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _37_modificacion_eliminacion_movimientos_previos.DATOS CreateModificacionEliminacionMovimientosPrevios(AFIDto afi)
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _38_trabajadores_subcontratados_cedidos.DATOS CreateTrabajadoresSubcontratadoCedidos(AFIDto afi)
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        /// <summary>
        /// ID_AUTORIZACION is sent without leading zeros: "000123" becomes "123", and an id made
        /// only of zeros becomes an empty string. A null id throws NullReferenceException.
        /// </summary>
        private _40_consulta_de_usuarios_secundarios.DATOS CreateConsultaUsuariosSecundarios(ConsultaAutorizadoNetContrataDto consultaAutorizado)
        {
            _40_consulta_de_usuarios_secundarios.DATOS datos = new _40_consulta_de_usuarios_secundarios.DATOS();

            _40_consulta_de_usuarios_secundarios.DATOSOPERACION operacion = new _40_consulta_de_usuarios_secundarios.DATOSOPERACION();

            operacion.ID_AUTORIZACION = consultaAutorizado.IdAutorizacion.TrimStart(new Char[] { '0' });
            operacion.SITUACION = DATOSOPERACIONSITUACION.V;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        private _41_alta_baja_modificacion_usuarios_secundarios.DATOS CreateAltaBajaModificacionUsuariosSecundarios()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _47_solicitud_asignacion_ccc_empresario_individual.DATOS CreateSolicitudAsignacionCCCEmpresarioIndividual()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _48_solicitud_asignacion_ccc_empresario_colectivo.DATOS CreateSolicitudAsignacionCCCEmpresarioColectivo()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _49_modificacion_domicilio_cuentas_de_cotizacion.DATOS CreateModificacionDomicilioCuentasCotizacion()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _50_reinicio_de_cuentas_de_cotizacion.DATOS CreateReinicioCuentasCotizacion()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        /// <summary>
        /// NAF list for an authorization. Here the id keeps its leading zeros, unlike in the
        /// secondary-users query.
        /// </summary>
        private _52_consulta_de_naf_a_un_autorizado.DATOS CreateConsultaNAFAutorizado(ConsultaAutorizadoNetContrataDto consultaAutorizado)
        {
            _52_consulta_de_naf_a_un_autorizado.DATOS datos = new _52_consulta_de_naf_a_un_autorizado.DATOS();

            _52_consulta_de_naf_a_un_autorizado.DATOSOPERACION operacion = new _52_consulta_de_naf_a_un_autorizado.DATOSOPERACION();

            operacion.USOLIBRE_EMPRESA = null;
            operacion.ID_AUTORIZACION = consultaAutorizado.IdAutorizacion;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Notification receivers query. IDENTIFICADOR_PERSONA_FISICA carries the description text
        /// of the document-type enum, or null when no type is set.
        /// </summary>
        private _53_consulta_ccc_naf_receptor_notificaciones_electronicas.DATOS CreateConsultaCCCNAFReceptorNotificacionesElectronicas(ConsultaAutorizadoNetContrataDto consultaAutorizado)
        {
            _53_consulta_ccc_naf_receptor_notificaciones_electronicas.DATOS datos = new _53_consulta_ccc_naf_receptor_notificaciones_electronicas.DATOS();

            _53_consulta_ccc_naf_receptor_notificaciones_electronicas.DATOSOPERACION operacion = new _53_consulta_ccc_naf_receptor_notificaciones_electronicas.DATOSOPERACION();

            operacion.EMPRESA_CCC = consultaAutorizado.CCCEmpresa;
            operacion.NUMERO_SEGURIDAD_SOCIAL = consultaAutorizado.NAF;
            operacion.USOLIBRE_EMPRESA = null;
            operacion.IDENTIFICADOR_PERSONA_FISICA = consultaAutorizado.TipoDocumento.HasValue ? consultaAutorizado.TipoDocumento.Value.GetDescription() : null;
            operacion.ID_AUTORIZACION = consultaAutorizado.IdAutorizacion;

            datos.OPERACION = operacion;

            return datos;
        }

        #region 60_certificado_ejercicios_economicos.DATOS

        /// <summary>
        /// Fiscal-year certificate for one affiliation number, with the year passed as text.
        /// </summary>
        private _60_certificado_ejercicios_economicos.DATOS CreateCertificadoEjerciciosEconomicos(string NAF, string anyo)
        {
            _60_certificado_ejercicios_economicos.DATOS datos = new _60_certificado_ejercicios_economicos.DATOS();

            _60_certificado_ejercicios_economicos.DATOSOPERACION operacion = new _60_certificado_ejercicios_economicos.DATOSOPERACION();

            operacion.NUMERO_AFILIACION = NAF;
            operacion.ANIO = anyo;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        #endregion

        private _61_duplicado_documentos_empresarios.DATOS CreateDuplicadoDocumentosEmpresarios()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        /// <summary>
        /// Average-staff report: the principal CCC and the company control start date. Because this
        /// schema's OPERACION is an array, the operation is wrapped as a one-element array.
        /// </summary>
        private _62_informe_plantilla_media_trabajadores_alta.DATOS CreateInformePlantillaMediaTrabajadoresAlta(AFIDto afi)
        {
            _62_informe_plantilla_media_trabajadores_alta.DATOS datos = new _62_informe_plantilla_media_trabajadores_alta.DATOS();

            _62_informe_plantilla_media_trabajadores_alta.DATOSOPERACION operacion = new _62_informe_plantilla_media_trabajadores_alta.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.FECHA = afi.FechasControlEmpresa.FechaInicio.ToShortDateString();
            operacion.USOLIBRE_EMPRESA = null;

            IList<_62_informe_plantilla_media_trabajadores_alta.DATOSOPERACION> operacions = new List<_62_informe_plantilla_media_trabajadores_alta.DATOSOPERACION>();
            operacions.Add(operacion);

            datos.OPERACION = operacions.ToArray();

            return datos;
        }

        /// <summary>
        /// Situation report of the principal CCC; no worker data is read.
        /// </summary>
        private _63_informe_de_situacion_un_ccc.DATOS CreateInformeSituacionCCC(AFIDto afi)
        {
            _63_informe_de_situacion_un_ccc.DATOS datos = new _63_informe_de_situacion_un_ccc.DATOS();

            _63_informe_de_situacion_un_ccc.DATOSOPERACION operacion = new _63_informe_de_situacion_un_ccc.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }


        private _70_remision_certificados_maternidad_paternidad.DATOS CreateRemisionCertificadosMaternidadPaternidad()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        /// <summary>
        /// Maternity and paternity query for the first worker; INICIO is left null.
        /// </summary>
        private _71_consulta_maternidad_paternidad.DATOS CreateConsultaCertificadoMaternidadPaternidad(AFIDto afi)
        {
            _71_consulta_maternidad_paternidad.DATOS datos = new _71_consulta_maternidad_paternidad.DATOS();

            _71_consulta_maternidad_paternidad.DATOSOPERACION operacion = new _71_consulta_maternidad_paternidad.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.INICIO = null;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        private _72_modificacion_anulacion_maternidad_paternidad.DATOS CreateModificacionAnulacionMaternidad()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        /// <summary>
        /// Records an IT parte. The account, NAF, contingency and parte kind are mapped codes; the
        /// medical and economic fields come from DatosIncapacidadTemporal and DatosEconomicos,
        /// which must both be non-null. The parte kind follows fdi.Accion through GetParte: Cerrado
        /// gives CERRADO, and Confirmado gives CONFIRMACION.
        /// </summary>
        private _75_incapacidad_temporal.DATOS CreateIncapacidadTemporalGrabacionPartesAltaConfirmacionBaja(FDIDto fdi)
        {
            _75_incapacidad_temporal.DATOS datos = new _75_incapacidad_temporal.DATOS();

            _75_incapacidad_temporal.DATOSOPERACION operacion = new _75_incapacidad_temporal.DATOSOPERACION();

            operacion.CCC = GetCCCPrincipal(fdi.IdentificadorEmpresa);
            operacion.NAF = fdi.DatosTrabajador.Trabajador.Naf;
            operacion.CONTINGENCIA = GetContingencia(fdi.DatosTrabajador.DatosIncapacidadTemporal.Contingencia);
            operacion.PARTE = GetParte(fdi.Accion);
            operacion.FECHA_BAJA = fdi.DatosTrabajador.DatosIncapacidadTemporal.FechaBaja.HasValue ? fdi.DatosTrabajador.DatosIncapacidadTemporal.FechaBaja.Value.ToShortDateString() : null;
            operacion.NUM_COLEGIADO = fdi.DatosTrabajador.DatosIncapacidadTemporal.NumeroColegiado;
            operacion.CIAS = fdi.DatosTrabajador.DatosIncapacidadTemporal.CodigoIdentificacionAreaSanitaria;
            // Three states: true gives S, false gives N, and an unknown relapse flag gives the
            // enum's NULL member.
            operacion.RECAIDA = (fdi.DatosTrabajador.DatosIncapacidadTemporal.Recaida.HasValue) ? (fdi.DatosTrabajador.DatosIncapacidadTemporal.Recaida.Value ? DATOSOPERACIONRECAIDA.S : DATOSOPERACIONRECAIDA.N) : DATOSOPERACIONRECAIDA.NULL;
            // The expected number of days is sent as plain text, so 15 becomes "15"; it is null
            // when unknown.
            operacion.DIAS_POSIBLE_BAJA = fdi.DatosTrabajador.DatosIncapacidadTemporal.DiasProbablesBaja.HasValue ? fdi.DatosTrabajador.DatosIncapacidadTemporal.DiasProbablesBaja.ToString() : null;
            operacion.SUM_DIAS_COTIZ = fdi.DatosTrabajador.DatosEconomicos.SumaDiasCotizados.Safe().ToString();
            operacion.BASE_COTIZ = fdi.DatosTrabajador.DatosEconomicos.BaseCotizacion.Safe().ToString();
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// IT parte query by account, NAF and leave date; FECHA is null when no FechaBaja is
        /// recorded.
        /// </summary>
        private _76_consulta_partes_it.DATOS CreateConsultaParteIT(FDIDto fdi)
        {
            _76_consulta_partes_it.DATOS datos = new _76_consulta_partes_it.DATOS();

            _76_consulta_partes_it.DATOSOPERACION operacion = new _76_consulta_partes_it.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(fdi.IdentificadorEmpresa);
            operacion.NUMERO_AFILIACION = fdi.DatosTrabajador.Trabajador.Naf;
            operacion.FECHA = fdi.DatosTrabajador.DatosIncapacidadTemporal.FechaBaja.HasValue ? fdi.DatosTrabajador.DatosIncapacidadTemporal.FechaBaja.Value.ToShortDateString() : null;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        private _77_anulacion_partes_it.DATOS CreateAnulacionPartesIT()
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        private _78_autorizacion_certificado_art_42.DATOS CreateAutorizacíonCertificadoArt42EstTrab(AFIDto afi)
        {
            throw new NotImplementedException("En desarrollo por NetContrata");
        }

        /// <summary>
        /// IT report request. TIPO is the text from GetTipoIT, so an action outside the three it
        /// handles leaves TIPO null.
        /// </summary>
        private _79_emision_informes_it.DATOS CreateEmisionInformesIT(FDIDto fdi)
        {
            _79_emision_informes_it.DATOS datos = new _79_emision_informes_it.DATOS();

            _79_emision_informes_it.DATOSOPERACION operacion = new _79_emision_informes_it.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(fdi.IdentificadorEmpresa);
            operacion.NUMERO_AFILIACION = fdi.DatosTrabajador.Trabajador.Naf;
            operacion.TIPO = GetTipoIT(fdi.Accion);
            operacion.FECHA = fdi.DatosTrabajador.DatosIncapacidadTemporal.FechaBaja.HasValue ? fdi.DatosTrabajador.DatosIncapacidadTemporal.FechaBaja.Value.ToShortDateString() : null;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Working-life report for the principal CCC over the company control period; both ends are
        /// formatted with the current culture.
        /// </summary>
        private _81_informe_vida_laboral_ccc.DATOS CreateInformeVidaLaboralCCC(AFIDto afi)
        {
            _81_informe_vida_laboral_ccc.DATOS datos = new _81_informe_vida_laboral_ccc.DATOS();

            _81_informe_vida_laboral_ccc.DATOSOPERACION operacion = new _81_informe_vida_laboral_ccc.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.DESDE = afi.FechasControlEmpresa.FechaInicio.ToShortDateString();
            operacion.HASTA = afi.FechasControlEmpresa.FechaFin.ToShortDateString();
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Working-life report keyed only by the first worker's NAF.
        /// </summary>
        private _82_informe_vida_laboral_afiliado.DATOS CreateInformeVidaLaboralAfiliado(AFIDto afi)
        {
            _82_informe_vida_laboral_afiliado.DATOS datos = new _82_informe_vida_laboral_afiliado.DATOS();

            _82_informe_vida_laboral_afiliado.DATOSOPERACION operacion = new _82_informe_vida_laboral_afiliado.DATOSOPERACION();

            operacion.NUMERO_AFILIACION = afi.DatosTrabajadores.FirstOrDefault().Trabajador.Naf;
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// On this operation only the principal CCC and the free-use field are set; no worker field
        /// is read.
        /// </summary>
        private _83_informe_mov_previos_afiliado.DATOS CreateInformeMovPreviosAfiliado(AFIDto afi)
        {
            _83_informe_mov_previos_afiliado.DATOS datos = new _83_informe_mov_previos_afiliado.DATOS();

            _83_informe_mov_previos_afiliado.DATOSOPERACION operacion = new _83_informe_mov_previos_afiliado.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Previous-movements report keyed only by the principal CCC.
        /// </summary>
        private _84_informe_trabajadores_movimientos_previos_ccc.DATOS CreateInformeTrabajadoresMovimientosPreviosCCC(AFIDto afi)
        {
            _84_informe_trabajadores_movimientos_previos_ccc.DATOS datos = new _84_informe_trabajadores_movimientos_previos_ccc.DATOS();

            _84_informe_trabajadores_movimientos_previos_ccc.DATOSOPERACION operacion = new _84_informe_trabajadores_movimientos_previos_ccc.DATOSOPERACION();

            operacion.EMPRESA_CCC = GetCCCPrincipal(afi.IdentificadorEmpresa);
            operacion.USOLIBRE_EMPRESA = null;

            datos.OPERACION = operacion;

            return datos;
        }

        /// <summary>
        /// Contract id lookup: the document type and number come from trabajador, and the start
        /// date comes from ficha. FechaAlta must have a value, and it is formatted by ValorSiltra
        /// rather than ToShortDateString.
        /// </summary>
        private IDENCONTRATO CreateConsultaIDContrato(TrabajadorDto trabajador, FichaDto ficha)
        {
            IDENCONTRATO datos = new IDENCONTRATO();

            IList<IDCONTRATO_TIPO> operacions = new List<IDCONTRATO_TIPO>();
            IDCONTRATO_TIPO operacion = new IDCONTRATO_TIPO();

            operacion.TIPODOC = GetTipoDocumento(trabajador.TipoDocumento.Codigo);
            operacion.NIF_NIE = trabajador.NifCif;
            operacion.FECHA_ALTA = ficha.DatosContrato.FechaAlta.Value.ValorSiltra();

            operacions.Add(operacion);

            datos.IDCONTRATO_TIPO = operacions.ToArray();

            return datos;
        }

        /// <summary>
        /// Fingerprint request for one contract: the fingerprint type and the contract registration
        /// number both come from ficha.DatosContrato.
        /// </summary>
        private HUELLAS CreatePedirHuella(FichaDto ficha)
        {
            HUELLAS datos = new HUELLAS();

            IList<HUELLA_TIPO> operacions = new List<HUELLA_TIPO>();
            HUELLA_TIPO operacion = new HUELLA_TIPO();

            operacion.TIPO_HUELLA = ficha.DatosContrato.TipoHuella;
            operacion.CLAVE_CONTRATO = ficha.DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato;

            operacions.Add(operacion);

            datos.HUELLA_TIPO = operacions.ToArray();

            return datos;
        }

        /// <summary>
        /// Cancels a contract communication identified by its registration number. Items is an
        /// object array, so the identification block is added as its only element, and
        /// NUMERODOCUMENTO stays null.
        /// </summary>
        private ANULACION_MOVIMIENTOS_CONTRATA CreateAnulacionOperacionesContrata(FichaDto ficha)
        {
            ANULACION_MOVIMIENTOS_CONTRATA datos = new ANULACION_MOVIMIENTOS_CONTRATA();

            ANULACION_MOVIMIENTOS_CONTRATADATOS_IDENTIFICACION operacion = new ANULACION_MOVIMIENTOS_CONTRATADATOS_IDENTIFICACION();

            operacion.IDENTIFICADOR_COMUNICACION = ficha.DatosContrato.DatosContratoAfiliacion.NumeroRegistroContrato;
            operacion.NUMERODOCUMENTO = null;

            IList<object> objetos = new List<object>();
            objetos.Add(operacion);

            datos.Items = objetos.ToArray();

            return datos;
        }

        /// <summary>
        /// Cese certificate query keyed only by the worker's NIF; certificadoEmpresa and its
        /// Trabajador must be non-null.
        /// </summary>
        private Certificado_empresa_consulta CreateConsultaCertificadoCese(CertificadoEmpresaDto certificadoEmpresa)
        {
            Certificado_empresa_consulta dto = new Certificado_empresa_consulta();

            Certificado_empresa_consultaCERTIFICADO certificado = new Certificado_empresa_consultaCERTIFICADO();
            certificado.DNI_NIE = certificadoEmpresa.Trabajador.NIF;

            IList<Certificado_empresa_consultaCERTIFICADO> certificados = new List<Certificado_empresa_consultaCERTIFICADO>();
            certificados.Add(certificado);

            dto.CERTIFICADO = certificados.ToArray();

            return dto;
        }

        /// <summary>
        /// Builds exactly the same request as CreateConsultaCertificadoCese; consultation and
        /// download differ only in the operation code set on the envelope.
        /// </summary>
        private Certificado_empresa_consulta CreateDescargaCertificadoCese(CertificadoEmpresaDto certificadoEmpresa)
        {
            Certificado_empresa_consulta dto = new Certificado_empresa_consulta();

            Certificado_empresa_consultaCERTIFICADO certificado = new Certificado_empresa_consultaCERTIFICADO();
            certificado.DNI_NIE = certificadoEmpresa.Trabajador.NIF;

            IList<Certificado_empresa_consultaCERTIFICADO> certificados = new List<Certificado_empresa_consultaCERTIFICADO>();
            certificados.Add(certificado);

            dto.CERTIFICADO = certificados.ToArray();

            return dto;
        }

        /// <summary>
        /// Translates the attendance type. Null and values it does not list default to A, the same
        /// code as Asistencia.
        /// </summary>
        private DATOSOPERACIONTIPO_ASIST GetTipoAsistencia(TipoAsistenciaEnum? tipoAsistencia)
        {
            switch (tipoAsistencia)
            {
                case TipoAsistenciaEnum.Asistencia:
                    return DATOSOPERACIONTIPO_ASIST.A;
                case TipoAsistenciaEnum.DiasDescanso:
                    return DATOSOPERACIONTIPO_ASIST.D;
                default:
                    return DATOSOPERACIONTIPO_ASIST.A;
            }
        }

        /// <summary>
        /// Turns the accident type into its one-letter code. Null or a value it does not list
        /// becomes C, the same as Comun.
        /// </summary>
        private DATOSOPERACIONTIPO_ACCID GetTipoAccidente(TipoAccidenteEnum? tipoAccidente)
        {
            switch (tipoAccidente)
            {
                case TipoAccidenteEnum.Comun:
                    return DATOSOPERACIONTIPO_ACCID.C;
                case TipoAccidenteEnum.Laboral:
                    return DATOSOPERACIONTIPO_ACCID.L;
                case TipoAccidenteEnum.Trafico:
                    return DATOSOPERACIONTIPO_ACCID.T;
                default:
                    return DATOSOPERACIONTIPO_ACCID.C;
            }
        }

        /// <summary>
        /// One-to-one translation of the alta causes; any value it does not list, null included, is
        /// sent as INITIAL.
        /// </summary>
        private DATOSOPERACIONCAUSA_ALTA GetCausaAlta(CausaAltaINSSEnum? causaAlta)
        {
            switch (causaAlta)
            {
                case CausaAltaINSSEnum.PrimerOTItContinuada:
                    return DATOSOPERACIONCAUSA_ALTA.INITIAL;
                case CausaAltaINSSEnum.ItContinuada:
                    return DATOSOPERACIONCAUSA_ALTA.CONTINUOUS_INCAPACITY;
                case CausaAltaINSSEnum.ItNoContributivaAccidenteNoLaboral:
                    return DATOSOPERACIONCAUSA_ALTA.NON_OCCUPATIONAL_ACCIDENTS;
                case CausaAltaINSSEnum.ItNoContributivaAccidentesRelacionadosConElTrabajo:
                    return DATOSOPERACIONCAUSA_ALTA.OCCUPATIONAL_ACCIDENTS;
                case CausaAltaINSSEnum.ItNoContributivaEnfermedadComun:
                    return DATOSOPERACIONCAUSA_ALTA.COMMON_DISEASE;
                case CausaAltaINSSEnum.ItNoContributivaEnfermedadLaboral:
                    return DATOSOPERACIONCAUSA_ALTA.PROFESIONAL_DISEASE;
                case CausaAltaINSSEnum.ItPercibirViaPublica:
                    return DATOSOPERACIONCAUSA_ALTA.LANDLINE_COLLECTION;
                case CausaAltaINSSEnum.IltEnDeclaracionNEGATIVear:
                    return DATOSOPERACIONCAUSA_ALTA.INITIAL_IN_NEGATIVE_DECLARATION;
                case CausaAltaINSSEnum.IltEnDeclaracionUnicaInicialOPrimerRecibo:
                    return DATOSOPERACIONCAUSA_ALTA.INITIAL_SINGLE;
                case CausaAltaINSSEnum.IltEnDeclaracionENERO_A_JUNIO:
                    return DATOSOPERACIONCAUSA_ALTA.JANUARY_JUNE_RECEIPT;
                case CausaAltaINSSEnum.IltEnDeclaracionJULIO_A_DICIEMBRE:
                    return DATOSOPERACIONCAUSA_ALTA.JULY_DECEMBER_RECEIPT;
                case CausaAltaINSSEnum.IltEnDeclaracionComplementaria:
                    return DATOSOPERACIONCAUSA_ALTA.COMPLEMENTARY_DECLARATION;
                case CausaAltaINSSEnum.IltEnDeclaracionSustitutiva:
                    return DATOSOPERACIONCAUSA_ALTA.SUBSTITUTE_DECLARATION;
                case CausaAltaINSSEnum.IltEnDeclaracionRectificativa:
                    return DATOSOPERACIONCAUSA_ALTA.CORRECTIVE_DECLARATION;
                case CausaAltaINSSEnum.IltEnDeclaracionAnulada:
                    return DATOSOPERACIONCAUSA_ALTA.CANCELLED_DECLARATION;
                default:
                    return DATOSOPERACIONCAUSA_ALTA.INITIAL;
            }
        }

        /// <summary>
        /// Null is handled on its own: an absent modality becomes CONTRATO_EVENTUAL, while a
        /// present modality that is not listed becomes CONTRATO_INDEFINIDO.
        /// </summary>
        private DATOSOPERACIONTIPO_CTTO GetTipoContrato(ModalidadContratoFDIEnum? modalidadContrato)
        {
            switch (modalidadContrato)
            {
                case ModalidadContratoFDIEnum.Indefinido:
                    return DATOSOPERACIONTIPO_CTTO.CONTRATO_INDEFINIDO;
                case ModalidadContratoFDIEnum.Eventual:
                    return DATOSOPERACIONTIPO_CTTO.CONTRATO_EVENTUAL;
                case null:
                    return DATOSOPERACIONTIPO_CTTO.CONTRATO_EVENTUAL;
                default:
                    return DATOSOPERACIONTIPO_CTTO.CONTRATO_INDEFINIDO;
            }
        }

        /// <summary>
        /// Activo maps to ALTA and NoEnActivo to BAJA; null and any other value default to ALTA.
        /// </summary>
        private DATOSOPERACIONSITUA_TRABAJADOR GetSituacionTrabajador(SituacionTrabajadorEnum? situacionTrabajador)
        {
            switch (situacionTrabajador)
            {
                case SituacionTrabajadorEnum.Activo:
                    return DATOSOPERACIONSITUA_TRABAJADOR.ALTA;
                case SituacionTrabajadorEnum.NoEnActivo:
                    return DATOSOPERACIONSITUA_TRABAJADOR.BAJA;
                default:
                    return DATOSOPERACIONSITUA_TRABAJADOR.ALTA;
            }
        }

        /// <summary>
        /// The public system maps to P, the private one to A and the concerted one to C; null and
        /// other values default to P.
        /// </summary>
        private DATOSOPERACIONENT_EMISORA GetEntidadEmisora(EntidadEmisoraEnum? entidadEmisora)
        {
            switch (entidadEmisora)
            {
                case EntidadEmisoraEnum.SistemaPublico:
                    return DATOSOPERACIONENT_EMISORA.P;
                case EntidadEmisoraEnum.SistemaPrivado:
                    return DATOSOPERACIONENT_EMISORA.A;
                case EntidadEmisoraEnum.SistemaConcertado:
                    return DATOSOPERACIONENT_EMISORA.C;
                default:
                    return DATOSOPERACIONENT_EMISORA.P;
            }
        }

        /// <summary>
        /// Process-type letters: AccidenteNoLaboral becomes Q, not A. Null and other values default
        /// to C.
        /// </summary>
        private DATOSOPERACIONTIPO_PROCESO GetTipoProceso(TipoProcesoEnum? tipoProceso)
        {
            switch (tipoProceso)
            {
                case TipoProcesoEnum.EnfermedadComun:
                    return DATOSOPERACIONTIPO_PROCESO.C;
                case TipoProcesoEnum.AccidenteNoLaboral:
                    return DATOSOPERACIONTIPO_PROCESO.Q;
                case TipoProcesoEnum.EnfermedadProfesional:
                    return DATOSOPERACIONTIPO_PROCESO.P;
                case TipoProcesoEnum.AccidenteLaboral:
                    return DATOSOPERACIONTIPO_PROCESO.L;
                default:
                    return DATOSOPERACIONTIPO_PROCESO.C;
            }
        }

        /// <summary>
        /// Turns the contingency into its letter; here AccidenteNoLaboral becomes A. Values it does
        /// not list fall back to E, as EnfermedadComun does. Unlike the other translators, this one
        /// takes a non-nullable enum.
        /// </summary>
        private DATOSOPERACIONCONTINGENCIA GetContingencia(ContingenciaEnum contingenciaEnum)
        {
            switch (contingenciaEnum)
            {
                case (ContingenciaEnum.EnfermedadComun):
                    return DATOSOPERACIONCONTINGENCIA.E;
                case (ContingenciaEnum.AccidenteLaboral):
                    return DATOSOPERACIONCONTINGENCIA.L;
                case (ContingenciaEnum.EnfermedadProfesional):
                    return DATOSOPERACIONCONTINGENCIA.P;
                case (ContingenciaEnum.AccidenteNoLaboral):
                    return DATOSOPERACIONCONTINGENCIA.A;
                case (ContingenciaEnum.AccidenteTrafico):
                    return DATOSOPERACIONCONTINGENCIA.T;
                default:
                    return DATOSOPERACIONCONTINGENCIA.E;
            }
        }

        /// <summary>
        /// Abierto opens a parte (ALTA), Cerrado closes it and Confirmado confirms it; any other
        /// action is treated as ALTA.
        /// </summary>
        private DATOSOPERACIONPARTE GetParte(AccionINSSEnum accionINSSEnum)
        {
            switch (accionINSSEnum)
            {
                case AccionINSSEnum.Abierto:
                    return DATOSOPERACIONPARTE.ALTA;
                case AccionINSSEnum.Cerrado:
                    return DATOSOPERACIONPARTE.CERRADO;
                case AccionINSSEnum.Confirmado:
                    return DATOSOPERACIONPARTE.CONFIRMACION;
                default:
                    return DATOSOPERACIONPARTE.ALTA;
            }
        }

        /// <summary>
        /// Fills the affiliation block shared by the alta/baja, group-change and contract-variation
        /// payloads, using the first worker entry. Most flags are S/N text compared exactly with
        /// "S", so "s" or null becomes N. FechasAltaBaja and DatosAsociadosMovimiento must be
        /// non-null. OtrosDatos, DatosSubcontratacionCesion and DatosBasesAdicionales may be null,
        /// and then their fields are null.
        /// </summary>
        private DATOSOPERACIONDATOS_ALTA_AFILIACION CreateDatosAltaAfiliacion(AFIDto afi, bool isBaja = false)
        {
            DATOSOPERACIONDATOS_ALTA_AFILIACION datos = new DATOSOPERACIONDATOS_ALTA_AFILIACION();

            // Uses GetCCC, not GetCCCPrincipal, so this block carries the non-principal regime and
            // account pair, while the operation around it carries the principal one.
            datos.CCC = GetCCC(afi.IdentificadorEmpresa);

            var monitorWorkBatch = afi.DatosTrabajadores.FirstOrDefault();

            // Convert.ToInt32 turns the contract key into a number, so "401" becomes 401; text
            // that is not a number throws FormatException.
            datos.CONTRATO = Convert.ToInt32(monitorWorkBatch.FechasAltaBaja.ClaveContratoTrabajo);
            // FechaReal is required. It is the alta date and, on baja, the leaving date as well.
            datos.FECHA_ALTA = monitorWorkBatch.FechasAltaBaja.FechaReal.Value.ToShortDateString();
            // Fields used only on baja; on alta they keep their default values.
            if (isBaja)
            {
                datos.FECHA_BAJA = monitorWorkBatch.FechasAltaBaja.FechaReal.Value.ToShortDateString();
                datos.CAUSABAJA = monitorWorkBatch.FechasAltaBaja.Situacion;
                // The holiday end date is optional and stays null when absent.
                datos.FECHAVACACIONES = monitorWorkBatch.FechasControlTrabajadores.FechaFinVacaciones.HasValue ? monitorWorkBatch.FechasControlTrabajadores.FechaFinVacaciones.Value.ToShortDateString() : null;
                datos.INDICATIVO_SAA = monitorWorkBatch.FechasControlTrabajadores.IndicativoSAA;
            }

            datos.GRUPO_TARIFA = monitorWorkBatch.FechasAltaBaja.GrupoCotizacion;
            datos.EXCLUIDOS_COTIZACION = monitorWorkBatch.FechasAltaBaja.ExclusionDesempleoCeseActividad.ToString();
            datos.COEFICIENTE = monitorWorkBatch.FechasAltaBaja.CoeficienteTiempoParcial;
            // Daily-group flag: exactly "S" gives S, and anything else, including null, gives N.
            // The CheckType flags below follow the same exact-match rule.
            datos.ICOTIZMENSUAL = monitorWorkBatch.FechasAltaBaja.IndicativoGrupoCotizacionDiario == "S" ? DATOS_ALTA_TYPEICOTIZMENSUAL.S : DATOS_ALTA_TYPEICOTIZMENSUAL.N;
            datos.OCUPACION = monitorWorkBatch.DatosAsociadosMovimiento.Ocupacion;
            datos.CONDDESEMPLEADO = monitorWorkBatch.FechasAltaBaja.CondicionDesempleado;
            // Convert.ToByte accepts only 0 to 255; a larger or negative disability grade throws
            // OverflowException.
            datos.GRADO_MINUSVALIA = Convert.ToByte(monitorWorkBatch.FechasAltaBaja.GradoDiscapacidad);
            // OtrosDatos may be null, and then no convenio is sent.
            datos.CONVENIOCOLECTIVO = monitorWorkBatch != null && monitorWorkBatch.OtrosDatos != null ? monitorWorkBatch.OtrosDatos.ConvenioColectivo : null;
            datos.CAUSASUSTITUCION = monitorWorkBatch.DatosAsociadosMovimiento.CausaSustitucion;
            datos.AFILIASUSTITUCION = monitorWorkBatch.DatosAsociadosMovimiento.NUSSTrabajadorSustituido;
            datos.SEA_5JR = monitorWorkBatch.FechasAltaBaja.CincoJRSemanaSegunConvenio == "S" ? CheckType.S : CheckType.N;
            datos.RLCE = monitorWorkBatch.FechasAltaBaja.RelacionLaboralCaracterEspecial;
            datos.PECULIARIDAD = null;
            datos.MUJER_SUBREPRESENTADA = monitorWorkBatch.FechasAltaBaja.MujerSubrepresentada == "S" ? CheckType.S : CheckType.N;
            datos.INCAPACIDAD_READMITIDO = monitorWorkBatch.FechasAltaBaja.IncapacitadoReadmitido == "S" ? CheckType.S : CheckType.N;
            datos.TRAB_DE_AUTONOMO = monitorWorkBatch.FechasAltaBaja.TrabajadorDeAutonomo == "S" ? CheckType.S : CheckType.N;
            datos.RELEVO = monitorWorkBatch.DatosAsociadosMovimiento.Relevo == "S" ? CheckType.S : CheckType.N;
            datos.RENTA_ACTIVA_INSERCION = monitorWorkBatch.FechasAltaBaja.RentaActivaInsercion == "S" ? CheckType.S : CheckType.N;
            datos.PARTO_ULTIM_24_MESES = monitorWorkBatch.FechasAltaBaja.Trabajadoras24MesesSiguientesAlumbramiento == "S" ? CheckType.S : CheckType.N;
            datos.FIC_ESPECIFICO = monitorWorkBatch.DatosAsociadosMovimiento.FICEspecifico == "S" ? CheckType.S : CheckType.N;
            // Unlike the text flags, the agrarian programme flag is numeric: only 1 gives S.
            datos.FOMENTO_EMPLEO_AGRARIO = monitorWorkBatch.DatosAsociadosMovimiento.ProgramaFomentoEmpleoAgrario == 1 ? CheckType.S : CheckType.N;
            datos.COLE_TRABAJADOR = monitorWorkBatch.FechasAltaBaja.ColectivoTrabajador;
            datos.EXCLUSION_SOC_VICT_VIOLENCIA = monitorWorkBatch.FechasAltaBaja.ExclusionSocialVictimas;
            datos.FECHA_INICIO_CONTRATO = monitorWorkBatch.DatosAsociadosMovimiento.FechaInicioContrato.HasValue ? monitorWorkBatch.DatosAsociadosMovimiento.FechaInicioContrato.Value.ToShortDateString() : null;
            datos.VINCULO_FAMILIAR = monitorWorkBatch.DatosAsociadosMovimiento.VinculoFamiliar;
            datos.TIPO_INACTIVIDAD = monitorWorkBatch.FechasAltaBaja.TipoInactividad;
            // MujerReincorporada must be non-null because Trim runs first. A blank value becomes
            // null; any other value is sent untrimmed.
            datos.MUJER_REINCORPORADA = !string.IsNullOrEmpty(monitorWorkBatch.FechasAltaBaja.MujerReincorporada.Trim()) ? monitorWorkBatch.FechasAltaBaja.MujerReincorporada : null;
            datos.CAMB_PUESTO_TRABAJO = monitorWorkBatch.DatosAsociadosMovimiento.CambioPuestoTrabajo;
            // The three cession fields are all null when the worker has no
            // DatosSubcontratacionCesion.
            datos.TIPO_CESION = monitorWorkBatch.DatosSubcontratacionCesion != null ? monitorWorkBatch.DatosSubcontratacionCesion.TipoSubcontratacionCesion : null;
            datos.CCC_CESION = monitorWorkBatch.DatosSubcontratacionCesion != null ? monitorWorkBatch.DatosSubcontratacionCesion.CCCCesion : null;
            datos.NSS_CESION = monitorWorkBatch.DatosSubcontratacionCesion != null ? monitorWorkBatch.DatosSubcontratacionCesion.NumeroNSSCesion : null;
            datos.EXCEDENTE_S_IND = monitorWorkBatch.DatosAsociadosMovimiento.ExcedenteSectorIndustrial;
            datos.PERDIDA_BENEFICIOS = monitorWorkBatch.DatosAsociadosMovimiento.IndicativoPerdidaBeneficios;
            datos.IND_TRAB_EMPRESA = monitorWorkBatch.FechasAltaBaja.IndicativoNumeroTrabajadoresEmpresa;
            datos.REDUCC_JORNADA = monitorWorkBatch.DatosAsociadosMovimiento.ReduccionJornada;
            datos.CTP_INICIAL = monitorWorkBatch.DatosAsociadosMovimiento.CoeficienteTiempoParcialInicial;
            datos.BENEFICIOS = monitorWorkBatch.DatosAsociadosMovimiento.Beneficios;
            datos.C_RED_EDAD_JUB = monitorWorkBatch.DatosAsociadosMovimiento.CoeficienteReductorEdadJubilacion;
            datos.SISTEMA_ESPECIAL = monitorWorkBatch.DatosAsociadosMovimiento.SistemaEspecial;
            datos.COEF_P_SIS_ESP = monitorWorkBatch.DatosAsociadosMovimiento.CoeficienteTiempoParcialInicial;
            // Null when the worker has no additional-base data.
            datos.CAUSA_BASE_ADIC = monitorWorkBatch.DatosBasesAdicionales != null ? monitorWorkBatch.DatosBasesAdicionales.CausaBaseAdicional : null;

            return datos;
        }

        /// <summary>
        /// Returns a representative block with all three fields null; afi is not read.
        /// </summary>
        private DATOSOPERACIONREPRESENTANTE CreateRepresentante(AFIDto afi)
        {
            DATOSOPERACIONREPRESENTANTE representante = new DATOSOPERACIONREPRESENTANTE();

            representante.DNI = null;
            representante.NOMBRE = null;
            representante.PARENTESCO = null;

            return representante;
        }

        /// <summary>
        /// Address block from the first worker's Domicilio; CODIGO_MUNICIPIO is always null.
        /// </summary>
        private DATOSOPERACIONDOMICILIO CreateDomicilio(AFIDto afi)
        {
            DATOSOPERACIONDOMICILIO domicilio = new DATOSOPERACIONDOMICILIO();

            domicilio.NUMERO = afi.DatosTrabajadores.FirstOrDefault().Domicilio.Numero;
            domicilio.ESCALERA = afi.DatosTrabajadores.FirstOrDefault().Domicilio.Escalera;
            domicilio.PUERTA = afi.DatosTrabajadores.FirstOrDefault().Domicilio.Puerta;
            domicilio.TIPO_VIA = afi.DatosTrabajadores.FirstOrDefault().Domicilio.TipoVia;
            domicilio.CODIGO_MUNICIPIO = null;
            domicilio.PISO = afi.DatosTrabajadores.FirstOrDefault().Domicilio.Piso;
            domicilio.VIA = afi.DatosTrabajadores.FirstOrDefault().Domicilio.NombreVia;

            return domicilio;
        }

        /// <summary>
        /// Matches the identifier-type text against the enum descriptions. DNI gives D, NIE and
        /// residence card both give X, Otro gives O and CIF gives C; any other enum value gives D.
        /// </summary>
        private DOC_TYPE GetTipoDocumento(string tipoIdentificador)
        {
            TipoDocumentoNifEnum tipoIndentifiador = tipoIdentificador.GetEnumByDescriptionAttribute<TipoDocumentoNifEnum>();

            switch (tipoIndentifiador)
            {
                case TipoDocumentoNifEnum.DNI:
                    return DOC_TYPE.D;
                case TipoDocumentoNifEnum.NIE:
                case TipoDocumentoNifEnum.TarjetaResidente:
                    return DOC_TYPE.X;
                case TipoDocumentoNifEnum.Otro:
                    return DOC_TYPE.O;
                case TipoDocumentoNifEnum.CIF:
                    return DOC_TYPE.C;
                default:
                    return DOC_TYPE.D;
            }
        }

        /// <summary>
        /// Returns the report type as Spanish text: a closed parte is reported as "Alta", an open
        /// one as "Baja", and a confirmed one as "Confirmación". Other actions give null.
        /// </summary>
        private string GetTipoIT(AccionINSSEnum accionINSSEnum)
        {
            switch (accionINSSEnum)
            {
                case AccionINSSEnum.Cerrado:
                    return "Alta";
                case AccionINSSEnum.Abierto:
                    return "Baja";
                case AccionINSSEnum.Confirmado:
                    return "Confirmación";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Joins the regime code and the principal account with no separator, so "AB" and "123"
        /// give "AB123". C# string concatenation treats a null part as empty, so two nulls give "".
        /// </summary>
        private string GetCCCPrincipal(EMPDto eMPDto)
        {
            return eMPDto.RegimenSeguridadSocialCCCPrincipal + eMPDto.CCCPrincipal;
        }

        /// <summary>
        /// The same join for the non-principal regime and account; within this service only
        /// CreateDatosAltaAfiliacion calls it.
        /// </summary>
        private string GetCCC(EMPDto eMPDto)
        {
            return eMPDto.RegimenSeguridadSocialCCC + eMPDto.CCC;
        }
    }
}
