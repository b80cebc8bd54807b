/*
 * Turns lists of ContratoTrabajoDto into XML batch files, and appends a new extension entry to
 * stored worker records. Each list writer follows the same path: it creates an XmlSerializer for
 * its root type and sends every DTO through a per-record builder. It then puts the results into
 * arrays on the root and serializes the root to the output file in ISO-8859-1, replacing any
 * existing file. The per-record builders fill each XML section from the DTO using the GetDatos*
 * helpers of this same partial class. GenerarProrroga loads the records for the given workers,
 * works out where the next extension starts, adds it to each record's history and saves each
 * record one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Groups the DTOs by CodigoContrato into nine per-code lists, keeping input order within
        /// each code. A DTO whose code is not one of the nine handled here is dropped without any
        /// error.
        /// </summary>
        private void TransformacionXML(IList<ContratoTrabajoDto> datosList, string ficheroSalida)
        {
            XmlSerializer writer = new XmlSerializer(typeof(TRANSFORMACIONES));

            // The false argument truncates an existing file instead of appending, so each call
            // produces one complete document.
            TextWriter file = new StreamWriter(@ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1"));
            TRANSFORMACIONES lista = new TRANSFORMACIONES();
            IList<TRANSFORMACION_109TYPE> t109List = new List<TRANSFORMACION_109TYPE>();
            IList<TRANSFORMACION_139TYPE> t139List = new List<TRANSFORMACION_139TYPE>();
            IList<TRANSFORMACION_189TYPE> t189List = new List<TRANSFORMACION_189TYPE>();
            IList<TRANSFORMACION_209TYPE> t209List = new List<TRANSFORMACION_209TYPE>();
            IList<TRANSFORMACION_239TYPE> t239List = new List<TRANSFORMACION_239TYPE>();
            IList<TRANSFORMACION_289TYPE> t289List = new List<TRANSFORMACION_289TYPE>();
            IList<TRANSFORMACION_309TYPE> t309List = new List<TRANSFORMACION_309TYPE>();
            IList<TRANSFORMACION_339TYPE> t339List = new List<TRANSFORMACION_339TYPE>();
            IList<TRANSFORMACION_389TYPE> t389List = new List<TRANSFORMACION_389TYPE>();

            TRANSFORMACION_109TYPE t109;
            TRANSFORMACION_139TYPE t139;
            TRANSFORMACION_189TYPE t189;
            TRANSFORMACION_209TYPE t209;
            TRANSFORMACION_239TYPE t239;
            TRANSFORMACION_289TYPE t289;
            TRANSFORMACION_309TYPE t309;
            TRANSFORMACION_339TYPE t339;
            TRANSFORMACION_389TYPE t389;

            foreach (var datos in datosList)
            {
                // The switch has no default branch, so unmatched codes never reach the serializer.
                switch (datos.CodigoContrato)
                {
                    case 109:
                        t109 = Transformacion109Xml(datos);
                        t109List.Add(t109);
                        break;
                    case 139:
                        t139 = Transformacion139Xml(datos);
                        t139List.Add(t139);
                        break;
                    case 189:
                        t189 = Transformacion189Xml(datos);
                        t189List.Add(t189);
                        break;
                    case 209:
                        t209 = Transformacion209Xml(datos);
                        t209List.Add(t209);
                        break;
                    case 239:
                        t239 = Transformacion239Xml(datos);
                        t239List.Add(t239);
                        break;
                    case 289:
                        t289 = Transformacion289Xml(datos);
                        t289List.Add(t289);
                        break;
                    case 309:
                        t309 = Transformacion309Xml(datos);
                        t309List.Add(t309);
                        break;
                    case 339:
                        t339 = Transformacion339Xml(datos);
                        t339List.Add(t339);
                        break;
                    case 389:
                        t389 = Transformacion389Xml(datos);
                        t389List.Add(t389);
                        break;

                }
            }

            // Every root array is assigned even when its list is empty, so no property on the root
            // is left null.
            lista.TRANSFORMACION_109 = t109List.ToArray();
            lista.TRANSFORMACION_139 = t139List.ToArray();
            lista.TRANSFORMACION_189 = t189List.ToArray();
            lista.TRANSFORMACION_209 = t209List.ToArray();
            lista.TRANSFORMACION_239 = t239List.ToArray();
            lista.TRANSFORMACION_289 = t289List.ToArray();
            lista.TRANSFORMACION_309 = t309List.ToArray();
            lista.TRANSFORMACION_339 = t339List.ToArray();
            lista.TRANSFORMACION_389 = t389List.ToArray();

            // Adding an empty prefix mapped to an empty namespace stops XmlSerializer from writing
            // its default xsi and xsd namespace declarations on the root element.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            writer.Serialize(file, lista, ns);
            file.Close();
        }
        /// <summary>
        /// Writes only fixed-discontinuous contracts; every other DTO is skipped. The single-DTO
        /// overload of the same name builds each entry, and the argument types decide which
        /// overload runs.
        /// </summary>
        private void LlamamientoXML(IList<ContratoTrabajoDto> datosList, string ficheroSalida)
        {
            XmlSerializer writer = new XmlSerializer(typeof(LLAMAMIENTOS));

            TextWriter file = new StreamWriter(@ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1"));
            LLAMAMIENTOS lista = new LLAMAMIENTOS();
            IList<LLAMAMIENTOTIPOTYPE> llamamientoList = new List<LLAMAMIENTOTIPOTYPE>();


            LLAMAMIENTOTIPOTYPE llamamiento;

            foreach (var datos in datosList)
            {
                // ClausulasContrato must be non-null for every DTO, or this check throws.
                if (datos.ClausulasContrato.EsContratoFijoDiscontinuo)
                {
                    llamamiento = LlamamientoXML(datos);
                    llamamientoList.Add(llamamiento);
                }
            }
            lista.LLAMAMIENTO_TIPO = llamamientoList.ToArray();

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            writer.Serialize(file, lista, ns);
            file.Close();
        }
        /// <summary>
        /// Unlike the other two writers, this one applies no filter: every DTO in the list becomes
        /// one basic-copy entry.
        /// </summary>
        private void CopiaBasicaXML(IList<ContratoTrabajoDto> datosList, string ficheroSalida)
        {
            XmlSerializer writer = new XmlSerializer(typeof(COPIASBASICAS));

            TextWriter file = new StreamWriter(@ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1"));
            COPIASBASICAS lista = new COPIASBASICAS();
            IList<COPIABASICA_TIPOTYPE> copiaBasicaList = new List<COPIABASICA_TIPOTYPE>();

            COPIABASICA_TIPOTYPE copiaBasica;

            foreach (var datos in datosList)
            {
                copiaBasica = CopiaBasicaXML(datos);
                copiaBasicaList.Add(copiaBasica);
            }
            lista.COPIABASICA_TIPO = copiaBasicaList.ToArray();

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            writer.Serialize(file, lista, ns);
            file.Close();
        }

        /// <summary>
        /// Adds one extension per matched record, using the duration, contract key and indicators
        /// that the caller supplies for each worker.
        /// </summary>
        public void GenerarProrroga(IList<TrabajadorListadoDto> trabajadores)
        {
            // Only records whose Id appears among the workers' IdFichaReferida are loaded. Workers
            // that point to a record that does not exist produce nothing.
            var queryFicha = RepositoryFactory.GetAll<Ficha>();

            // Duplicate ids are harmless here because Contains only tests membership.
            var idsFichas = trabajadores.Select(t => t.IdFichaReferida).ToList();

            var fichas = queryFicha.Where(f => idsFichas.Contains(f.Id)).ToList();

            // A single DTO is created once and overwritten on every pass; only its current values
            // are copied onto each new extension.
            var prorrogaDto = new ProrrogaContratoDto();

            foreach (var ficha in fichas)
            {
                var prorroga = TrabajadorFactory.CreateProrroga();

                // Every loaded record came from an id in this list, so a match exists and
                // trabajador is not null. If several workers share a record, only the first one's
                // values are used.
                var trabajador =
                    trabajadores.Where(t => t.IdFichaReferida == ficha.Id).FirstOrDefault();

                // Picks the date the new extension follows. If the record already has extensions,
                // it takes the one with the latest Vencimiento; descending order puts null
                // Vencimiento last, so a null is used only when all are null. That null falls back
                // to FechaBaja and then to the current time. If the history is empty, it uses
                // FechaPrimerVencimientoContrato, then FechaBaja, then the current time. Example:
                // entries ending on days D1 < D2 give D2.
                var ultimaFecha = ficha.DatosContrato.HistoricoDeProrrogas.Count > 0 ? ficha.DatosContrato.HistoricoDeProrrogas.OrderByDescending(h => h.Vencimiento).FirstOrDefault().Vencimiento.HasValue ? ficha.DatosContrato.HistoricoDeProrrogas.OrderByDescending(h => h.Vencimiento).FirstOrDefault().Vencimiento.Value : ficha.DatosContrato.FechaBaja.HasValue ? ficha.DatosContrato.FechaBaja.Value : DateTime.Now : ficha.DatosContrato.FechaPrimerVencimientoContrato.HasValue ? ficha.DatosContrato.FechaPrimerVencimientoContrato.Value : ficha.DatosContrato.FechaBaja.HasValue ? ficha.DatosContrato.FechaBaja.Value : DateTime.Now;

                // The extension's number is one more than the existing count: two stored
                // extensions give "3", which is then passed to GetOrdinal.
                prorrogaDto.Prorroga = (ficha.DatosContrato.HistoricoDeProrrogas.Count + 1).ToString().GetOrdinal();
                // The extension begins the day after the chosen date, passed through StartOfDay.
                prorrogaDto.Inicio = ultimaFecha.AddDays(1).StartOfDay();
                prorrogaDto.Dias = trabajador.Dias;
                prorrogaDto.Meses = trabajador.Meses;

                prorroga.Prorroga = prorrogaDto.Prorroga;
                prorroga.Inicio = prorrogaDto.Inicio;
                prorroga.Dias = prorrogaDto.Dias;
                prorroga.Meses = prorrogaDto.Meses;
                // Vencimiento is not assigned on the DTO in this method; it is read back from
                // prorrogaDto after Inicio, Dias and Meses have been set.
                prorroga.Vencimiento = prorrogaDto.Vencimiento;

                //Correccion ClaveContrato en ficha, se toma la que perteneceria la prorroga
                ficha.DatosContrato.DatosContratoAfiliacion.ClaveContratacion = trabajador.ClaveContratacion;
                // The four indicators come from the worker row, not from the stored record.
                prorroga.IndicadorAutorizacionDuracion = trabajador.IndicadorAutorizacionDuracion;
                prorroga.IndicadorConvenioColectivo = trabajador.IndicadorConvenioColectivo;
                prorroga.IndicadorDiscontinuidad = trabajador.IndicadorDiscontinuidad;
                prorroga.IndicadorEmpresa = trabajador.IndicadorEmpresa;

                // The new entry joins the history, so a later call counts it when numbering and
                // takes its Vencimiento as the next starting point.
                ficha.DatosContrato.HistoricoDeProrrogas.Add(prorroga);

                // Each record is saved inside the loop, so a failure partway leaves the earlier
                // records already saved.
                RepositoryFactory.SaveOrUpdate(ficha);
            }

        }

        /// <summary>
        /// The contract key is the earlier record's registration number when that is non-empty,
        /// otherwise the current one. The worker identifier is TipoDocumento followed by DniNif
        /// left-padded with '0' to nine characters, so "ABC" becomes "000000ABC". A longer DniNif
        /// is not cut.
        /// </summary>
        private COPIABASICA_TIPOTYPE CopiaBasicaXML(ContratoTrabajoDto datos)
        {
            return new COPIABASICA_TIPOTYPE
            {
                DATOS_CONTRATO = GetDatosContrato((!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe(), (datos.TipoDocumento.Safe()).ToString() + datos.DniNif.Safe().PadLeft(9, '0')),
                DATOS_COPIABASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }
        /// <summary>
        /// Uses GetDatosEmpresa2 for the company section, where the transformation builders use
        /// GetDatosEmpresa.
        /// </summary>
        private LLAMAMIENTOTIPOTYPE LlamamientoXML(ContratoTrabajoDto datos)
        {
            return new LLAMAMIENTOTIPOTYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa2(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_LLAMAMIENTO = GetDatosLlamamiento(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Dates are written as yyyyMMdd, and missing values stay null. NIVEL_FORMATIVO is the
        /// enum's integer value padded to two digits, so 5 becomes "05".
        /// </summary>
        private DATOS_LLAMAMIENTOTYPE GetDatosLlamamiento(ContratoTrabajoDto datos)
        {
            return new DATOS_LLAMAMIENTOTYPE
            {
                FECHA_INICIO = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("yyyyMMdd") : null,
                FECHA_FIN = datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("yyyyMMdd") : null,
                CLAVE_CONTRATO_TRANS = (!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe(),
                NIVEL_FORMATIVO = datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetIntValue().ToString().PadLeft(2, '0') : null // SOLO PARA LLAMAMIENTOS
            };
        }


        #region 109 Inicio obra o servicio a distinta empresa

        /// <summary>
        /// The 109 record carries the full set of transformation sections. It uses the same key
        /// choice as the basic copy but passes no worker identifier to GetDatosContrato.
        /// </summary>
        private TRANSFORMACION_109TYPE Transformacion109Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_109TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato((!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        #endregion
        #region 139 en Obra o Servicio

        /// <summary>
        /// Same sections and key choice as the 109 builder, producing the 139 record type.
        /// </summary>
        private TRANSFORMACION_139TYPE Transformacion139Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_139TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato((!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        #endregion
        #region 189 de Relevo

        /// <summary>
        /// The 189 builder is the only one here that sets no DATOS_BONIFICACION section.
        /// </summary>
        private TRANSFORMACION_189TYPE Transformacion189Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_189TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato((!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        #endregion
        #region 209 - 239 Tiempo Parcial

        /// <summary>
        /// Matches the 109 builder and adds the part-time section built by
        /// GetDatosContratoTiempoParcialTransformacion.
        /// </summary>
        private TRANSFORMACION_209TYPE Transformacion209Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_209TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato((!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        #endregion
    }
}
