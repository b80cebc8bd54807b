/*
 * Builds two PDF documents and one XML file from labour contract data. Each PDF method copies a
 * PDF form template from an embedded resource and fills one copy per page group or per worker
 * through PdfStamper, writing each copy to its own temporary file. It then concatenates the
 * temporary files into the output path with PdfCopy, renaming form fields so that copies do not
 * share fields, and deletes the temporary files afterwards. The extension-period methods get their
 * records from ContratoTrabajoService.GetDatosProrrogaFromTrabajadores. The XML method builds a
 * PRORROGAS object graph from those records and serializes it in Latin-1.
 */
using iTextSharp.text.pdf;
using System;
using System.Linq;
using System.Collections.Generic;
using iTextSharp.text;
using System.IO;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System.Xml.Serialization;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        /// <summary>
        /// Writes one call-up form per block of up to twelve contracts into rutaCompleta and
        /// returns that path. Company data for every form comes only from the first item of datos.
        /// Worker rows come from the page groups of the same list.
        /// </summary>
        public string GenerarLlamamientoPdf(string rutaCompleta, IList<ContratoTrabajoDto> datos, string cultureCode = null)
        {
            /* Almacenamos la ruta del fichero de salida */
            string outputFileName = rutaCompleta;

            /* Recuperamos el fichero origen del pdf a partir del cual vamos a generar los anexos necesarios */
            string sourceFileName = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Comunicacion_Llamamiento.pdf");
            // Paths of the stamped temporary PDFs, in creation order; the merge step reads them in
            // this order and the cleanup loop deletes them.
            List<string> TempFiles = new List<string>();

            /* Calculamos cuántos anexos necesitamos generar para poder insertar todos los datos */
            int numAnexosCreate = (datos.Count() % 12 == 0) ? Math.Max(1, datos.Count() / 12) : (Int32)(datos.Count() / 12) + 1;

            /* Obtenemos datos de empresa */
            var DatosEmpresa = datos.FirstOrDefault();

            // The loop below indexes this list once per form with i < numAnexosCreate, so it needs
            // one group for each computed form.
            var datosPaginados = datos.ToList().SplitList<ContratoTrabajoDto>(12);
            // FirstOrDefault is null when datos is empty, and then no form is stamped. The merge
            // below still creates the output file, with no temporary files to copy.
            if (DatosEmpresa != null) {
                // Each pass stamps a fresh copy of the same template, so each form starts with
                // empty fields.
                for (int i = 0; i < numAnexosCreate; i++)
                {
                    /* Fichero temporal para almacenar el fichero generado */
                    string tempPdfFileName = string.Empty;

                    /* Reader */
                    PdfReader reader = null;

                    // The form index i is appended to the timestamp, so forms created within the
                    // same second still get different temporary file names.
                    tempPdfFileName = PdfHelper.GetTempFilePath("Llamamiento" + DateTime.Now.ToString("ddMMyyyyhhmmssmm") + i.ToString() + ".pdf");

                    // A static PdfReader flag, so setting it affects every reader opened
                    // afterwards in the process, not only this one.
                    PdfReader.AllowOpenWithFullPermissions = true;
                    // A new reader per form is needed because PdfStamper takes over the reader it
                    // is given. This reader is closed only after the stamper has been disposed.
                    reader = new PdfReader(sourceFileName);

                    /* Formulario final */
                    using (PdfStamper stamper = new PdfStamper(reader, new FileStream(tempPdfFileName, FileMode.Create)))
                    {
                        // The stamped file is declared as PDF 1.7. The merge step sets the same
                        // version on the combined output.
                        stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                        // Field names are those of the embedded template. A name that is not in
                        // the template is not written to the form.
                        AcroFields form = stamper.AcroFields;

                        /* Datos generales */
                        form.SetField("ID_EMPR", (DatosEmpresa.CifNif.Safe()));
                        // The Texto4 to Texto19 fields hold the company representative and
                        // address. The country and town lines write empty text when the related
                        // object is null.
                        form.SetField("Texto4", (DatosEmpresa.NombreRepresentanteEmpresa.Safe()));
                        form.SetField("Texto5", (DatosEmpresa.NifRepresentanteEmpresa.Safe()));
                        form.SetField("Texto6", (DatosEmpresa.CargoRepresentanteEmpresa.Safe()));
                        form.SetField("Texto7", (DatosEmpresa.RazonSocialEmpresa.Safe()));
                        form.SetField("Texto8", (DatosEmpresa.DomicilioSocialEmpresa.Safe()));
                        form.SetField("Texto9", (DatosEmpresa.PaisEmpresa != null ? DatosEmpresa.PaisEmpresa.Nombre.Safe() : string.Empty));
                        form.SetField("Texto10", (DatosEmpresa.PaisEmpresa != null ? DatosEmpresa.PaisEmpresa.Codigo.ToString() : string.Empty));
                        form.SetField("Texto13", (DatosEmpresa.PoblacionEmpresa != null ? DatosEmpresa.PoblacionEmpresa.Nombre.Safe() : string.Empty));
                        form.SetField("Texto14", (DatosEmpresa.PoblacionEmpresa != null ? DatosEmpresa.PoblacionEmpresa.Codigo.Safe() : string.Empty));
                        form.SetField("Texto19", (DatosEmpresa.CodigoPostalEmpresa.Safe()));
                        // Regimen is dereferenced without a null check, so the first record must
                        // have a regime set.
                        form.SetField("REG_CCC", DatosEmpresa.Regimen.CodigoSeguridadSocial.Safe());
                        // The Ccc string is cut into three consecutive fields at offsets 0, 2 and
                        // 9. For example, "28123456789" gives "28", "1234567" and "89".
                        form.SetField("PRV_CCC", DatosEmpresa.Ccc.Safe().SubstringSafe(0, 2));
                        form.SetField("NUM_CCC", DatosEmpresa.Ccc.Safe().SubstringSafe(2, 7));
                        form.SetField("DC_CCC", DatosEmpresa.Ccc.Safe().SubstringSafe(9, 2));
                        form.SetField("Texto3331", (DatosEmpresa.ActividadEconomica != null ? DatosEmpresa.ActividadEconomica.ToString().Safe() : string.Empty));
                        // Texto3441 is always written as empty text.
                        form.SetField("Texto3441", (string.Empty));

                        /* Datos centro de trabajo */
                        form.SetField("DEN_PAISCT", (DatosEmpresa.NacionalidadCentroTrabajo != null ? DatosEmpresa.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty));
                        form.SetField("COD_PAISCT", (DatosEmpresa.NacionalidadCentroTrabajo != null ? DatosEmpresa.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty));
                        form.SetField("DEN_MUNCT", (DatosEmpresa.PoblacionCentroTrabajo != null ? DatosEmpresa.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty));
                        form.SetField("COD_MUNCT", (DatosEmpresa.PoblacionCentroTrabajo != null ? DatosEmpresa.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty));
                        // ClausulasContrato is dereferenced directly, so the first record needs
                        // clauses; only the collective agreement inside them may be null.
                        form.SetField("Texto 26", (DatosEmpresa.ClausulasContrato.ConvenioColectivo != null ? DatosEmpresa.ClausulasContrato.ConvenioColectivo.Descripcion.Safe() : string.Empty));


                        // The numbered fields of the first worker row start at Texto46, because
                        // the counter is incremented before each use.
                        int countContrato = 45;

                        // Each contract fills five consecutive fields. Row one uses Texto46 to
                        // Texto50, row two Texto51 to Texto55, and a twelfth row ends at Texto105.
                        foreach (var dato in datosPaginados[i])
                        {
                            countContrato = countContrato + 1;
                            // The full name is laid out as first surname, second surname, given
                            // name. Trim removes the outer spaces left when a part is empty.
                            form.SetField("Texto" + countContrato.ToString(), (dato.PrimerApellido.Safe() + " " + dato.SegundoApellido.Safe() + " " + dato.Nombre.Safe()).Trim());
                            countContrato = countContrato + 1;
                            // PadLeft zero-fills to nine characters, so "1234567Z" becomes
                            // "01234567Z". DniNif is not passed through Safe here.
                            form.SetField("Texto" + countContrato.ToString(), dato.DniNif.PadLeft(9, '0'));
                            countContrato = countContrato + 1;
                            form.SetField("Texto" + countContrato.ToString(), dato.FechaInicioContrato.HasValue ? (dato.FechaInicioContrato.Value.ToString("dd/MM/yyyy")) : string.Empty);
                            countContrato = countContrato + 1;
                            form.SetField("Texto" + countContrato.ToString(), dato.FechaFinContrato.HasValue ? (dato.FechaFinContrato.Value.ToString("dd/MM/yyyy")) : string.Empty);
                            countContrato = countContrato + 1;
                            // The registration number of the earlier record is preferred when it
                            // is non-empty. Otherwise the contract's own number is used.
                            form.SetField("Texto" + countContrato.ToString(), (!string.IsNullOrEmpty(dato.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior)) ? dato.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : dato.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe());
                        }

                        // The place and date line uses the company town and today's date: day
                        // number, month name in the current culture's "MMMM" format, and year.
                        DateTime fechaActual = DateTime.Now;
                        form.SetField("Renglon18", (DatosEmpresa.PoblacionEmpresa != null ? DatosEmpresa.PoblacionEmpresa.Nombre.Safe() : string.Empty));
                        form.SetField("Renglon19", fechaActual.Day.ToString());
                        form.SetField("Renglon20", fechaActual.ToString("MMMM"));
                        form.SetField("Renglon21", fechaActual.Year.ToString());

                        // add an image                        
                        if (DatosEmpresa.FirmaEmpresa != null)
                        {
                            // The signature image is placed through PdfHelper using the template
                            // field "Firma_af_image". The field is left unchanged when the company
                            // has no signature.
                            PdfHelper.AddImage(stamper, form, "Firma_af_image", DatosEmpresa.FirmaEmpresa.Data);
                        }

                        // false keeps the fields editable in the stamped file, so the merge step
                        // can still rename them.
                        stamper.FormFlattening = false;
                    }

                    // tempPdfFileName is always set by this point, so each stamped file is
                    // registered and its reader closed.
                    if (!string.IsNullOrEmpty(tempPdfFileName))
                    {
                        TempFiles.Add(tempPdfFileName);

                        reader.Close();
                    }
                }
            }

            // The three using blocks dispose the copy writer, the document and then the stream, so
            // the file is complete before the temporary files are deleted.
            using (FileStream outputStream = new FileStream(outputFileName, FileMode.Create))
            using (Document document = new Document())
            using (PdfCopy pdf = new PdfCopy(document, outputStream))
            {
                document.Open();

                // As above, the static flag is set again before the temporary files are reopened.
                PdfReader.AllowOpenWithFullPermissions = true;
                PdfReader reader = null;
                PdfImportedPage page = null;

                // The suffix counter starts from the current tick count and is incremented before
                // each file, so every file gets a different suffix.
                var cont = DateTime.Now.Ticks;

                // Files are appended in list order, so the forms appear in the output in the same
                // order they were stamped.
                TempFiles.ForEach(file =>
                {
                    cont++;

                    reader = new PdfReader(file);

                    // Every template copy has the same field names. Appending the counter, for
                    // example Texto46 to Texto46_638...1, keeps PdfCopy from merging them into
                    // shared fields with one value. The names are copied with ToList before
                    // renaming because RenameField changes the collection.
                    foreach (var formName in reader.AcroFields.Fields.Keys.ToList())
                    {
                        reader.AcroFields.RenameField(formName, formName + "_" + cont.ToString());
                    }

                    /* Copiamos cada página del documento origen en el de destino */
                    for (int i = 0; i < reader.NumberOfPages; i++)
                    {
                        // PdfReader page numbers start at 1, hence i + 1.
                        page = pdf.GetImportedPage(reader, i + 1);
                        pdf.AddPage(page);
                    }

                    /* Indicamos la versión del formulario */
                    pdf.SetPdfVersion(PdfWriter.PdfVersion17);

                    /* Borramos el fichero de origen del contenido */
                    pdf.FreeReader(reader);

                    // FreeReader has already released what the copy held from this reader, so
                    // closing it here does not affect pages already written.
                    reader.Close();
                });

                // Closing the document ends the PDF before the output stream is disposed.
                document.Close();
            }

            foreach (string file in TempFiles)
            {
                // The temporary files are deleted only after the merged file has been written and
                // closed.
                PdfHelper.DeleteFile(file);
            }

            // Returns the same path the caller passed in.
            return (outputFileName);
        }
        /// <summary>
        /// Writes one extension-period notification per record returned for the given workers, each
        /// on its own template copy. It merges them into rutaCompleta and returns that path.
        /// </summary>
        public string GenerarNotificacionProrrogaPdf(System.Collections.Generic.List<Laboral.Application.Dto.Listados.TrabajadorListadoDto> trabajadores, string rutaCompleta, string cultureCode = null)
        {
            // The same service call feeds the XML method, so both outputs list the same records.
            var datos = ContratoTrabajoService.GetDatosProrrogaFromTrabajadores(trabajadores);
            /* Almacenamos la ruta del fichero de salida */
            string outputFileName = rutaCompleta;

            /* Recuperamos el fichero origen del pdf a partir del cual vamos a generar los anexos necesarios */
            string sourceFileName = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Notificacion_ProrrogaContrato.pdf");
            // A file is registered here before it is written. A record that fails while stamping
            // leaves a registered path that may be missing or incomplete.
            List<string> TempFiles = new List<string>();

            // No empty-list guard is needed in this loop; with no records the output is a document
            // with no copied pages.
            foreach (var dato in datos)
            {
                /* Fichero temporal para almacenar el fichero generado */
                string tempPdfFileName = PdfHelper.GetTempFilePath("Prorroga" + DateTime.Now.ToString("ddMMyyyyhhmmss") + dato.Id.ToString() + ".pdf");
                TempFiles.Add(tempPdfFileName);
                

                /* Reader */
                PdfReader.AllowOpenWithFullPermissions = true;
                // A fresh reader per record, because the stamper takes it over. It is closed after
                // the stamper has been disposed.
                PdfReader reader = new PdfReader(sourceFileName);
                /* Formulario final */
                using (PdfStamper stamper = new PdfStamper(reader, new FileStream(tempPdfFileName, FileMode.Create)))
                {
                    // Indicamos la versión del formulario
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    // The "Texto N" names with a space belong to this template, which numbers its
                    // fields differently from the call-up template.
                    AcroFields form = stamper.AcroFields;
                    
                    // Rellenamos los datos generales
                    form.SetField("Renglon1", ResourceProviderFactory.TranslateLabel(dato.TipoContrato.Value.ToString()));
                    form.SetField("ID_EMPR", dato.EmpresaNifCif.Safe());
                    form.SetField("Texto 1", dato.NombreRepresentanteEmpresa.Safe());
                    form.SetField("Texto 2", dato.NifRepresentanteEmpresa.Safe());
                    form.SetField("Texto 3", dato.CargoRepresentanteEmpresa.Safe());
                    form.SetField("Texto 4", dato.RazonSocialEmpresa.Safe());
                    form.SetField("Texto 5", dato.DomicilioSocialEmpresa.Safe());
                    form.SetField("Texto 6", (dato.PaisEmpresa != null ? dato.PaisEmpresa.Nombre.Safe() : string.Empty));
                    form.SetField("Texto 7", (dato.PaisEmpresa != null ? dato.PaisEmpresa.Codigo.ToString() : string.Empty));
                    form.SetField("Texto 8", (dato.PoblacionEmpresa != null ? dato.PoblacionEmpresa.Nombre.Safe() : string.Empty));
                    form.SetField("Texto 9", (dato.PoblacionEmpresa != null ? dato.PoblacionEmpresa.Codigo.Safe() : string.Empty));
                    form.SetField("Texto 10", dato.CodigoPostalEmpresa);
                    // Regimen must be set; the Ccc split matches the call-up form, at offsets 0, 2
                    // and 9.
                    form.SetField("REG_CCC", dato.Regimen.CodigoSeguridadSocial.Safe());
                    form.SetField("PRV_CCC", dato.Ccc.Safe().SubstringSafe(0, 2));
                    form.SetField("NUM_CCC", dato.Ccc.Safe().SubstringSafe(2,7));
                    form.SetField("DC_CCC", dato.Ccc.Safe().SubstringSafe(9, 2));
                    form.SetField("Texto 11", (dato.ActividadEconomica != null ? dato.ActividadEconomica.ToString() : string.Empty));
                    form.SetField("Texto34", string.Empty);
                    form.SetField("DEN_PAISCT", (dato.NacionalidadCentroTrabajo != null ? dato.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty));
                    form.SetField("COD_PAISCT", (dato.NacionalidadCentroTrabajo != null ? dato.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty));
                    form.SetField("DEN_MUNCT", (dato.PoblacionCentroTrabajo != null ? dato.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty));
                    form.SetField("COD_MUNCT", (dato.PoblacionCentroTrabajo != null ? dato.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty));

                    // Rellenamos los datos del trabajador
                    form.SetField("NOM_TRA", dato.Nombre.Safe());
                    form.SetField("APE1_TRA", dato.PrimerApellido.Safe());
                    form.SetField("APE2_TRA", dato.SegundoApellido.Safe());
                    // The worker NIF is zero-filled to nine characters, as in the call-up form.
                    // FechaNacimiento.Value on the next line requires a birth date.
                    form.SetField("NIFNIE_TRA", dato.NIF.PadLeft(9, '0'));
                    form.SetField("FX_NAC_TRA", dato.FechaNacimiento.Value.ToString("dd/MM/yyyy"));
                    // NAF is cut at offsets 0, 2 and 10. For example, "281234567890" gives "28",
                    // "12345678" and "90".
                    form.SetField("PRV_NASS", dato.NAF.Safe().SubstringSafe(0, 2));
                    form.SetField("NUM_NASS", dato.NAF.Safe().SubstringSafe(2, 8));
                    form.SetField("DC_NASS", dato.NAF.Safe().SubstringSafe(10, 2));
                    // The level name comes from GetTranslatedValue and the code from the enum's
                    // integer value. Both are left empty when no level is set.
                    form.SetField("DEN_NVFOR", (dato.NivelFormativo.HasValue) ? dato.NivelFormativo.Value.GetTranslatedValue(false ) : string.Empty);
                    form.SetField("COD_NVFOR", (dato.NivelFormativo.HasValue) ? ((int)dato.NivelFormativo.Value).ToString() : string.Empty);
                    form.SetField("DEN_NACTRA", dato.Nacionalidad.Safe());
                    form.SetField("COD_NACTRA", dato.NacionalidadCodigo.Safe());
                    form.SetField("DEN_MUNDO", dato.Poblacion.Safe());
                    form.SetField("COD_MUNDO", dato.PoblacionCodigo.Safe());
                    // The worker's home country is fixed to these two values and does not depend
                    // on the record.
                    form.SetField("DEN_PAISDO", "España");
                    form.SetField("COD_PAISDO", "724");
                    form.SetField("Texto 13", dato.NombreRepresentanteTrabajador.Safe());
                    form.SetField("Texto 14", dato.NifRepresentanteTrabajador.Safe());
                    form.SetField("Texto 15", dato.CargoRepresentanteTrabajador.Safe());

                    // Datos de la prórroga
                    form.SetField("Renglon6", dato.ServicioPublicoEmpleoCentro.Safe());
                    form.SetField("Renglon7", dato.NumeroProrroga.Safe());
                    form.SetField("Renglon8", dato.DuracionProrroga.ToString());
                    form.SetField("Renglon9", dato.FechaInicioProrrogaContrato.HasValue ? (dato.FechaInicioProrrogaContrato.Value.ToString("dd/MM/yyyy")) : string.Empty);
                    form.SetField("Renglon10", dato.FechaVencimientoProrrogaContrato.HasValue ? (dato.FechaVencimientoProrrogaContrato.Value.ToString("dd/MM/yyyy")) : string.Empty);
                    form.SetField("Renglon11", dato.FechaInicioContrato.ToString("dd/MM/yyyy"));
                    form.SetField("Renglon12", dato.DuracionContrato.HasValue? dato.DuracionContrato.Value.ToString(): string.Empty);
                    form.SetField("Renglon13", dato.ServicioPublicoEmpleo.Safe());
                    form.SetField("Renglon14", dato.FechaRegistro.HasValue ? (dato.FechaRegistro.Value.ToString("dd/MM/yyyy")) : string.Empty);
                    form.SetField("Renglon15", dato.NumeroRegistro);
                    // Accumulated time is shown only when months are above zero. For example, 5
                    // months and 3 days give "5 meses y 3 días", 5 months and 0 days give "5
                    // meses", and 0 months with 10 days give empty text.
                    form.SetField("Renglon17", dato.TiempoAcumuladoMeses > 0 ? (dato.TiempoAcumuladoMeses.ToString() + " meses" + (dato.TiempoAcumuladoDias > 0 ? " y " + dato.TiempoAcumuladoDias.ToString() + " días" : string.Empty)) : string.Empty);

                    // The date line uses the start of the extension when there is one, and today
                    // otherwise.
                    DateTime fechaActual = dato.FechaInicioProrrogaContrato.HasValue ? dato.FechaInicioProrrogaContrato.Value : DateTime.Now;
                    form.SetField("Renglon18", (dato.PoblacionEmpresa != null ? dato.PoblacionEmpresa.Nombre.Safe() : string.Empty));
                    form.SetField("Renglon19", fechaActual.Day.ToString());
                    form.SetField("Renglon20", fechaActual.ToString("MMMM"));
                    form.SetField("Renglon21", fechaActual.Year.ToString());

                    // add an image                        
                    if (dato.FirmaEmpresa != null)
                    {
                        // As in the call-up form, the company signature is added only when one
                        // exists.
                        PdfHelper.AddImage(stamper, form, "Firma_af_image", dato.FirmaEmpresa.Data);
                    }

                    // Fields stay editable so the merge step can rename them.
                    stamper.FormFlattening = false;
                }

                // Closed here, after the stamper using block has been disposed and the temporary
                // file finished.
                reader.Close();
            }

            // The merge works as in the call-up method: every temporary file is appended in order,
            // and then all of them are deleted.
            using (FileStream outputStream = new FileStream(outputFileName, FileMode.Create))
            using (Document document = new Document())
            using (PdfCopy pdf = new PdfCopy(document, outputStream))
            {
                document.Open();

                // The static reader flag is set again before the temporary files are reopened.
                PdfReader.AllowOpenWithFullPermissions = true;
                PdfReader reader = null;
                PdfImportedPage page = null;

                // The suffix starts at 0 and is incremented first, so the first file's fields end
                // in "_1", the second's in "_2", and so on.
                var cont = 0;

                TempFiles.ForEach(file =>
                {
                    cont++;

                    reader = new PdfReader(file);

                    // ToList takes a copy of the names before RenameField changes the field
                    // collection.
                    foreach (var formName in reader.AcroFields.Fields.Keys.ToList())
                    {
                        reader.AcroFields.RenameField(formName, formName + "_" + cont.ToString());
                    }

                    /* Copiamos cada página del documento origen en el de destino */
                    for (int i = 0; i < reader.NumberOfPages; i++)
                    {
                        // Page numbers in PdfReader start at 1.
                        page = pdf.GetImportedPage(reader, i + 1);
                        pdf.AddPage(page);
                    }

                    /* Indicamos la versión del formulario */
                    pdf.SetPdfVersion(PdfWriter.PdfVersion17);

                    /* Borramos el fichero de origen del contenido */
                    pdf.FreeReader(reader);

                    // Closed after FreeReader has detached it from the copy.
                    reader.Close();
                });

                // Closing the document ends the PDF before the output stream is disposed.
                document.Close();
            }

            foreach (string file in TempFiles)
            {
                // Deletion runs only after the merged file has been closed.
                PdfHelper.DeleteFile(file);
            }

            // The caller gets back the path it supplied.
            return (outputFileName);
        }
        /// <summary>
        /// Writes every extension-period record for the given workers as one PRORROGA_TIPO entry of
        /// a PRORROGAS document, saved to rutaCompleta.
        /// </summary>
        public void GenerarNotificacionProrrogaXML(List<Laboral.Application.Dto.Listados.TrabajadorListadoDto> trabajadores, string rutaCompleta)
        {
            // Same source as the PDF notification, so both list the same records in the same
            // order.
            var datos = ContratoTrabajoService.GetDatosProrrogaFromTrabajadores(trabajadores);

            /* Almacenamos la ruta del fichero de salida */
            string outputFileName = rutaCompleta;

            /* Inicializar Variables */
            XmlSerializer serializer = new XmlSerializer(typeof(Domain.XML.Contratos.PRORROGAS));
            // false overwrites any existing file, and the text is encoded as ISO-8859-1. The
            // writer is closed only after a successful serialize.
            TextWriter TextWriter = new StreamWriter(outputFileName, false, System.Text.Encoding.GetEncoding("ISO-8859-1"));//Latin1

            var xmlPRORROGAS = new Domain.XML.Contratos.PRORROGAS();
            var datosPRORROGAS = new List<Domain.XML.Contratos.PRORROGATIPOTYPE>();

            foreach (var dato in datos)
            {
                Domain.XML.Contratos.PRORROGATIPOTYPE prorroga = new Domain.XML.Contratos.PRORROGATIPOTYPE();

                // Only the NIF and CCC are filled in the company block.
                var datosEmpresa = new Domain.XML.Contratos.DATOS_EMPRESATYPE_2();

                var datosNIF = new Domain.XML.Contratos.CIFNIFTYPE
                {
                    CIF_NIF = dato.EmpresaNifCif
                };

                datosEmpresa.CIF_NIF_EMPRESA = datosNIF;
                // The regime code is zero-filled to four digits and prefixed to Ccc, then cut or
                // padded to exactly 15 characters. For example, "111" and "28123456789" give
                // "0111" + "28123456789" = "011128123456789".
                datosEmpresa.CCC = (dato.Regimen.CodigoSeguridadSocial.PadLeft(4, '0') + dato.Ccc).SubstringSafe(0, 15).PadLeft(15, '0');

                // The contract block for each entry comes from the service, keyed by the record's
                // registration number.
                var contrato = ContratoTrabajoService.GetDatosContrato(dato.NumeroRegistro, null);

                var datosGenerals = new Domain.XML.Contratos.DATOS_GENERALESPRORROGATYPE();
                // Both extension dates are read with .Value, so every record needs them. They are
                // written as yyyyMMdd, for example 20240315.
                datosGenerals.FECHA_INICIO = dato.FechaInicioProrrogaContrato.Value.ToString("yyyyMMdd");
                datosGenerals.FECHA_FIN = dato.FechaVencimientoProrrogaContrato.Value.ToString("yyyyMMdd");


                // The boolean indicators become "S" or "N"; discontinuity is the exception below.
                if (dato.IndicadorConvenioColectivo)
                    datosGenerals.INDICADOR_CONV_COL = "S";
                else
                    datosGenerals.INDICADOR_CONV_COL = "N";

                // Discontinuity is written as "I" when set and left null otherwise, not "N".
                if (dato.IndicadorDiscontinuidad)
                    datosGenerals.INDICADOR_DISCONTINUIDAD = "I";
                else
                    datosGenerals.INDICADOR_DISCONTINUIDAD = null;

                if (dato.IndicadorEmpresa)
                    datosGenerals.IND_EMPRESA_AAPP_UNIVERSIDAD = "S";
                else
                    datosGenerals.IND_EMPRESA_AAPP_UNIVERSIDAD = "N";

                if (dato.IndicadorAutorizacionDuracion)
                    datosGenerals.IND_PERIODO_AUTORIZA_DURACION = "S";
                else
                    datosGenerals.IND_PERIODO_AUTORIZA_DURACION = "N";


                prorroga.DATOS_EMPRESA = datosEmpresa;
                prorroga.DATOS_CONTRATO = contrato;
                prorroga.DATOS_GENERALES_PRORROGA = datosGenerals;
                // The additional-data and free-use blocks are set to null for every entry.
                prorroga.DATOS_ADICIONALES_PRORROGA = null;
                prorroga.DATOS_USOLIBRE_EMPRESA = null;

                datosPRORROGAS.Add(prorroga);
            }

            // The entries keep the order of the records from the service.
            xmlPRORROGAS.PRORROGA_TIPO = datosPRORROGAS.ToArray();

            var ns = new XmlSerializerNamespaces();
            // Registering an empty prefix for the empty namespace stops XmlSerializer from adding
            // its default xsi and xsd namespace declarations to the root element.
            ns.Add("", "");

            serializer.Serialize(TextWriter, xmlPRORROGAS, ns);
            // Closing flushes the serialized text to the file.
            TextWriter.Close();
            return;
        }
    }
}
