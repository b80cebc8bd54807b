/*
 * Produces contract-extension notifications for a list of workers, either as one merged PDF filled
 * from an embedded form template or as a single ISO-8859-1 XML file serialized from the PRORROGAS
 * types. Both methods start from the same per-worker data returned by
 * GetDatosProrrogaFromTrabajadores. The PDF path fills one temporary copy of the template per
 * worker, concatenates all copies into the requested path and deletes the temporaries. The XML
 * path builds one PRORROGATIPOTYPE per worker from company, contract-key and general extension
 * data and serializes them together. The GetDatosContrato overloads supply the contract block,
 * which carries little beyond the contract key.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using iTextSharp.text.pdf;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Writes the merged PDF to rutaCompleta, replacing any existing file, and returns that
        /// same path. Each worker's data yields one filled copy of the template, and the pages of
        /// those copies are appended in the order the data was returned.
        /// </summary>
        public string GenerarNotificacionProrrogaPdf(List<TrabajadorListadoDto> trabajadores,
            string rutaCompleta)
        {
            var datosProrrogaTrabajadores = GetDatosProrrogaFromTrabajadores(trabajadores);

            var oldFile = rutaCompleta;
            // The template is extracted once and reused; a new PdfReader is opened on it for every
            // worker because each stamper consumes its reader.
            var templatePdf =
                PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Notificacion_ProrrogaContrato.pdf");
            var tempnames = new List<String>();

            foreach (var datosProrroga in datosProrrogaTrabajadores)
            {
                string tempName;
                // The worker's Id is appended to the timestamp so that files created within the
                // same second get different names.
                tempName = PdfHelper.GetTempFilePath("Prorroga" + DateTime.Now.ToString("ddMMyyyyhhmmss") + datosProrroga.Id + ".pdf");
                tempnames.Add(tempName);

                // Set before each reader is opened so the template can be read and stamped
                // regardless of its permission settings.
                PdfReader.AllowOpenWithFullPermissions = true;
                var pdfReader = new PdfReader(templatePdf);
                // Disposing the stamper writes the filled copy and closes the FileStream it was
                // given, so the temp file is complete before the merge reads it.
                using (var pdfStamper = new PdfStamper(pdfReader, new FileStream(tempName, FileMode.Create)))
                {
                    pdfStamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    var pdfFormFields = pdfStamper.AcroFields;

                    // TipoContrato must have a value here; its enum name is translated and written
                    // on the first line of the form.
                    pdfFormFields.SetField("Renglon1", datosProrroga.TipoContrato.Value.ToString().TranslateLabel());

                    pdfFormFields.SetField("ID_EMPR", datosProrroga.EmpresaNifCif.Safe());
                    pdfFormFields.SetField("Texto 1", datosProrroga.NombreRepresentanteEmpresa.Safe());
                    pdfFormFields.SetField("Texto 2", datosProrroga.NifRepresentanteEmpresa.Safe());
                    pdfFormFields.SetField("Texto 3", datosProrroga.CargoRepresentanteEmpresa.Safe());
                    pdfFormFields.SetField("Texto 4", datosProrroga.RazonSocialEmpresa.Safe());
                    pdfFormFields.SetField("Texto 5", datosProrroga.DomicilioSocialEmpresa.Safe());
                    // Country name and code are written only when PaisEmpresa is set; otherwise
                    // both fields are left empty.
                    pdfFormFields.SetField("Texto 6", datosProrroga.PaisEmpresa != null ? datosProrroga.PaisEmpresa.Nombre.Safe() : string.Empty);
                    pdfFormFields.SetField("Texto 7", datosProrroga.PaisEmpresa != null ? datosProrroga.PaisEmpresa.Codigo.ToString() : string.Empty);
                    pdfFormFields.SetField("Texto 8", datosProrroga.PoblacionEmpresa != null ? datosProrroga.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                    pdfFormFields.SetField("Texto 9", datosProrroga.PoblacionEmpresa != null ? datosProrroga.PoblacionEmpresa.Codigo.Safe() : string.Empty);
                    pdfFormFields.SetField("Texto 10", datosProrroga.CodigoPostalEmpresa);

                    pdfFormFields.SetField("REG_CCC", datosProrroga.Regimen.CodigoSeguridadSocial.Safe());
                    // The CCC is split into province, number and check digits at 2/7/2 characters,
                    // e.g. "28123456789" gives "28", "1234567" and "89".
                    pdfFormFields.SetField("PRV_CCC", datosProrroga.Ccc.Safe().SubstringSafe(0, 2));
                    pdfFormFields.SetField("NUM_CCC", datosProrroga.Ccc.Safe().SubstringSafe(2, 7));
                    pdfFormFields.SetField("DC_CCC", datosProrroga.Ccc.Safe().SubstringSafe(9, 2));
                    pdfFormFields.SetField("Texto 11", datosProrroga.ActividadEconomica != null ? datosProrroga.ActividadEconomica.ToString() : string.Empty); 
                    pdfFormFields.SetField("Texto34", string.Empty);
                    pdfFormFields.SetField("DEN_PAISCT", datosProrroga.NacionalidadCentroTrabajo != null ? datosProrroga.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                    pdfFormFields.SetField("COD_PAISCT", datosProrroga.NacionalidadCentroTrabajo != null ? datosProrroga.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                    pdfFormFields.SetField("DEN_MUNCT", datosProrroga.PoblacionCentroTrabajo != null ? datosProrroga.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                    pdfFormFields.SetField("COD_MUNCT", datosProrroga.PoblacionCentroTrabajo != null ? datosProrroga.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);

                    pdfFormFields.SetField("NOM_TRA", datosProrroga.Nombre.Safe());
                    pdfFormFields.SetField("APE1_TRA", datosProrroga.PrimerApellido.Safe());
                    pdfFormFields.SetField("APE2_TRA", datosProrroga.SegundoApellido.Safe());
                    // NIF must not be null, since PadLeft is called on it directly; it is
                    // zero-padded to nine characters, e.g. "1234567A" becomes "01234567A".
                    pdfFormFields.SetField("NIFNIE_TRA", datosProrroga.NIF.PadLeft(9, '0'));
                    // FechaNacimiento must have a value, as .Value is read without a check.
                    pdfFormFields.SetField("FX_NAC_TRA", datosProrroga.FechaNacimiento.Value.ToString("dd/MM/yyyy"));
                    // The NAF is split 2/8/2, e.g. "281234567890" gives "28", "12345678" and "90".
                    pdfFormFields.SetField("PRV_NASS", datosProrroga.NAF.Safe().SubstringSafe(0, 2));
                    pdfFormFields.SetField("NUM_NASS", datosProrroga.NAF.Safe().SubstringSafe(2, 8));
                    pdfFormFields.SetField("DC_NASS", datosProrroga.NAF.Safe().SubstringSafe(10, 2));
                    pdfFormFields.SetField("DEN_NVFOR", datosProrroga.NivelFormativo.HasValue ? datosProrroga.NivelFormativo.Value.GetTranslatedValue(false) : String.Empty);
                    // The code field holds the enum's numeric value, while the field above holds
                    // its translated text.
                    pdfFormFields.SetField("COD_NVFOR", datosProrroga.NivelFormativo.HasValue ? ((int)datosProrroga.NivelFormativo.Value).ToString() : String.Empty);
                    pdfFormFields.SetField("DEN_NACTRA", datosProrroga.Nacionalidad.Safe());
                    pdfFormFields.SetField("COD_NACTRA", datosProrroga.NacionalidadCodigo.Safe());
                    pdfFormFields.SetField("DEN_MUNDO", datosProrroga.Poblacion.Safe());
                    pdfFormFields.SetField("COD_MUNDO", datosProrroga.PoblacionCodigo.Safe());
                    // The worker's domicile country is always written as Spain with code 724,
                    // whatever the worker data says.
                    pdfFormFields.SetField("DEN_PAISDO", "España");
                    pdfFormFields.SetField("COD_PAISDO", "724");
        
                    pdfFormFields.SetField("Texto 13", datosProrroga.NombreRepresentanteTrabajador.Safe());
                    pdfFormFields.SetField("Texto 14", datosProrroga.NifRepresentanteTrabajador.Safe());
                    pdfFormFields.SetField("Texto 15", datosProrroga.CargoRepresentanteTrabajador.Safe());

                    // Datos prorroga
                    pdfFormFields.SetField("Renglon6", datosProrroga.ServicioPublicoEmpleoCentro.Safe());
                    pdfFormFields.SetField("Renglon7", datosProrroga.NumeroProrroga.Safe());
                    // Written unconditionally; DuracionProrroga is converted with ToString and no
                    // null or empty check.
                    pdfFormFields.SetField("Renglon8", datosProrroga.DuracionProrroga.ToString());
                    pdfFormFields.SetField("Renglon9", datosProrroga.FechaInicioProrrogaContrato.HasValue ? datosProrroga.FechaInicioProrrogaContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                    pdfFormFields.SetField("Renglon10", datosProrroga.FechaVencimientoProrrogaContrato.HasValue ? datosProrroga.FechaVencimientoProrrogaContrato.Value.ToString("dd/MM/yyyy") : string.Empty);

                    // Datos contrato
                    pdfFormFields.SetField("Renglon11", datosProrroga.FechaInicioContrato.ToString("dd/MM/yyyy"));
                    pdfFormFields.SetField("Renglon12", datosProrroga.DuracionContrato.HasValue ? datosProrroga.DuracionContrato.Value.ToString() : string.Empty);
                    pdfFormFields.SetField("Renglon13", datosProrroga.ServicioPublicoEmpleo.Safe());
                    pdfFormFields.SetField("Renglon14", datosProrroga.FechaRegistro.HasValue ? datosProrroga.FechaRegistro.Value.ToString("dd/MM/yyyy") : string.Empty);
                    pdfFormFields.SetField("Renglon15", datosProrroga.NumeroRegistro.Safe());
                    
                    // Builds text such as "6 meses y 10 días" for 6 months and 10 days, or "6
                    // meses" when days are 0; when months are 0 the field stays empty even if
                    // there are days.
                    pdfFormFields.SetField("Renglon17", (datosProrroga.TiempoAcumuladoMeses > 0 ? (datosProrroga.TiempoAcumuladoMeses + " meses" +
                        (datosProrroga.TiempoAcumuladoDias > 0 ? " y " + datosProrroga.TiempoAcumuladoDias + " días" : string.Empty)) : string.Empty));

                    // Datos finales
                    var fecha = (datosProrroga.FechaInicioProrrogaContrato.HasValue ? datosProrroga.FechaInicioProrrogaContrato.Value : DateTime.Now);
                    pdfFormFields.SetField("Renglon18", datosProrroga.PoblacionEmpresa != null ? datosProrroga.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                    // The signing date is the extension start date, or the current time when that
                    // date is missing.
                    pdfFormFields.SetField("Renglon19", fecha.Day.ToString());
                    // The month name comes from the current culture's formatting.
                    pdfFormFields.SetField("Renglon20", fecha.ToString("MMMM"));
                    // Only the last two digits of the year are written, e.g. 2024 gives "24".
                    pdfFormFields.SetField("Renglon21", fecha.Year.ToString().Substring(2, 2));

                    // The company signature image is placed only when one exists for this worker.
                    if (datosProrroga.FirmaEmpresa != null) PdfHelper.AddImage(pdfStamper, pdfFormFields, "Firma_af_image", datosProrroga.FirmaEmpresa.Data);

                    // Leaves the form fields editable in the output instead of flattening them
                    // into page content.
                    pdfStamper.FormFlattening = false;
                }
                // Closed after the stamper is disposed, since the stamper needed the reader open
                // until then.
                pdfReader.Close();
            }

            // The final file is created or overwritten at the requested path; PdfCopy appends
            // every page of every temp file in list order.
            using (var outputStream = new FileStream(oldFile, FileMode.Create))
            {
                using (var document = new iTextSharp.text.Document())
                {
                    using (PdfCopy pdf = new PdfCopy(document, outputStream))
                    {
                        PdfReader.AllowOpenWithFullPermissions = true;
                        PdfReader reader = null;
                        PdfImportedPage page = null;
                        var cont = 0;
                        // The document must be opened before PdfCopy can add pages to it.
                        document.Open();

                        tempnames.ForEach(temp =>
                            {
                                reader = new PdfReader(temp);
                                for (var i = 1; i <= reader.NumberOfPages; i++)
                                {
                                    page = pdf.GetImportedPage(reader, i);
                                    pdf.AddPage(page);
                                }
                                // Releases the reader's data from the copy before its temp file is
                                // deleted.
                                pdf.FreeReader(reader);
                                PdfHelper.DeleteFile(temp);

                                cont++;

                            });
                        // Closing the document finishes writing the merged PDF to outputStream.
                        document.Close();
                    }
                }
            }

            // After the merged document is written, DeleteFile is called again for every temp
            // name.
            foreach (var tempname in tempnames)
            {
                PdfHelper.DeleteFile(tempname);
            }

            return oldFile;
        }

        /// <summary>
        /// Writes all workers' extensions into one XML document at rutaCompleta, overwriting any
        /// existing file, encoded as ISO-8859-1.
        /// </summary>
        public void GenerarNotificacionProrrogaXML(List<TrabajadorListadoDto> trabajadores,
            string rutaCompleta)
        {
            var datosProrrogaTrabajadores = GetDatosProrrogaFromTrabajadores(trabajadores);

            var oldFile = rutaCompleta;
            var serializerPRORROGA = new XmlSerializer(typeof(PRORROGAS));
            // Opened before the loop and closed only after serialization, so the file exists as
            // soon as the loop starts.
            TextWriter textWriterPRORROGA = new StreamWriter(oldFile, false, Encoding.GetEncoding("ISO-8859-1"));
            var PRORROGA = new PRORROGAS();

            IList<PRORROGATIPOTYPE> prorrogasTiposArray = new List<PRORROGATIPOTYPE>();

            foreach (var datosprorroga in datosProrrogaTrabajadores)
            {
                var prorrogaTipoType = new PRORROGATIPOTYPE();
                var datosEmpresaType = new DATOS_EMPRESATYPE_2();

                var cifnifType = new CIFNIFTYPE();
                cifnifType.CIF_NIF = datosprorroga.EmpresaNifCif;
                datosEmpresaType.CIF_NIF_EMPRESA = cifnifType;

                // Joins the regime code, zero-padded to four characters, with the CCC, then cuts
                // and left-pads the result to exactly fifteen characters, e.g. regime "111" and
                // CCC "28123456789" give "011128123456789"; a nine-character CCC would yield
                // thirteen characters and receive two leading zeros.
                datosEmpresaType.CCC = (datosprorroga.Regimen.CodigoSeguridadSocial.PadLeft(4, '0') + datosprorroga.Ccc).SubstringSafe(0, 15).PadLeft(15, '0');

                // Only the contract key goes into the contract block; the identifier and start
                // date stay null.
                DATOS_CONTRATOTYPE datosContratoType = GetDatosContrato(datosprorroga.ClaveContratacion);

                var datosGeneralesProrroga = new DATOS_GENERALESPRORROGATYPE();
                // Both extension dates must have values; they are written as yyyyMMdd, e.g.
                // "20240315".
                datosGeneralesProrroga.FECHA_INICIO = datosprorroga.FechaInicioProrrogaContrato.Value.ToString("yyyyMMdd");
                datosGeneralesProrroga.FECHA_FIN = datosprorroga.FechaVencimientoProrrogaContrato.Value.ToString("yyyyMMdd");

                // Each yes/no flag is written as "S" or "N".
                if (datosprorroga.IndicadorConvenioColectivo)
                {
                    datosGeneralesProrroga.INDICADOR_CONV_COL = "S";
                }
                else
                {
                    datosGeneralesProrroga.INDICADOR_CONV_COL = "N";
                }

                // Discontinuity is written as "I" when set and left null rather than "N" when not.
                if (datosprorroga.IndicadorDiscontinuidad)
                {
                    datosGeneralesProrroga.INDICADOR_DISCONTINUIDAD = "I";
                }
                else
                {
                    datosGeneralesProrroga.INDICADOR_DISCONTINUIDAD = null;
                }

                if (datosprorroga.IndicadorEmpresa)
                {
                    datosGeneralesProrroga.IND_EMPRESA_AAPP_UNIVERSIDAD = "S";
                }
                else
                {
                    datosGeneralesProrroga.IND_EMPRESA_AAPP_UNIVERSIDAD = "N";
                }

                if (datosprorroga.IndicadorAutorizacionDuracion)
                {
                    datosGeneralesProrroga.IND_PERIODO_AUTORIZA_DURACION = "S";
                }
                else
                {
                    datosGeneralesProrroga.IND_PERIODO_AUTORIZA_DURACION = "N";
                }
                               
                prorrogaTipoType.DATOS_EMPRESA = datosEmpresaType;
                prorrogaTipoType.DATOS_CONTRATO = datosContratoType;
                prorrogaTipoType.DATOS_GENERALES_PRORROGA = datosGeneralesProrroga;
                // The additional and free-use blocks are never filled here.
                prorrogaTipoType.DATOS_ADICIONALES_PRORROGA = null;
                prorrogaTipoType.DATOS_USOLIBRE_EMPRESA = null;

                prorrogasTiposArray.Add(prorrogaTipoType);
            }

            // The array is assigned after the loop, so an empty worker list serializes a root with
            // no PRORROGA_TIPO entries.
            PRORROGA.PRORROGA_TIPO = prorrogasTiposArray.ToArray();

            var ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace declarations to the root element.
            ns.Add("", "");

            serializerPRORROGA.Serialize(textWriterPRORROGA, PRORROGA, ns);
            textWriterPRORROGA.Close();
        }

        /// <summary>
        /// The contract block of a transformation or extension, as the file writers here build it:
        /// only the contract key is carried, whatever the contract data given.
        /// </summary>
        public DATOS_CONTRATOTYPE GetDatosContrato(string claveContratacion, ContratoTrabajoDto datos)
        {
            return GetDatosContrato(claveContratacion);
        }

        /// <summary>
        /// Builds the plain contract block with only the key; the physical-person identifier and
        /// contract start date are always null.
        /// </summary>
        private static DATOS_CONTRATOTYPE GetDatosContrato(string claveContratacion)
        {
            return new DATOS_CONTRATOTYPE
            {
                CLAVE_CONTRATO = claveContratacion,
                IDENTIFICADORPFISICA = null,
                FECHA_INICIO_CTO = null
            };
        }

        /// <summary>
        /// Builds the basic-copy contract block, which carries the key together with the given
        /// physical-person identifier.
        /// </summary>
        private static DATOS_CONTRATOTYPECOPIABASICA GetDatosContrato(string claveContratacion, string identificadorFisica)
        {
            return new DATOS_CONTRATOTYPECOPIABASICA
            {
                CLAVE_CONTRATO = claveContratacion,
                ID_PFISICA = identificadorFisica
            };
        }
    }
}
