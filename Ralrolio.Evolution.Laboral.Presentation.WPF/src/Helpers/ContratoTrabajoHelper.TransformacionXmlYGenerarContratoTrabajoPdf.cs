/*
 * Builds the XML request objects for contract transformation communications and generates the
 * contract PDF path for a work contract. Each TransformacionNNNXml method fills one
 * TRANSFORMACION_NNNTYPE from a ContratoTrabajoDto by calling a separate helper for each section,
 * plus ContratoTrabajoService.GetDatosContrato for the contract section. The types differ only in
 * which sections they set. GenerarContratoTrabajoPdf composes a file name from company, centre,
 * worker, record and contract codes, joins it to the target folder and passes the full path to the
 * PDF method for the contract type.
 */
using System.IO;
using System.Windows;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Unity;
using System.Xml.Serialization;
using System;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers {
    public partial class ContratoTrabajoHelper {
        /// <summary>
        /// Sets all ten sections. For the contract section, the registration number from the
        /// previous record wins when it is non-empty; otherwise the current record's number is
        /// used. For example, FichaAnterior "R1" and current "R2" pass "R1", while a null or empty
        /// FichaAnterior passes "R2". Every helper receives the same datos, so these methods only
        /// differ in the sections they assign.
        /// </summary>
        private TRANSFORMACION_209TYPE Transformacion209Xml(ContratoTrabajoDto datos) {
            return new TRANSFORMACION_209TYPE() {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(
                    (!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)
                        ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe()
                        : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()), datos),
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

        /// <summary>
        /// Assigns the same ten sections, with the same registration-number choice, as
        /// Transformacion209Xml. A change to one section helper affects every transformation type
        /// that sets that section.
        /// </summary>
        private TRANSFORMACION_239TYPE Transformacion239Xml(ContratoTrabajoDto datos) {
            return new TRANSFORMACION_239TYPE() {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(
                    (!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)
                        ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe()
                        : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()), datos),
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

        /// <summary>
        /// Sets no DATOS_BONIFICACION, so that member keeps its default value in the resulting
        /// object. The other nine sections and the registration-number choice match
        /// Transformacion209Xml.
        /// </summary>
        private TRANSFORMACION_289TYPE Transformacion289Xml(ContratoTrabajoDto datos) {
            return new TRANSFORMACION_289TYPE() {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(
                    (!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)
                        ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe()
                        : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()), datos),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Assigns the same ten sections as Transformacion209Xml, including the bonus section, with
        /// the previous-record number taking precedence when non-empty.
        /// </summary>
        private TRANSFORMACION_309TYPE Transformacion309Xml(ContratoTrabajoDto datos) {
            return new TRANSFORMACION_309TYPE() {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(
                    (!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)
                        ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe()
                        : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()), datos),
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

        /// <summary>
        /// Sets no DATOS_MEDIDAS_FOMENTO but keeps DATOS_BONIFICACION. This is the reverse of the
        /// 289 and 389 variants, so the two sections cannot be treated as always present together.
        /// </summary>
        private TRANSFORMACION_339TYPE Transformacion339Xml(ContratoTrabajoDto datos) {
            return new TRANSFORMACION_339TYPE() {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(
                    (!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)
                        ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe()
                        : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()), datos),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Matches Transformacion289Xml. DATOS_BONIFICACION is not assigned, while
        /// DATOS_MEDIDAS_FOMENTO and the remaining sections are.
        /// </summary>
        private TRANSFORMACION_389TYPE Transformacion389Xml(ContratoTrabajoDto datos) {
            return new TRANSFORMACION_389TYPE() {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(
                    (!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)
                        ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe()
                        : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()), datos),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Returns the full path of the PDF file, combining ruta with the composed name. The path
        /// is returned whichever branch runs. If TipoContrato matches none of the four handled
        /// values, no PDF method is called and the path is still returned. copiaBasica is appended
        /// to the name in both naming paths, and cultureCode is only forwarded.
        /// </summary>
        public string GenerarContratoTrabajoPdf(ContratoTrabajoDto datos, string ruta, string codigoEmpresa,
            string codigoCentro,
            string codigoTrabajador,
            int numeroFicha,
            TipoComunicacionContratoEnum tipoComunicacion,
            string copiaBasica = "",
            string cultureCode = null) {
            // Only the three string codes are trimmed, so a null codigoEmpresa, codigoCentro or
            // codigoTrabajador throws on Trim. For example, " 01 ", "2", "345", ficha 7,
            // CodigoContrato 100 and copiaBasica "_CB" give "01.2_345.7_100_CB". With the default
            // empty copiaBasica, the same inputs give "01.2_345.7_100".
            var codigo = string.Format("{0}.{1}_{2}.{3}_{4}{5}", codigoEmpresa.Trim(), codigoCentro.Trim(), codigoTrabajador.Trim(), numeroFicha,datos.CodigoContrato, copiaBasica);       
            // A non-empty NombreFichero replaces the whole composed code rather than prefixing it.
            // For example, NombreFichero "Contrato" with copiaBasica "_CB" gives "Contrato_CB".
            // The composed code is computed first and then discarded in this case.
            if (!string.IsNullOrEmpty(datos.NombreFichero)) {
                codigo = datos.NombreFichero + copiaBasica;
            }
            // The extension is always ".pdf", appended after any copiaBasica suffix, so
            // "01.2_345.7_100_CB" becomes "01.2_345.7_100_CB.pdf".
            var recurso = string.Format("{0}.pdf", codigo);
            // Path.Combine inserts the directory separator when ruta lacks one. An empty ruta
            // leaves just the file name, which is then relative to the current directory.
            recurso = Path.Combine(ruta, recurso);
            // Each branch passes the same target path, communication type and culture code. The
            // contract type alone picks the PDF layout.
            if (datos.TipoContrato == TipoContratoEnum.Indefinido) { 
                ContratoIndefinidoPdf(datos, recurso, tipoComunicacion, cultureCode);            
            } else if (datos.TipoContrato == TipoContratoEnum.TipoContratoEnum_Temporal) {
                ContratoTemporalPdf(datos, recurso, tipoComunicacion, cultureCode);
            } else if (datos.TipoContrato== TipoContratoEnum.TipoContratoEnum_Formacion) {
                ContratoFormacionPdf(datos, recurso, tipoComunicacion, cultureCode);
            } else if (datos.TipoContrato == TipoContratoEnum.TipoContratoEnum_Practicas) {
                ContratoPracticasPdf(datos, recurso, tipoComunicacion, cultureCode);
            }
            // Callers receive the path that was built, which they can use to locate the written
            // file when one of the four branches ran.
            return recurso;
        }


    }

}
