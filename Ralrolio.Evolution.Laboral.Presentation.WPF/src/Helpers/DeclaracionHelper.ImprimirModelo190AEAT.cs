/*
 * Builds a printable Modelo 190 PDF for one declarant and returns the path it was written to. If
 * the DTO carries a PDF URL, that PDF is downloaded to the output path and nothing else happens.
 * Otherwise a template taken from an embedded resource is filled twice over. Its first page gets
 * the declarant summary, and one extra copy of its second page is made for every two perceptor
 * records. Each copy's fields are renamed with a per-page suffix. The summary page and all detail
 * pages are then merged into the output file with PdfCopy.
 */
using Ralrolio.Core.Infraestructure.Utils;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class DeclaracionHelper
    {
        /// <summary>
        /// Writes into the directory and returns the full path of the final file. As a side effect
        /// it replaces modelo.Registros with a copy sorted by NIF, so the caller's DTO sees the
        /// sorted order afterwards.
        /// </summary>
        private string ImprimirModelo190AEAT(Evolution.Application.Dto.Declaraciones.Modelo190Dto modelo, string directorio)
        {
            // Extracts the blank form from the embedded resource into a temp file. That same
            // template file is read once for the summary page and again for every detail page, and
            // it is deleted only at the very end.
            var tempoPdf = Evolution.Application.Helpers.PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo190.pdf");
            // Holds the stamped summary form, page 1 of which becomes the first page of the
            // output. The timestamp in the name keeps repeated runs from overwriting each other's
            // temp files.
            var tempFile = Evolution.Application.Helpers.PdfHelper.GetTempFilePath("Modelo190" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            // This static iTextSharp flag lets PdfReader open a PDF that has an owner password and
            // modify it. It affects every PdfReader in the process, not only this one.
            PdfReader.AllowOpenWithFullPermissions = true;

            // The file name takes the form "{NifCif}_-0A_{Ejercicio}.190.pdf". The last format
            // argument already contains ".pdf", so the name has two dotted parts after the
            // exercise.
            var nombreArchivo = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, "-0A", modelo.Ejercicio, "190.pdf");

            //Se guarda en el directorio deseado
            nombreArchivo = Path.Combine(directorio, nombreArchivo);

            //Si tiene URL del PDF se descarga directamente
            if (!string.IsNullOrEmpty(modelo.UrlPdf))
            {
                // A PDF that already exists is fetched using the certificate selected by the
                // presenter's CIF and written to the output path. The early return skips all form
                // filling and merging.
                Core.Application.Helpers.FileHelper.DownloadFileWithCert(modelo.UrlPdf, modelo.CifPresentador, nombreArchivo);                
                return nombreArchivo;
            }
            //Relleno los campos del formulario
            PdfReader.AllowOpenWithFullPermissions = true;
            // This reader is only used by the summary stamper below and is closed once the stamper
            // has been disposed.
            PdfReader pdfReader = new PdfReader(tempoPdf);

            // Disposing the stamper writes the filled form to tempFile and closes the FileStream.
            // The summary file is therefore complete before it is read back for merging.
            using (var pdfStamper = new PdfStamper(pdfReader, new FileStream(tempFile, FileMode.Create)))
            {
                // The summary copy, the detail copies and the merged output are all written as PDF
                // 1.7.
                pdfStamper.Writer.SetPdfVersion(iTextSharp.text.pdf.PdfWriter.PdfVersion17);

                AcroFields pdfFormFields = pdfStamper.AcroFields;

                // The top section of page 1 identifies the declarant, the exercise, the receipt
                // number and the contact person.
                pdfFormFields.SetField("NIF", modelo.NifCif.ToString());

                // Writes surname(s), then a space, then the name.
                pdfFormFields.SetField("Apellidos y nombre, denominación o razón social", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());
                pdfFormFields.SetField("Ejercicio", modelo.Ejercicio.ToString());
                pdfFormFields.SetField("Nº justificante", modelo.Justificante.Safe());
                pdfFormFields.SetField("Apellidos y nombre", modelo.NombrePersonaContacto.Safe());
                pdfFormFields.SetField("Teléfono", modelo.TelefonoPersonaContacto.Safe());
                pdfFormFields.SetField("Correo electrónico", modelo.EmailPersonaContacto.Safe());

                // The Complementaria and Sustitutiva checkboxes are set to "1" only when the flag
                // is true. Otherwise they keep the template's default state.
                if (modelo.Complementaria)
                {
                    pdfFormFields.SetField("Complementaria", "1");
                }

                if (modelo.Sustitutiva)
                {
                    pdfFormFields.SetField("Sustitutiva", "1");
                }

                // This field is set whether or not the declaration is complementary or
                // substitutive.
                pdfFormFields.SetField("Nº declaración anterior", modelo.JustificanteDeclaracionAnterior.Safe());
                // These totals come straight from the DTO and are not recomputed from Registros.
                // Amounts go through Redondear before being converted to text.
                pdfFormFields.SetField("Nº total percepciones", modelo.TotalPerceptores.ToString());
                pdfFormFields.SetField("Importe total percepciones", modelo.TotalPercepciones.Redondear().ToString());
                pdfFormFields.SetField("Importe total retenciones e ingresos", modelo.TotalRetenciones.Redondear().ToString());

                // The company is looked up by NIF and exercise. Only its tax-address town and its
                // signature image are used.
                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                pdfFormFields.SetField("Población", empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe());

                // The signature date is the machine's current date. "MMMM" gives the full month
                // name in the current culture, so the month is written as a word.
                pdfFormFields.SetField("Día", DateTime.Now.ToString("dd"));
                pdfFormFields.SetField("Mes", DateTime.Now.ToString("MMMM"));
                pdfFormFields.SetField("Año", DateTime.Now.ToString("yyyy"));

                // The signature field is emptied first. When the company has a stored signature
                // image, it is then placed via the "Firma_af_image" field.
                pdfFormFields.SetField("Firma", string.Empty);

                if (empresa.Empresa.Firma != null)
                {
                    Evolution.Application.Helpers.PdfHelper.AddImage(pdfStamper, pdfFormFields, "Firma_af_image", empresa.Empresa.Firma.Data);
                }

                // The form is not flattened, so the fields stay live in the output.
                pdfStamper.FormFlattening = false;
            }

            // fill1 is the number of detail pages to produce, at two records per page, rounded up.
            int fill1;

            // For example, 4 records give 4/2 = 2 pages, and 5 records give 5/2 + 1 = 3 pages,
            // with the second slot on the last page left blank. With 0 records, no detail pages
            // are made and the output contains only the summary page.
            if (modelo.Registros.Count() % 2 == 0)
            {
                fill1 = modelo.Registros.Count() / 2;
            }
            else
            {
                fill1 = (modelo.Registros.Count() / 2) + 1;
            }

            // This reader is no longer needed once the summary stamper has been disposed above.
            pdfReader.Close();
            // Collects the temp paths of the detail forms in page order. The merge step below
            // walks this list in that order.
            IList<string> tempFiles = new List<string>();

            // p1 is the running index into the sorted records. It is shared across all pages and
            // goes up by 2 per page, so page k shows records 2k and 2k+1.
            int p1 = 0;

            // Sorting happens after fill1 is computed, and the count is unchanged, so the page
            // count still holds. Records appear in ascending NIF order across the detail pages.
            modelo.Registros = new ObservableCollection<Evolution.Application.Dto.Declaraciones.RegistroModeloDto>(modelo.Registros.OrderBy(x => x.NIF));

            // Inside the body, j1 is temporarily overwritten with the field-name suffix. It is put
            // back from f1 at the end of each pass so the loop counter keeps stepping 0, 1, 2 and
            // so on.
            for (int j1 = 0; j1 < fill1; j1++)
            {
                // f1 keeps the real page index while j1 holds the suffix.
                int f1 = j1;

                // Every field on a page gets the page index appended. The second record's fields
                // also end in "2", so the raw index could rebuild a name used on another page. For
                // example, "NIF perceptor" + "2" on page 2 gives "NIF perceptor22", which equals
                // "NIF perceptor" + page 22. The indexes 2, 3, 20–29, 33, 222 and 333 are
                // therefore mapped to large, distinct numbers, and every other index gets a
                // leading 1.
                if (j1 == 2)
                {
                    j1 = 8888;
                }
                if (j1 == 3)
                {
                    j1 = 9999;
                }
                if (j1 == 33)
                {
                    j1 = 99999;
                }
                if (j1 == 222)
                {
                    j1 = 888888;
                }
                if (j1 == 333)
                {
                    j1 = 999999;
                }
                // For example, index 25 becomes 7802, and 20–29 map to 7797–7806.
                if (j1 >= 20 && j1 < 30)
                {
                    j1 = 7777 + j1;
                }
                // Only indexes that none of the checks above remapped get here. For example, index
                // 0 becomes 10, 7 becomes 17 and 14 becomes 114.
                if (j1 == f1)
                {
                    j1 = int.Parse("1" + f1);
                }

                // The temp file name uses the suffix rather than the page index, so each page of
                // one run gets its own file.
                var tempFormFiller = Evolution.Application.Helpers.PdfHelper.GetTempFilePath("Modelo190_" + j1.ToString() + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                PdfReader.AllowOpenWithFullPermissions = true;
                // Each page starts from a fresh read of the untouched template. Renames and values
                // from earlier pages therefore never carry over, and the base field names are
                // always present to be renamed.
                var pdfReader2 = new PdfReader(tempoPdf);
                // Disposing this stamper writes the page's form to tempFormFiller before the path
                // is added to tempFiles.
                using (var pdfStamper = new PdfStamper(pdfReader2, new FileStream(tempFormFiller, FileMode.Create)))
                {
                    pdfStamper.Writer.SetPdfVersion(iTextSharp.text.pdf.PdfWriter.PdfVersion17);
                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    #region Confecciono repetidos

                    // The header fields repeated on each detail page are renamed with the page
                    // suffix. In the merged PDF, fields with the same name would otherwise share
                    // one value, so every page would show the same data. Renaming has to come
                    // before SetField, because after the rename only the new name exists.
                    pdfFormFields.RenameField("NIF declarante", "NIF declarante" + j1.ToString());
                    pdfFormFields.SetField("NIF declarante" + j1.ToString(), modelo.NifCif.Safe());

                    pdfFormFields.RenameField("Ejercicio interior", "Ejercicio interior" + j1.ToString());
                    pdfFormFields.SetField("Ejercicio interior" + j1.ToString(), modelo.Ejercicio.ToString());

                    pdfFormFields.RenameField("Nº justificante interior", "Nº justificante interior" + j1.ToString());
                    pdfFormFields.SetField("Nº justificante interior" + j1.ToString(), modelo.Justificante.Safe());

                    // The template's detail page has two record slots. Slot 1 uses the plain field
                    // names and slot 2 uses the same names ending in "2", and the page suffix is
                    // added after that. For example, on page 0 slot 2 becomes "NIF perceptor210".
                    for (int registro = 1; registro <= 2; registro++)
                    {
                        // When the records run out, the slot's fields are neither renamed nor
                        // filled. This happens only in the second slot of the last page when the
                        // count is odd.
                        if (modelo.Registros.Count > p1)
                        {
                            // Every field in the slot follows the same two steps: rename base+slot
                            // to base+slot+suffix, then set it from record p1.
                            pdfFormFields.RenameField("NIF perceptor" + (registro == 1 ? string.Empty : registro.ToString()), "NIF perceptor" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("NIF perceptor" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].NIF.Safe());

                            pdfFormFields.RenameField("NIF representante legal" + (registro == 1 ? string.Empty : registro.ToString()), "NIF representante legal" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("NIF representante legal" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].NifRepresentante.Safe());

                            pdfFormFields.RenameField("Apellidos y nombre perceptor o denominación entidad" + (registro == 1 ? string.Empty : registro.ToString()), "Apellidos y nombre perceptor o denominación entidad" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Apellidos y nombre perceptor o denominación entidad" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].NombreCompleto.Safe());

                            pdfFormFields.RenameField("Provincia" + (registro == 1 ? string.Empty : registro.ToString()), "Provincia" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Provincia" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].CodigoProvincia.Safe());

                            pdfFormFields.RenameField("Clave" + (registro == 1 ? string.Empty : registro.ToString()), "Clave" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Clave" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].Clave.Safe());

                            pdfFormFields.RenameField("Subclave" + (registro == 1 ? string.Empty : registro.ToString()), "Subclave" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Subclave" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].Subclave.Safe());

                            pdfFormFields.RenameField("Dinerarias" + (registro == 1 ? string.Empty : registro.ToString()), "Dinerarias" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            // Money amounts are rounded with Redondear before being turned into
                            // text. Non-money values are written with a plain ToString.
                            pdfFormFields.SetField("Dinerarias" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].Percepcion.Redondear().ToString());

                            pdfFormFields.RenameField("Valoración" + (registro == 1 ? string.Empty : registro.ToString()), "Valoración" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Valoración" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].Valoracion.Redondear().ToString());

                            pdfFormFields.RenameField("Dinerarias ILT" + (registro == 1 ? string.Empty : registro.ToString()), "Dinerarias ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Dinerarias ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ILTPercepcion.Redondear().ToString());

                            pdfFormFields.RenameField("Valoración ILT" + (registro == 1 ? string.Empty : registro.ToString()), "Valoración ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Valoración ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ILTValoracion.Redondear().ToString());

                            pdfFormFields.RenameField("Retenciones practicadas" + (registro == 1 ? string.Empty : registro.ToString()), "Retenciones practicadas" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Retenciones practicadas" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].Retenciones.Redondear().ToString());

                            pdfFormFields.RenameField("Ingresos a cuenta efectuados" + (registro == 1 ? string.Empty : registro.ToString()), "Ingresos a cuenta efectuados" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ingresos a cuenta efectuados" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].IngresoACuenta.Redondear().ToString());

                            pdfFormFields.RenameField("Retenciones practicadas ILT" + (registro == 1 ? string.Empty : registro.ToString()), "Retenciones practicadas ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Retenciones practicadas ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ILTRetenciones.Redondear().ToString());

                            pdfFormFields.RenameField("Ingresos a cuenta efectuados ILT" + (registro == 1 ? string.Empty : registro.ToString()), "Ingresos a cuenta efectuados ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ingresos a cuenta efectuados ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ILTIngresoACuenta.Redondear().ToString());

                            pdfFormFields.RenameField("Ingresos a cuenta repercutidos" + (registro == 1 ? string.Empty : registro.ToString()), "Ingresos a cuenta repercutidos" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ingresos a cuenta repercutidos" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].IngresoACuentaRepercutido.Redondear().ToString());

                            pdfFormFields.RenameField("Ingresos a cuenta repercutidos ILT" + (registro == 1 ? string.Empty : registro.ToString()), "Ingresos a cuenta repercutidos ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ingresos a cuenta repercutidos ILT" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ILTIngresoACuentaRepercutido.Redondear().ToString());

                            pdfFormFields.RenameField("Ejercicio devengo" + (registro == 1 ? string.Empty : registro.ToString()), "Ejercicio devengo" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ejercicio devengo" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].EjercicioDevengo.ToString());

                            pdfFormFields.RenameField("Ceuta o Melilla" + (registro == 1 ? string.Empty : registro.ToString()), "Ceuta o Melilla" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            // Booleans are written as "1" or "0" for this field and for the other
                            // yes/no fields below.
                            pdfFormFields.SetField("Ceuta o Melilla" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].CeutaOMelilla ? "1" : "0");

                            pdfFormFields.RenameField("Año nacimiento perceptor" + (registro == 1 ? string.Empty : registro.ToString()), "Año nacimiento perceptor" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Año nacimiento perceptor" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AnyoNacimiento.ToString());

                            pdfFormFields.RenameField("Situación familiar" + (registro == 1 ? string.Empty : registro.ToString()), "Situación familiar" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Situación familiar" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].SituacionFamiliar.ToString());

                            pdfFormFields.RenameField("NIF cónyuge" + (registro == 1 ? string.Empty : registro.ToString()), "NIF cónyuge" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("NIF cónyuge" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].NifConyuge.Safe());

                            pdfFormFields.RenameField("Discapacidad perceptor" + (registro == 1 ? string.Empty : registro.ToString()), "Discapacidad perceptor" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Discapacidad perceptor" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].Discapacidad.ToString());

                            pdfFormFields.RenameField("Contrato o relación" + (registro == 1 ? string.Empty : registro.ToString()), "Contrato o relación" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Contrato o relación" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].TipoContrato.ToString());

                            pdfFormFields.RenameField("Movilidad geográfica" + (registro == 1 ? string.Empty : registro.ToString()), "Movilidad geográfica" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Movilidad geográfica" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].MovilidadGeografica ? "1" : "0");

                            pdfFormFields.RenameField("Reducciones aplicables" + (registro == 1 ? string.Empty : registro.ToString()), "Reducciones aplicables" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Reducciones aplicables" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ReduccionesAplicables.Redondear().ToString());

                            pdfFormFields.RenameField("Gastos deducibles" + (registro == 1 ? string.Empty : registro.ToString()), "Gastos deducibles" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Gastos deducibles" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].GastosDeducibles.Redondear().ToString());

                            pdfFormFields.RenameField("Pensiones compensatorias" + (registro == 1 ? string.Empty : registro.ToString()), "Pensiones compensatorias" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Pensiones compensatorias" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].PensionesCompensatorias.Redondear().ToString());

                            pdfFormFields.RenameField("Anualidades por alimentos" + (registro == 1 ? string.Empty : registro.ToString()), "Anualidades por alimentos" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Anualidades por alimentos" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AnualidadesPorAlimentos.Redondear().ToString());

                            pdfFormFields.RenameField("Adquisición o rehabilitación vivienda habitual" + (registro == 1 ? string.Empty : registro.ToString()), "Adquisición o rehabilitación vivienda habitual" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Adquisición o rehabilitación vivienda habitual" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].PrestamoVivienda ? "1" : "0");

                            // The descendant and ascendant groups each come as a pair. "total" is
                            // filled from the plain count property and "entero" from the matching
                            // ...Entero/PorEntero property.
                            pdfFormFields.RenameField("Hijos <3 total" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos <3 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos <3 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesMenos3.ToString());

                            pdfFormFields.RenameField("Hijos <3 entero" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos <3 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos <3 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesMenos3PorEntero.ToString());

                            pdfFormFields.RenameField("Hijos Resto total" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos Resto total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos Resto total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesMas3.ToString());

                            pdfFormFields.RenameField("Hijos Resto entero" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos Resto entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos Resto entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesMas3PorEntero.ToString());

                            pdfFormFields.RenameField("Hijo 1" + (registro == 1 ? string.Empty : registro.ToString()), "Hijo 1" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijo 1" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ComputoHijo1.ToString());

                            pdfFormFields.RenameField("Hijo 2" + (registro == 1 ? string.Empty : registro.ToString()), "Hijo 2" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijo 2" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ComputoHijo2.ToString());

                            pdfFormFields.RenameField("Hijo 3" + (registro == 1 ? string.Empty : registro.ToString()), "Hijo 3" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijo 3" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].ComputoHijo3.ToString());

                            pdfFormFields.RenameField("Hijos >33<65 total" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos >33<65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos >33<65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesDisc33_65.ToString());

                            pdfFormFields.RenameField("Hijos >33<65 entero" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos >33<65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos >33<65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesDisc33_65Entero.ToString());

                            pdfFormFields.RenameField("Hijos MovRed total" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos MovRed total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos MovRed total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesDisc33_65MovRed.ToString());

                            pdfFormFields.RenameField("Hijos MovRed entero" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos MovRed entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos MovRed entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesDisc33_65MovRedEntero.ToString());

                            pdfFormFields.RenameField("Hijos >65 entero" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos >65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos >65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesDiscMas65Entero.ToString());

                            pdfFormFields.RenameField("Hijos >65 total" + (registro == 1 ? string.Empty : registro.ToString()), "Hijos >65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Hijos >65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].DescendientesDiscMas65.ToString());

                            pdfFormFields.RenameField("Ascendientes <75 años total" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes <75 años total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes <75 años total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesMenos75.ToString());

                            pdfFormFields.RenameField("Ascendientes <75 años entero" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes <75 años entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes <75 años entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesMenos75Entero.ToString());

                            pdfFormFields.RenameField("Ascendientes >75 años total" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes >75 años total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes >75 años total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesMas75.ToString());

                            pdfFormFields.RenameField("Ascendientes >75 años entero" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes >75 años entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes >75 años entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesMas75Entero.ToString());

                            pdfFormFields.RenameField("Ascendientes >33<65 total" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes >33<65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes >33<65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesDisc33_65.ToString());

                            pdfFormFields.RenameField("Ascendientes >33<65 entero" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes >33<65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes >33<65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesDisc33_65Entero.ToString());

                            pdfFormFields.RenameField("Ascendientes MovRed total" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes MovRed total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes MovRed total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesDisc33_65MovRed.ToString());

                            pdfFormFields.RenameField("Ascendientes MovRed entero" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes MovRed entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes MovRed entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesDisc33_65MovRedEntero.ToString());

                            pdfFormFields.RenameField("Ascendientes >65 total" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes >65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes >65 total" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesDiscMas65.ToString());

                            pdfFormFields.RenameField("Ascendientes >65 entero" + (registro == 1 ? string.Empty : registro.ToString()), "Ascendientes >65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString());
                            pdfFormFields.SetField("Ascendientes >65 entero" + (registro == 1 ? string.Empty : registro.ToString()) + j1.ToString(), modelo.Registros[p1].AscendientesDiscMas65Entero.ToString());

                        }
                        // p1 goes up even when the slot was left empty, so the record index always
                        // equals 2 * page + slot - 1.
                        p1++;
                    }

                    #endregion

                    // The detail fields are also left live, not flattened.
                    pdfStamper.FormFlattening = false;
                }

                // Added in page order so the merge loop appends the detail pages in ascending NIF
                // order.
                tempFiles.Add(tempFormFiller);
                pdfReader2.Close();

                // Puts the loop counter back so that j1++ moves on to the next real page index.
                // Without this, the loop would jump to the remapped value (for example 8888) and
                // end early.
                j1 = f1;
            }

            PdfImportedPage pages = null;
            // The stamped summary file is read back so its first page can be copied.
            var pdfReader3 = new PdfReader(tempFile);

            // FileMode.Create overwrites any existing file with the same name in the target
            // directory.
            using (var fos = new FileStream(nombreArchivo, FileMode.Create))
            {
                using (Document document = new Document())
                {
                    using (PdfCopy pdfCopy = new PdfCopy(document, fos))
                    {
                        // The document must be open before PdfCopy can add pages.
                        document.Open();
                        // Only page 1 is taken from the summary file.
                        pages = pdfCopy.GetImportedPage(pdfReader3, 1);
                        pdfCopy.AddPage(pages);

                        foreach (var page in tempFiles)
                        {
                            var partialReader = new PdfReader(page);

                            // Only page 2 of each detail file is used, so each copy contributes
                            // one page holding its two renamed record slots.
                            pages = pdfCopy.GetImportedPage(partialReader, 2);
                            pdfCopy.AddPage(pages);

                            // The partial reader can be closed right after AddPage because its
                            // page has already been imported into the copy.
                            partialReader.Close();
                        }
                        pdfCopy.SetPdfVersion(iTextSharp.text.pdf.PdfWriter.PdfVersion17);
                        // Releases the summary reader's imported data from the copy before the
                        // document is closed.
                        pdfCopy.FreeReader(pdfReader3);
                        document.Close();
                    }
                }
            }

            // Closed after the using blocks, once the output has been fully written.
            pdfReader3.Close();
            // Deletes the template temp file extracted at the start.
            Evolution.Application.Helpers.PdfHelper.DeleteFile(tempoPdf);

            // The same path shape is returned whether the file was downloaded or built here.
            return nombreArchivo;
        }
    }
}
