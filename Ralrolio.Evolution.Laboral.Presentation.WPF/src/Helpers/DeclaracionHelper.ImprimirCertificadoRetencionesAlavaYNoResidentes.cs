/*
 * Fills a regional withholding-certificate PDF form once for each entry the declaration service
 * returns, then merges the filled pages into one output file. Both methods take the same path:
 * copy an embedded form to a temporary file, stamp each entry's values into a fresh per-key copy,
 * collect those copies in a list, append page one of each to the destination with PdfCopy, and
 * delete the temporaries. Field names get the dictionary key appended, so every page keeps
 * distinct field names once merged. The methods differ in field set, in how amounts are formatted,
 * in how the signing date is chosen and in whether workers are sorted first.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class DeclaracionHelper
    {
        /// <summary>
        /// Builds one single-page certificate per entry returned by
        /// DeclaracionService.DictionaryCertificadosRetenciones, from the embedded regional form,
        /// and merges those pages into rutaFichero. Returns rutaFichero, or an empty string when
        /// the dictionary has no entries; in that case the temporary copy of the form is left on
        /// disk. When fecha is given, it is the signing date printed.
        /// </summary>
        public string ImprimirCertificadoRetencionesAlava(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaFichero, int ejercicio, DateTime? fecha)
        {
            //Ruta de acceso al fichero original del pdf.
            string rutaOriginal = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CertificadoRetencionesAlava.pdf");
            //Ruta de acceso al fichero destino del pdf.
            string tempPdfImprimir = PdfHelper.GetTempFilePath("CertificadoRetencionesAlava" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // AllowOpenWithFullPermissions is a static iTextSharp switch shared by the whole
            // process; it has to be set before any PdfReader below opens the template.
            PdfReader.AllowOpenWithFullPermissions = true;

            // Holds the per-entry temporary PDFs in creation order; that order becomes the page
            // order of the merged file, and the same list drives deletion afterwards.
            IList<string> ficherosTemporales = new List<string>();

            // Ordenar por CIF de empresa
            trabajadoresSeleccionados = trabajadoresSeleccionados.OrderBy(x => x.CifEmpresa);

            // The dictionary key is appended to temporary file names and to every field name, so
            // it must be usable inside a file path; dictionary keys are unique, which keeps both
            // names distinct per page.
            Dictionary<string, CertificadoRetencionesDto> dictionaryByEmpresa = DeclaracionService.DictionaryCertificadosRetenciones(trabajadoresSeleccionados, ejercicio);
            // Every iteration reads the same untouched template copy and writes to a new file, so
            // values from one entry never carry into the next.
            foreach (KeyValuePair<string, CertificadoRetencionesDto> a in dictionaryByEmpresa)
            {
                //Por cada certificado generaremos una hoja nueva para poder rellenarla
                string rutaOriginalNuevo = string.Empty;
                PdfReader readerAux = null;

                // The timestamp has one-second resolution and uses hh (12-hour), so several
                // entries in one run often share it; the appended key is what keeps the names
                // apart, for example stamp+KeyA.pdf and stamp+KeyB.pdf.
                rutaOriginalNuevo = PdfHelper.GetTempFilePath("CertificadoRetencionesAlava" + DateTime.Now.ToString("ddMMyyyyhhmmss") + a.Key + ".pdf");
                PdfReader.AllowOpenWithFullPermissions = true;
                // Each stamper needs its own reader, so one is opened over the template for every
                // entry.
                readerAux = new PdfReader(rutaOriginal);
                // Disposing the stamper at the end of the using block writes the filled PDF and
                // closes its FileStream; the file is complete only after the block exits, which is
                // why it is listed afterwards.
                using (PdfStamper stamper = new PdfStamper(readerAux, new FileStream(rutaOriginalNuevo, FileMode.Create)))//Aqui simplemente rellenamos los campos de nuestro pdf//Establecemos la version de pdf.
                {
                    // The version is set on the writer before any content is written, so the
                    // per-key file is written as PDF 1.7.
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                    AcroFields formFields = stamper.AcroFields;
                    // nameNif holds the same key as a.Key, so both suffix forms used below build
                    // matching field names.
                    String nameNif = a.Key.ToString();
                    // Each SetField call gets the template field name and that name with the key
                    // appended, followed by the value to write.
                    PdfHelper.SetField(formFields, "Ejercicio", "Ejercicio" + a.Key.ToString(), ejercicio.Safe());
                    PdfHelper.SetField(formFields, "NIF", "NIF" + a.Key.ToString(), a.Value.nifPerceptor.Safe());
                    PdfHelper.SetField(formFields, "ApellidosNombre", "ApellidosNombre" + a.Key.ToString(), a.Value.nombreCompletoPerceptor.Safe());
                    PdfHelper.SetField(formFields, "Provincia", "Provincia" + a.Key.ToString(), a.Value.ProvinciaTrabajador.Safe());

                    PdfHelper.SetField(formFields, "NIF2", "NIF2" + a.Key.ToString(), a.Value.nifEntidad.Safe());
                    PdfHelper.SetField(formFields, "ApellidosNombre_RazónSocial", "ApellidosNombre_RazónSocial" + a.Key.ToString(), a.Value.nombreCompletoEntidad.Safe());
                    PdfHelper.SetField(formFields, "Domicilio", "Domicilio" + a.Key.ToString(), a.Value.DomicilioEmpresa.Safe());
                    PdfHelper.SetField(formFields, "Provincia2", "Provincia2" + a.Key.ToString(), a.Value.ProvinciaEmpresa.Safe());
                    PdfHelper.SetField(formFields, "Teléfono", "Teléfono" + a.Key.ToString(), a.Value.TelefonoEmpresa.Safe());

                    // The place field of the signing line is filled with the company address.
                    PdfHelper.SetField(formFields, "En", "En" + a.Key.ToString(), a.Value.DomicilioEmpresa.Safe());
                    // fecha, when it has a value, replaces the day, month and year of today, as on the
                    // common form.
                    PdfHelper.SetField(formFields, "a", "a" + a.Key.ToString(), fecha.HasValue ? fecha.Value.Day.ToString() : a.Value.Dia.Safe());
                    // MonthName() writes the month as a name, while the day and year are plain
                    // numbers with no zero padding, e.g. day 5 is written as "5".
                    PdfHelper.SetField(formFields, "de", "de" + a.Key.ToString(), fecha.HasValue ? fecha.Value.MonthName() : a.Value.Mes.Safe());
                    PdfHelper.SetField(formFields, "año", "año" + a.Key.ToString(), fecha.HasValue ? fecha.Value.Year.ToString() : a.Value.Anyo.Safe());

                    // The image field is renamed before AddImage because AddImage is given the
                    // suffixed name; when FirmaEmpresa is null the field stays renamed but empty.
                    formFields.RenameField("Firma_af_image", "Firma_af_image" + nameNif);

                    if (a.Value.FirmaEmpresa != null)
                    {
                        PdfHelper.AddImage(stamper, formFields, "Firma_af_image" + nameNif, a.Value.FirmaEmpresa.Data);
                    }

                    //Importe integro perceprtor al que se le aplican las retenciones
                    //001    a) Retribuciones satisfechas por la propia entidad o pagadora.
                    PdfHelper.SetField(formFields, "ImporteRD", "ImporteRD" + nameNif, a.Value.ImporteIntegroSatisfecho.ToString());//+nifperceptor
                    PdfHelper.SetField(formFields, "RetenciónRD", "RetenciónRD" + nameNif, a.Value.RetencionesPracticadas.ToString());//+nifperceptor
                    PdfHelper.SetField(formFields, "ValoraciónEsp", "ValoraciónEsp" + nameNif, a.Value.Valoracion.ToString());
                    PdfHelper.SetField(formFields, "IngresosACuentaEfectuados", "IngresosACuentaEfectuados" + nameNif, a.Value.IngresosACuentaEfectuados.ToString());
                    PdfHelper.SetField(formFields, "IngrACuentaRepercutidos", "IngrACuentaRepercutidos" + nameNif, a.Value.IngresosACuentasRepercutidos.ToString());
                    PdfHelper.SetField(formFields, "GastosDeducibles", "GastosDeducibles" + nameNif, a.Value.ImporteGastosDeducibles.ToString());
                    PdfHelper.SetField(formFields, "DietasGastosViajes", "DietasGastosViaje" + nameNif, a.Value.DietasExentas.ToString());
                    PdfHelper.SetField(formFields, "IndemnizacionesDespidoCese", "IndemnizacionesDespidoCese" + nameNif, a.Value.IndemnizacionDespido.ToString());
                    PdfHelper.SetField(formFields, "OtrasPercepcionesExentas", "OtrasPercepcionesExentas" + nameNif, a.Value.RentasExentasIRPF190.ToString());


                    // The numbered Devengo, Valoración and Retención groups map one-to-one to the
                    // DTO's numbered sets 1 to 4, one form row per set.
                    PdfHelper.SetField(formFields, "Devengo", "Devengo" + nameNif, a.Value.EjercicioDeDevengo1.ToString());
                    PdfHelper.SetField(formFields, "Valoración", "Valoración" + nameNif, a.Value.ImporteIntegroSatisfecho1.ToString());
                    PdfHelper.SetField(formFields, "Retención", "Retención" + nameNif, a.Value.RetencionesPracticadas1.ToString());

                    PdfHelper.SetField(formFields, "Devengo2", "Devengo2" + nameNif, a.Value.EjercicioDeDevengo2.ToString());
                    PdfHelper.SetField(formFields, "Valoración2", "Valoración2" + nameNif, a.Value.ImporteIntegroSatisfecho2.ToString());
                    PdfHelper.SetField(formFields, "Retención2", "Retención2" + nameNif, a.Value.RetencionesPracticadas2.ToString());

                    PdfHelper.SetField(formFields, "Devengo3", "Devengo3" + nameNif, a.Value.EjercicioDeDevengo3.ToString());
                    PdfHelper.SetField(formFields, "Valoración3", "Valoración3" + nameNif, a.Value.ImporteIntegroSatisfecho3.ToString());
                    PdfHelper.SetField(formFields, "Retención3", "Retención3" + nameNif, a.Value.RetencionesPracticadas3.ToString());

                    PdfHelper.SetField(formFields, "Devengo4", "Devengo4" + nameNif, a.Value.EjercicioDeDevengo4.ToString());
                    PdfHelper.SetField(formFields, "Valoración4", "Valoración4" + nameNif, a.Value.ImporteIntegroSatisfecho4.ToString());
                    PdfHelper.SetField(formFields, "Retención4", "Retención4" + nameNif, a.Value.RetencionesPracticadas4.ToString());
                    // The ImporteValoración and RetenciónIngresoACta fields take their values from
                    // the AP, AAG and Art95 variants and from set 1 of the DTO.
                    PdfHelper.SetField(formFields, "ImporteValoración2", "ImporteValoración2" + nameNif, a.Value.ImporteIntegroSatisfechoAP.ToString());
                    PdfHelper.SetField(formFields, "ImporteValoración3", "ImporteValoración3" + nameNif, a.Value.ImporteIntegroSatisfechoAAG.ToString());
                    PdfHelper.SetField(formFields, "ImporteValoración4", "ImporteValoración4" + nameNif, a.Value.ImporteIntegroSatisfechoArt95.ToString());
                    PdfHelper.SetField(formFields, "ImporteValoración5", "ImporteValoración5" + nameNif, a.Value.ImporteIntegroSatisfecho1.ToString());
                    PdfHelper.SetField(formFields, "RetenciónIngresoACta2", "RetenciónIngresoACta2" + nameNif, a.Value.IngresosACuentaEfectuadosAP.ToString());
                    PdfHelper.SetField(formFields, "RetenciónIngresoACta3", "RetenciónIngresoACta3" + nameNif, a.Value.IngresosACuentaEfectuadosAAG.ToString());
                    PdfHelper.SetField(formFields, "RetenciónIngresoACta4", "RetenciónIngresoACta4" + nameNif, a.Value.IngresosACuentaEfectuadosArt95.ToString());
                    PdfHelper.SetField(formFields, "ImporteValoración6", "ImporteValoración6" + nameNif, a.Value.ImporteIntegroSatisfecho1.ToString());
                    PdfHelper.SetField(formFields, "ImporteValoración7", "ImporteValoración7" + nameNif, a.Value.ImporteIntegroSatisfecho1.ToString());
                    PdfHelper.SetField(formFields, "RetenciónIngresoACta5", "RetenciónIngresoACta5" + nameNif, a.Value.IngresosACuentaEfectuadosAAG.ToString());
                    PdfHelper.SetField(formFields, "RetenciónIngresoACta6", "RetenciónIngresoACta6" + nameNif, a.Value.IngresosACuentaEfectuadosArt95.ToString());
                }//fin using

                // The reader on the template is closed only after the stamper is done with it;
                // every path added here becomes one merge input.
                if (!string.IsNullOrEmpty(rutaOriginalNuevo))
                {
                    ficherosTemporales.Add(rutaOriginalNuevo);
                    readerAux.Close();
                }
            }
            // With no entries the merge is skipped, rutaFichero is neither created nor
            // overwritten, and an empty string is returned.
            if (ficherosTemporales != null && ficherosTemporales.Count > 0)
            {
                try
                {
                    PdfImportedPage page = null;
                    // FileMode.Create truncates an existing file at rutaFichero, so earlier
                    // contents are replaced, not appended to.
                    using (FileStream stream = new FileStream(rutaFichero, FileMode.Create))
                    {
                        using (Document doc = new Document())
                        {
                            using (PdfCopy copy = new PdfCopy(doc, stream))
                            {
                                // The document must be open before PdfCopy accepts pages; PdfCopy
                                // writes straight into the stream.
                                doc.Open();
                                foreach (string fichero in ficherosTemporales)
                                {
                                    PdfReader reader = new PdfReader(fichero);
                                    string nif = reader.AcroFields.Fields.ToList()[0].Key.Replace("NIF", "");
                                    // Only page 1 of each filled form is imported, so each entry
                                    // adds exactly one page to the result.
                                    page = copy.GetImportedPage(reader, 1);
                                    copy.AddPage(page);
                                    // FreeReader writes out and releases what was imported from
                                    // this reader, which keeps memory flat as entries grow;
                                    // closing the reader then frees the file for deletion.
                                    copy.FreeReader(reader);
                                    reader.Close();
                                }
                                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                                // Closing the document finishes the merged PDF before the using
                                // blocks dispose the copy and the stream.
                                doc.Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any merge failure is rethrown here, so the deletions below run only after a
                    // successful merge and the temporary files stay on disk otherwise.
                    throw ex;
                }
                // The per-entry files are deleted only once every reader on them has been closed
                // inside the merge loop.
                foreach (string ficheroEliminar in ficherosTemporales)
                {
                    PdfHelper.DeleteFile(ficheroEliminar);
                }
                PdfHelper.DeleteFile(tempPdfImprimir);
                // The template copy is deleted last, after every reader opened on it has been
                // closed.
                PdfHelper.DeleteFile(rutaOriginal);
                return rutaFichero;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same fill-and-merge flow as the regional certificate, but workers are not sorted, there
        /// is no signing-date override, the exercise and dates come from each DTO, and amounts are
        /// passed through Redondear before Safe.
        /// </summary>
        public string ImprimirCertificadoRetencionesNoResidentes(IEnumerable<TrabajadorListadoDto> trabajadoresSeleccionados, string rutaFichero, int ejercicio)
        {
            //Ruta de acceso al fichero original del pdf.
            string rutaOriginal = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CertificadoRetencionesNoResidentes.pdf");
            //Ruta de acceso al fichero destino del pdf.
            string tempPdfImprimir = PdfHelper.GetTempFilePath("CertificadoRetencionesNoResidentes" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader.AllowOpenWithFullPermissions = true;
            // nameNif is declared outside the loop and overwritten on each iteration, so it always
            // holds the key of the entry being stamped.
            string nameNif = string.Empty;
            IList<string> ficherosTemporales = new List<string>();
            // Entries are filled in the order the dictionary enumerates them, and that order
            // becomes the page order.
            Dictionary<string, CertificadoRetencionesNoResidentesDto> dictionaryByEmpresa = DeclaracionService.DictionaryCertificadosNoResidentes(trabajadoresSeleccionados, ejercicio);
            foreach (KeyValuePair<string, CertificadoRetencionesNoResidentesDto> item in dictionaryByEmpresa)
            {
                //Por cada certificado generaremos un pdf para su perceptor

                string rutaOriginalNuevo = string.Empty;
                PdfReader readerAux = null;

                // The appended key keeps per-entry file names distinct even when every entry in
                // the run shares the same second-resolution timestamp.
                rutaOriginalNuevo = PdfHelper.GetTempFilePath("CertificadoRetencionesNoResidentes" + DateTime.Now.ToString("ddMMyyyyhhmmss") + item.Key + ".pdf");
                PdfReader.AllowOpenWithFullPermissions = true;
                // A fresh reader over the unmodified template is opened for each entry, as in the
                // regional method.
                readerAux = new PdfReader(rutaOriginal);

                //Aqui simplemente rellenamos los campos de nuestro pdf
                using (PdfStamper stamper = new PdfStamper(readerAux, new FileStream(rutaOriginalNuevo, FileMode.Create)))
                {
                    //Establecemos la version de pdf.
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                    //Establecemos los campos del fichero origen en una variable
                    AcroFields formFields = stamper.AcroFields;

                    //Generamos el nombre del campo nif
                    nameNif = item.Key.ToString();

                    // The exercise comes from the DTO; the ejercicio parameter is only passed on
                    // to the service.
                    PdfHelper.SetField(formFields, "ejercicio", "ejercicio" + item.Key.ToString(), item.Value.Ejercicio.Safe());

                    PdfHelper.SetField(formFields, "fecha_ini", "fecha_ini" + item.Key.ToString(), item.Value.FechaInicio.Safe());
                    PdfHelper.SetField(formFields, "fecha_fin", "fecha_fin" + item.Key.ToString(), item.Value.FechaFinalizacion.Safe());
                    PdfHelper.SetField(formFields, "NIF", "NIF" + item.Key.ToString(), item.Value.NifPerceptor.Safe());
                    PdfHelper.SetField(formFields, "apellidosnombre_razonsocial", "apellidosnombre_razonsocial" + item.Key.ToString(), item.Value.NombrePerceptor.Safe());

                    PdfHelper.SetField(formFields, "NIF2", "NIF2" + item.Key.ToString(), item.Value.NifPagador.Safe());
                    PdfHelper.SetField(formFields, "apellidosnombre_razonsocial2", "apellidosnombre_razonsocial2" + item.Key.ToString(), item.Value.NombrePagador.Safe());

                    // The address is split across separate template fields for street type, street
                    // name, number, staircase, floor and door.
                    PdfHelper.SetField(formFields, "tipovia", "tipovia" + item.Key.ToString(), item.Value.Calle.Safe());
                    PdfHelper.SetField(formFields, "nombrevia", "nombrevia" + item.Key.ToString(), item.Value.ViaPublica.Safe());
                    PdfHelper.SetField(formFields, "numero", "numero" + item.Key.ToString(), item.Value.Numero.Safe());
                    PdfHelper.SetField(formFields, "escalera", "escalera" + item.Key.ToString(), item.Value.Esc.Safe());
                    PdfHelper.SetField(formFields, "piso", "piso" + item.Key.ToString(), item.Value.Piso.Safe());
                    PdfHelper.SetField(formFields, "puerta", "puerta" + item.Key.ToString(), item.Value.Prta.Safe());
                    PdfHelper.SetField(formFields, "telefono", "telefono" + item.Key.ToString(), item.Value.Telefono.Safe());
                    PdfHelper.SetField(formFields, "municipio", "municipio" + item.Key.ToString(), item.Value.Municipio.Safe());

                    PdfHelper.SetField(formFields, "provincia", "provincia" + item.Key.ToString(), item.Value.Provincia.Safe());
                    PdfHelper.SetField(formFields, "CP", "CP" + item.Key.ToString(), item.Value.CodigoPostal.Safe());

                    // Amounts are rounded with Redondear before Safe turns them into field text,
                    // unlike the regional form, which writes them unrounded.
                    PdfHelper.SetField(formFields, "retenciones", "retenciones" + item.Key.ToString(), item.Value.Retenciones.Redondear().Safe());
                    PdfHelper.SetField(formFields, "importeintegro", "importeintegro" + item.Key.ToString(), item.Value.ImporteIntegro.Redondear().Safe());
                    PdfHelper.SetField(formFields, "ingresosacuenta", "ingresosacuenta" + item.Key.ToString(), item.Value.IngresosACuenta.Redondear().Safe());
                    PdfHelper.SetField(formFields, "valoracion", "valoracion" + item.Key.ToString(), item.Value.Valoracion.Redondear().Safe());
                    // Filing date, tax agency and receipt number are taken as stored in the DTO.
                    PdfHelper.SetField(formFields, "fechapresentacion", "fechapresentacion" + item.Key.ToString(), item.Value.FechaPresentacion.Safe());
                    PdfHelper.SetField(formFields, "agenciatributaria", "agenciatributaria" + item.Key.ToString(), item.Value.AgenciaTributaria.Safe());
                    PdfHelper.SetField(formFields, "numerojustificante", "numerojustificante" + item.Key.ToString(), item.Value.NumeroJustificante.Safe());

                    PdfHelper.SetField(formFields, "poblacion", "poblacion" + item.Key.ToString(), item.Value.Ciudad.Safe());
                    // Signing day, month and year come from the DTO; this method has no date
                    // parameter to override them.
                    PdfHelper.SetField(formFields, "dia", "dia" + item.Key.ToString(), item.Value.Dia.Safe());
                    PdfHelper.SetField(formFields, "mes", "mes" + item.Key.ToString(), item.Value.Mes.Safe());
                    PdfHelper.SetField(formFields, "año", "año" + item.Key.ToString(), item.Value.Anyo.Safe());
                    PdfHelper.SetField(formFields, "firmaempresa", "firmaempresa" + item.Key.ToString(), item.Value.Firma.Safe());

                    // Renaming before AddImage matters because the image is placed by the suffixed
                    // name; with no FirmaEmpresa the renamed field is left empty.
                    formFields.RenameField("Firma_af_image", "Firma_af_image" + nameNif);

                    if (item.Value.FirmaEmpresa != null)
                    {
                        PdfHelper.AddImage(stamper, formFields, "Firma_af_image" + nameNif, item.Value.FirmaEmpresa.Data);
                    }
                    // With flattening off, the filled fields stay interactive, and thanks to the
                    // key suffixes each page's fields remain separately editable in the merged
                    // file.
                    stamper.FormFlattening = false;
                }//fin using

                // Closes the template reader and queues the finished per-entry file for the merge.
                if (!string.IsNullOrEmpty(rutaOriginalNuevo))
                {
                    ficherosTemporales.Add(rutaOriginalNuevo);
                    readerAux.Close();
                }
            }

            // No entries means no merged file is written and an empty string is returned.
            if (ficherosTemporales != null && ficherosTemporales.Count > 0)
            {
                try
                {
                    PdfImportedPage page = null;
                    // An existing file at rutaFichero is overwritten by FileMode.Create.
                    using (FileStream stream = new FileStream(rutaFichero, FileMode.Create))
                    {
                        using (Document doc = new Document())
                        {
                            using (PdfCopy copy = new PdfCopy(doc, stream))
                            {
                                // The document must be open before pages are added through
                                // PdfCopy.
                                doc.Open();
                                foreach (string fichero in ficherosTemporales)
                                {
                                    PdfReader reader = new PdfReader(fichero);
                                    string nif = reader.AcroFields.Fields.ToList()[0].Key.Replace("NIF", "");
                                    // Only the first page of each filled form is copied, giving
                                    // one page per entry.
                                    page = copy.GetImportedPage(reader, 1);
                                    copy.AddPage(page);
                                    // The reader's imported data is released and the reader closed
                                    // before the next file is read, so memory does not grow with
                                    // the number of entries.
                                    copy.FreeReader(reader);
                                    reader.Close();
                                }
                                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                                // Closing the document completes the merged PDF before the stream
                                // is disposed.
                                doc.Close();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure propagates to the caller and the cleanup below is skipped, so
                    // temporary files remain after an error.
                    throw ex;
                }
                foreach (string ficheroEliminar in ficherosTemporales)
                {
                    // Per-entry files are removed only after the merge has closed all readers on
                    // them.
                    PdfHelper.DeleteFile(ficheroEliminar);
                }
                PdfHelper.DeleteFile(tempPdfImprimir);
                // The template copy goes last, once no reader still holds it.
                PdfHelper.DeleteFile(rutaOriginal);
                return rutaFichero;
            }
            return string.Empty;
        }
    }
}
