/*
 * Works out the contribution period for a company certificate and reads the workforce-regulation
 * (ERE) details of a ficha from its variations. It also moves certificate, response,
 * complementary-hours and ERE procedure documents between XML files and the domain XML types. The
 * private period and ERE helpers return their results through out parameters or nullable values.
 * Each ERE helper looks only at the first `VariacionDiaYHora` of type
 * `DiasExpedienteRegulacionEmpleo`. The public methods build or parse whole documents with
 * `XmlSerializer`, and every file read or written here uses the ISO-8859-1 encoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Private

        /// <summary>
        /// Sets `fechaInicio` and `fechaFin` from the DTO's calculation mode. In automatic mode the
        /// start comes from the reference date or the worker's first contract, and the end depends
        /// on the certificate model. Any other mode copies the manual period. `datos.Fecha` and
        /// `datos.Dias` (automatic) or `PeriodoInicial` and `PeridoFinal` (manual) must have
        /// values, or `.Value` throws.
        /// </summary>
        private void GetPeriodoDiasCotizados(CertificadoEmpresaDto datos, bool refundirFichas, Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum? tipoCertificado, Ficha ficha, Trabajador trabajador, out DateTime? fechaInicio, out DateTime? fechaFin)
        {
            #region Calculo Bases

            if (datos.CalculoBases == Domain.Enums.Certificados.TipoCalculoBasesCertificadoEmpresaEnum.CalculoAutomatico)
            {
                // Takes the ficha with the highest `Numero` by indexing at `Count - 1`, so the
                // worker needs at least one ficha or this throws.
                Ficha fichaOrdenada = trabajador.Fichas.OrderBy(x => x.Numero).ToList()[trabajador.Fichas.Count - 1];

                // Without merging, the start is the first day of the month holding the date `Dias`
                // days before `Fecha`. For example, with `Dias` = 180 it is the first day of the
                // month that lies 180 days back. With merging, the start is the hire date of the
                // lowest-numbered ficha.
                fechaInicio = !refundirFichas ?
                    datos.Fecha.Value.AddDays(-datos.Dias.Value).StartOfMonth() :
                    trabajador.Fichas.OrderBy(x => x.Numero).ToList()[0].DatosContrato.FechaAlta;

                // Default end: when fichas are merged and the last ficha has a leaving date, the
                // end of that day; otherwise the end of the reference date. With no certificate
                // model this value is final, and some switch cases below keep it.
                fechaFin = refundirFichas && fichaOrdenada.DatosContrato.FechaBaja.HasValue
                    ? fichaOrdenada.DatosContrato.FechaBaja.Value.EndOfDay()
                    : datos.Fecha.Value.EndOfDay();

                if (tipoCertificado.HasValue)
                {
                    switch (tipoCertificado.Value)
                    {
                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.SAE:
                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.ILT_GENERAL:
                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.ILT_ACCIDENTES_TRABAJO:
                            // Null-conditional access, so a missing worker on the DTO simply
                            // yields no suspension date.
                            DateTime? fechaSuspension = datos?.Trabajador?.FechaSuspension;

                            // Same as the default, except that a suspension date on the worker
                            // takes precedence over the reference date when the merged leaving
                            // date does not apply.
                            fechaFin = refundirFichas && fichaOrdenada.DatosContrato.FechaBaja.HasValue
                                ? fichaOrdenada.DatosContrato.FechaBaja.Value.EndOfDay()
                                : fechaSuspension.HasValue ? fechaSuspension.Value.EndOfDay() :
                                datos.Fecha.Value.EndOfDay();
                            break;

                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.NSA_ANT65:
                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.NSA_ENTRE65_67:
                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.NSA_OTROS_CASOS:
                            fechaFin = refundirFichas && fichaOrdenada.DatosContrato.FechaBaja.HasValue
                                ? fichaOrdenada.DatosContrato.FechaBaja.Value.EndOfDay()
                                : datos.Fecha.Value.EndOfDay();
                            break;

                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.ILT_ENFERMEDAD_COMUN_INFORMATIVO:
                            // Takes the last matching IT variation in the list's stored order;
                            // nothing sorts it by date first.
                            var ultimaVariacionIT = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList().Where(x => x.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || x.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral).LastOrDefault();
                            // When no such variation exists, or it has no initial leave date,
                            // `fechaFin` keeps the default set above.
                            if (ultimaVariacionIT != null && ultimaVariacionIT.FechaBajaInicial != null)
                            {
                                // The end becomes the last day of the month before the initial
                                // leave. A leave starting mid-month therefore ends the period at
                                // the close of the previous full month.
                                fechaFin = ultimaVariacionIT.FechaBajaInicial.Value.AddMonths(-1).EndOfMonth();
                            }

                            break;

                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.ILT_COVID:
                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.ILT_AT_COVID:
                        case Domain.Enums.Certificados.TipoModeloCertificadoEmpresaEnum.ILT_AT_CON_PERIODO_OBSERVACION_RESERVA_DERECHOS:
                            // Same rule as the common-illness case, but matching the COVID IT and
                            // accident variation types.
                            var ultimaVariacionITCovid = ficha.Variaciones.OfType<VariacionPeriodoIT>().ToList().Where(x => x.Tipo == TipoSituacionPeriodoEnum.ITCOVID || x.Tipo == TipoSituacionPeriodoEnum.IATCOVID).LastOrDefault();
                            if (ultimaVariacionITCovid != null && ultimaVariacionITCovid.FechaBajaInicial != null)
                            {
                                fechaFin = ultimaVariacionITCovid.FechaBajaInicial.Value.AddMonths(-1).EndOfMonth();
                            }

                            break;

                        default:
                            fechaFin = refundirFichas && fichaOrdenada.DatosContrato.FechaBaja.HasValue
                                ? fichaOrdenada.DatosContrato.FechaBaja.Value.EndOfDay()
                                : datos.Fecha.Value.EndOfDay();
                            break;
                    }
                }
            }
            else
            {
                // The manual period is widened to whole days, from the start of the first day to
                // the end of the last.
                fechaInicio = datos.PeriodoInicial.Value.StartOfDay();
                fechaFin = datos.PeridoFinal.Value.EndOfDay();
            }

            #endregion
        }

        /// <summary>
        /// Returns the start date of the first ERE variation. `periodo` is only checked for null
        /// and does not filter which variation is used.
        /// </summary>
        private DateTime? GetFechaExpedienteRegulacionEmpleo(Ficha ficha, DateTime? periodo)
        {
            DateTime? fechaEre = null;
            
            if (periodo != null)
            {
                var variacionERE = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault();
                if (variacionERE != null)
                {
                    fechaEre = variacionERE.FechaInicioExpedienteRegulacion;
                }
            }

            return fechaEre;
        }

        /// <summary>
        /// Returns the latest `Fecha` among the days of the first ERE variation, or null when
        /// `periodo` is null or there is no such variation.
        /// </summary>
        private DateTime? GetFechaFinSuspensionERTE(Ficha ficha, DateTime? periodo)
        {
            DateTime? fechaERTE = null;

            if (periodo != null)
            {
                var variacionERE = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault();
                if (variacionERE != null)
                {
                    fechaERTE = CollectionExtensions.MaxBy(variacionERE.Dias, x => x.Fecha).Fecha;
                }
            }

            return fechaERTE;
        }
        /// <summary>
        /// Returns the ERE number up to its first '/', so "A/B" gives "A". A number without a slash
        /// comes back whole. A null or empty number, or no ERE variation, gives null.
        /// </summary>
        private string GetNumeroERTE(Ficha ficha, DateTime? periodo)
        {
            string numeroERTE = null;

            if (periodo != null)
            {
                var variacionERE = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault();
                if (variacionERE != null)
                {
                    if (!string.IsNullOrEmpty(variacionERE.NumeroERE))
                    {
                        if (variacionERE.NumeroERE.Contains("/"))
                            numeroERTE = variacionERE.NumeroERE.Split('/')[0];
                        else
                            numeroERTE = variacionERE.NumeroERE;
                    }
                }
            }

            return numeroERTE;
        }

        /// <summary>
        /// Returns the plain mean of `Cantidad` over the ERE variation's days. For example, days of
        /// 50, 50 and 20 give 40. With no days the result is null rather than zero.
        /// </summary>
        private decimal? GetReduccionJornadaERE(Ficha ficha, DateTime? periodo)
        {
            decimal? porcentajeReduccion = null;

            if (periodo != null)
            {
                var variacionERE = ficha.Variaciones.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault();
                if (variacionERE != null)
                {
                    if (variacionERE.Dias != null && variacionERE.Dias.Count > 0)
                    {
                        porcentajeReduccion = variacionERE.Dias.Average(x => x.Cantidad);
                    }
                }
            }

            return porcentajeReduccion;
        }

        #endregion Private
        #region Interfaz ICertificadoEmpresaService

        #region Certificados Empresa

        /// <summary>
        /// Writes one certificate document to `ruta`, overwriting any existing file. It adds one
        /// contribution-account entry per distinct company id, in order of first appearance,
        /// holding all of that company's workers.
        /// </summary>
        public void GenerarCertificadoEmpresaXml(IList<CertificadoEmpresaDto> datosList, string ruta)
        {
            string ruta_salida = ruta;
            XmlSerializer xmlser = new XmlSerializer(typeof(Domain.XML.Certificados.Certificado_empresa));
            // `append` is false, so an existing file at the path is replaced.
            TextWriter objser = new StreamWriter(ruta_salida, false, System.Text.Encoding.GetEncoding("ISO-8859-1"));

            Domain.XML.Certificados.Certificado_empresa cert_v5 = new Domain.XML.Certificados.Certificado_empresa();

            IList<CUENTA_COTIZACION_TYPE> cuentaCotizacionList = new List<CUENTA_COTIZACION_TYPE>();

            IList<int> idEmpresaList = datosList.Select(d => d.Empresa.Id).Distinct().ToList();
            foreach (int idEmpresa in idEmpresaList)
            {
                CUENTA_COTIZACION_TYPE cuenta_cotizacion_v5 = new CUENTA_COTIZACION_TYPE();
                IList<TRABAJADOR_TYPE> trabajadores = new List<TRABAJADOR_TYPE>();
                foreach (CertificadoEmpresaDto datos in datosList.Where(d => d.Empresa.Id == idEmpresa))
                {
                    // Representative and company data are reassigned for each DTO of the company,
                    // so the last DTO in the list decides what the account carries.
                    cuenta_cotizacion_v5.Datos_Representante = GetRepresentante(datos);
                    cuenta_cotizacion_v5.Datos_Empresa = GetEmpresa(datos);                
                
                    TRABAJADOR_TYPE ret = GetTrabajador(datos);
                    
                    trabajadores.Add(ret);
                }

                cuenta_cotizacion_v5.Datos_Trabajador = trabajadores.ToArray();

                cuentaCotizacionList.Add(cuenta_cotizacion_v5);
            }

            cert_v5.Cuenta_cotizacion = cuentaCotizacionList.ToArray();

            // The file is complete only after `Close` flushes the writer.
            xmlser.Serialize(objser, cert_v5);
            objser.Close();
        }

        /// <summary>
        /// Loads the administration's response file into `Respuesta_Certificado_empresa`. It throws
        /// `FileNotFoundException` for a null, empty or missing path, and returns null when the
        /// file is empty.
        /// </summary>
        public Domain.XML.Certificados.Respuesta_Certificado_empresa LeerRespuestaCertificadoEmpresaXml(string rutaFicheroRecibido)
        {
            if (string.IsNullOrEmpty(rutaFicheroRecibido) || !File.Exists(rutaFicheroRecibido))
            {
                throw new FileNotFoundException("File not found", rutaFicheroRecibido);
            }
            else
            {
                string xml = string.Empty;
                object retValue = null;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(rutaFicheroRecibido, System.Text.Encoding.GetEncoding("ISO-8859-1")))
                {
                    // The whole file is read into memory first, so an empty file can be detected
                    // before any deserialization.
                    xml = sr.ReadToEnd();

                    sr.Close();

                    if (!string.IsNullOrEmpty(xml))
                    {
                        XmlSerializer serializerF = new XmlSerializer(typeof(Domain.XML.Certificados.Respuesta_Certificado_empresa));
                        using (StringReader readerF = new StringReader(xml))
                        {
                            using (XmlReader xmlReaderF = XmlReader.Create(readerF))
                            {
                                retValue = serializerF.Deserialize(xmlReaderF);
                            }
                        }
                    }
                }

                if (retValue != null)
                    return (Domain.XML.Certificados.Respuesta_Certificado_empresa)retValue;
                else
                    return null;
            }
        }

        /// <summary>
        /// Turns the general errors of a response account into translated messages. A null account
        /// or error list gives an empty list, and entries whose translation is null or empty are
        /// dropped.
        /// </summary>
        public IList<string> ProcesarRespuestaCertificadoEmpresaXml(RESPUESTA_CERTIFICADO_EMPRESA_TYPECuenta_cotizacion respuestaCertificadoEmpresa)
        {
            IList<string> retValue = new List<string>();
            if (respuestaCertificadoEmpresa != null && respuestaCertificadoEmpresa.Errores_General != null)
            {
                foreach (var errores in respuestaCertificadoEmpresa.Errores_General)
                {
                    string errorTranslated = errores.TranslateLabel();
                    if(!string.IsNullOrEmpty(errorTranslated))
                        retValue.Add(errorTranslated);
                }
            }

            return retValue;
        }

        #endregion

        #region Esquema Horas Complementarias

        /// <summary>
        /// Same read pattern as the certificate response, deserialized into `HORAS`. It throws for
        /// a null, empty or missing path and returns null for an empty file.
        /// </summary>
        public HORAS LeerEsquemaHorasComplementarias(string rutaFicheroRecibido)
        {
            if (string.IsNullOrEmpty(rutaFicheroRecibido) || !File.Exists(rutaFicheroRecibido))
            {
                throw new FileNotFoundException("File not found", rutaFicheroRecibido);
            }
            else
            {
                string xml = string.Empty;
                object retValue = null;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(rutaFicheroRecibido, System.Text.Encoding.GetEncoding("ISO-8859-1")))
                {
                    xml = sr.ReadToEnd();

                    sr.Close();

                    if (!string.IsNullOrEmpty(xml))
                    {
                        XmlSerializer serializerF = new XmlSerializer(typeof(HORAS));
                        using (StringReader readerF = new StringReader(xml))
                        {
                            using (XmlReader xmlReaderF = XmlReader.Create(readerF))
                            {
                                retValue = serializerF.Deserialize(xmlReaderF);
                            }
                        }
                    }
                }

                if (retValue != null)
                    return (HORAS)retValue;
                else
                    return null;
            }
        }
        #endregion

        #region Procedimiento ERE 

        /// <summary>
        /// Checks an ERE XML file against the schema text obtained from the `ProcedimientoEREXSD`
        /// label. It returns the message of the first validation error, or an empty string when the
        /// file is valid.
        /// </summary>
        public string ValidarProcedimientoEREXml(string ficheroXML)
        {
            string xsd = "ProcedimientoEREXSD".TranslateLabel();
            XDocument fileXml = XDocument.Load(ficheroXML);

            XmlSchemaSet schemaSet = new XmlSchemaSet();
            // A null target namespace lets the schema's own `targetNamespace` be used.
            schemaSet.Add(null, XmlReader.Create(new StringReader(xsd)));

            try
            {
                // With no validation handler, `Validate` throws on the first schema error, which
                // the catch below turns into the return value.
                fileXml.Validate(schemaSet, null);
            }
            catch (XmlSchemaValidationException ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Serializes the procedure built by `GetERE_TYPE` to `ruta` in ISO-8859-1, replacing any
        /// existing file.
        /// </summary>
        public void GenerarProcedimientoEREXml(ProcedimientoEREDto procedimientoERE, string ruta)
        {
            string ruta_salida = ruta;
            XmlSerializer xmlser = new XmlSerializer(typeof(ERE_TYPE));
            TextWriter objser = new StreamWriter(ruta_salida, false, System.Text.Encoding.GetEncoding("ISO-8859-1"));

            ERE_TYPE erE_Type = GetERE_TYPE(procedimientoERE);

            xmlser.Serialize(objser, erE_Type);
            objser.Close();
        }

        /// <summary>
        /// The workforce-reduction procedure as the XML document carries it.
        /// </summary>
        public ERE_TYPE GetERE_TYPE(ProcedimientoEREDto procedimientoERE)
        {
            ERE_TYPE erE_Type = new ERE_TYPE();

            // The send type is written as the string that `GetValueAttribute` returns for the enum
            // value, not as its name.
            erE_Type.TipoEnvio = procedimientoERE.TipoEnvio.GetValueAttribute();
            erE_Type.Datos_Empresa = GetDatosEmpresaProcedimientoERE(procedimientoERE);
            erE_Type.Datos_Procedimiento = GetDatosProcedimientoERE(procedimientoERE);
            erE_Type.Datos_Centro_Trabajo_Afectado = GetDatosCentroTrabajoAfectado(procedimientoERE);

            return erE_Type;
        }

        #endregion

        #endregion
    }
}
