/*
 * Fills the Modelo 296 and Modelo 145 PDF form templates, read from embedded report resources,
 * with iTextSharp and joins the stamped pages into one PDF in a given directory. For Modelo 296, a
 * ready-made PDF is downloaded when the model carries a URL. Otherwise a summary page is stamped
 * once, and a fresh copy of the template is stamped for each group of three records. Each detail
 * copy's field names get a page-specific suffix, then page 1 of the summary and page 2 of every
 * detail copy are concatenated. For Modelo 145, the single-worker overload builds one listing row
 * from the worker, the ficha and lookups through EmpresaLaboralService, then hands it to the list
 * overload. That overload stamps one temporary document per worker through CrearModelo145 and
 * copies each one's first page into the output.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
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
        /// Returns the path of the finished PDF in directorio, which is either downloaded or
        /// assembled from stamped template pages. The template must have at least two pages: page 1
        /// holds the summary and page 2 holds three recipient slots.
        /// </summary>
        public string ImprimirModelo296AEAT(Modelo296Dto modelo, string directorio)
        {

            // The embedded template is copied to a temporary file so that PdfReader can open it by
            // path. The same file is reopened once for the summary page and once for every detail
            // page.
            var sourceFileName296 = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo296.pdf");
            // The stamped summary page is written to this temporary file, and the merge step reads
            // it back later.
            string fullFileName = PdfHelper.GetTempFilePath("Modelo296" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            PdfReader.AllowOpenWithFullPermissions = true;

            // The output name joins the declarant NIF, the literal "-0A" and the fiscal year. For
            // example, NIF B123 and year 2020 give "B123_-0A_2020.296.pdf".
            string name = $"{modelo.NifCif}_{"-0A"}_{modelo.Ejercicio}.{"296.pdf"}";
            name = Path.Combine(directorio, name);
            // A model with a URL is not stamped at all. The file is downloaded with the
            // presenter's CIF straight to the final name and returned early.
            if (!string.IsNullOrEmpty(modelo.UrlPdf))
            {
                FileHelper.DownloadFileWithCert(modelo.UrlPdf, modelo.CifPresentador, name);
                return name;

            }
            else
            {
                PdfReader.AllowOpenWithFullPermissions = true;
                // open the reader
                PdfReader reader = new PdfReader(sourceFileName296);

                // The stamper has to be disposed before reader.Close() further down, so the
                // summary file is complete when it is reopened for merging.
                using (PdfStamper pdfStamperTemp = new PdfStamper(reader, new FileStream(fullFileName, FileMode.Create)))
                {
                    pdfStamperTemp.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    AcroFields pdfFormFields = pdfStamperTemp.AcroFields;
                    // set form pdfFormFields
                    pdfFormFields.SetField("NIF", modelo.NifCif.Safe().ToString());
                    pdfFormFields.SetField("telefono", modelo.TelefonoPersonaContacto.Safe().ToString());
                    pdfFormFields.SetField("apellidosnombre_razonsocial0", $"{modelo.Apellidos.Safe()} {modelo.Nombre.Safe()}");
                    pdfFormFields.SetField("NIFrepresentante0", modelo.NifCifRepresentante.Safe().ToString());

                    pdfFormFields.SetField("ejercicio", modelo.Ejercicio.ToString());
                    pdfFormFields.SetField("modalidad", "soporte");

                    // These checks all write to the same "complementaria" field, so the last
                    // SetField that runs sets the value. A Sustitutiva model therefore ends up
                    // with "sustitutiva" even if Complementaria is also true.
                    if (modelo.Complementaria)
                    {
                        pdfFormFields.SetField("complementaria", "compl1");
                    }

                    if (modelo.Complementaria)
                    {
                        pdfFormFields.SetField("complementaria", "compl2");
                    }

                    if (modelo.Sustitutiva)
                    {
                        pdfFormFields.SetField("complementaria", "sustitutiva");
                    }

                    pdfFormFields.SetField("declaracionanterior", modelo.JustificanteDeclaracionAnterior.Safe());
                    pdfFormFields.SetField("totalperceptores", modelo.TotalPerceptores.ToString());
                    // The summary totals are taken as given from the model, not added up from the
                    // records. The detail-page totals further down are summed separately.
                    pdfFormFields.SetField("base", modelo.TotalBaseRetenciones.Redondear().ToString());
                    pdfFormFields.SetField("retencioneseingresos0", modelo.TotalRetenciones.Redondear().ToString());
                    pdfFormFields.SetField("ingresados", modelo.TotalRetencionesIngresados.Redondear().ToString());

                    pdfFormFields.SetField("fecha", System.DateTime.Now.ToShortDateString());
                    // Company data is fetched by the declarant NIF and fiscal year. The signer
                    // name and position are left blank when there is no main-centre
                    // representative.
                    EmpresaLaboralDto empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                    pdfFormFields.SetField("firmado", empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.NombreCompleto.Safe() : string.Empty);
                    pdfFormFields.SetField("cargo", empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.Cargo.Safe() : string.Empty);
                    // The signature image is placed only when the company has one stored. The
                    // "Firma_af_image" field stays empty otherwise.
                    if (empresa.Empresa.Firma != null)
                    {
                        PdfHelper.AddImage(pdfStamperTemp, pdfFormFields, "Firma_af_image", empresa.Empresa.Firma.Data);
                    }

                    // Leaving flattening off keeps the fields editable in the output, which is why
                    // fields on different pages need distinct names.
                    pdfStamperTemp.FormFlattening = false;
                }

                // The page count is the record count divided by 3, rounded up. For example, 7
                // records give 7 / 3 = 2 with remainder 1, so 3 pages, and 6 records give exactly
                // 2. With no records there are no detail pages, and only the summary is output.
                int numDocumentos;
                if (modelo.Registros.Count() % 3 == 0)
                {
                    numDocumentos = modelo.Registros.Count() / 3;
                }
                else
                {
                    numDocumentos = (modelo.Registros.Count() / 3) + 1;
                }
                reader.Close();
                IList<string> documentoTemporalList = new List<string>();
                int indiceRegistro = 0;
                // The records are sorted by NIF before they are placed on pages, and the sorted
                // collection replaces the caller's Registros.
                modelo.Registros = new ObservableCollection<RegistroModeloDto>(modelo.Registros.OrderBy(x => x.NIF));

                // indiceRegistro carries on across passes, so each pass takes the next three
                // records in NIF order.
                for (int i = 0; i < numDocumentos; i++)
                {
                    var indiceActual = i;
                    // The working-page index is given a leading digit 1 before it is used as a
                    // suffix for file names and renamed fields; the
                    // original index is kept in indiceActual and restored at the end of each pass,
                    // so the loop still runs exactly numDocumentos times.
                    if (i == 2) { i = 8888; }
                    if (i == 3) { i = 9999; }
                    if (i == 22) { i = 88888; }
                    if (i == 33) { i = 99999; }
                    if (i == 222) { i = 888888; }
                    if (i == 333) { i = 999999; }
                    // Worked example: indiceActual 0 gives suffix 10, 1 gives 11, and 12 gives
                    // 112. The suffix always starts with 1. Slot 2 and slot 3 names carry a "2" or
                    // "3" before the suffix. So a slot 1 name can never match a slot 2 or slot 3
                    // name from any page.
                    i = int.Parse("1" + indiceActual);
                    // temporary path for each iTextSharp working document. Each loop adds a new working document to list
                    string fullFileName2 = PdfHelper.GetTempFilePath("Modelo296_" + i + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                    PdfReader.AllowOpenWithFullPermissions = true;
                    // Each pass opens a fresh copy of the template, so the field names it renames
                    // are the template's original, unsuffixed ones.
                    PdfReader readerTemp = new PdfReader(sourceFileName296);

                    using (PdfStamper pdfStamperTemp = new PdfStamper(readerTemp, new FileStream(fullFileName2, FileMode.Create)))
                    {
                        pdfStamperTemp.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                        AcroFields pdfFormFields = pdfStamperTemp.AcroFields;
                        // The header fields are renamed with the page suffix and then filled with
                        // the declarant NIF, fiscal year and receipt number.
                        pdfFormFields.RenameField("NIFdeclarante", "NIFdeclarante" + i);
                        pdfFormFields.SetField("NIFdeclarante" + i, modelo.NifCif.Safe());
                        pdfFormFields.RenameField("ejercicio2", "ejercicio2" + i);
                        pdfFormFields.SetField("ejercicio2" + i, modelo.Ejercicio.ToString());
                        // Both sheet-number fields receive the same Justificante value.
                        pdfFormFields.RenameField("nºhoja", "nºhoja" + i);
                        pdfFormFields.SetField("nºhoja" + i, modelo.Justificante.Safe());
                        pdfFormFields.RenameField("nºhoja2", "nºhoja2" + i);
                        pdfFormFields.SetField("nºhoja2" + i, modelo.Justificante.Safe());
                        // These running totals cover only the records placed on this page.
                        decimal baseImponible296 = 0;
                        decimal baseRetencion296 = 0;
                        // The three slots are always visited. A slot with no record left keeps its
                        // template field names and values, but indiceRegistro still advances.
                        for (int j = 1; j <= 3; j++)
                        {
                            if (modelo.Registros.Count > indiceRegistro)
                            {
                                // For the first recipient slot on a page the template field has no
                                // number suffix, and for slots 2 and 3 it ends in "2" or "3"; the
                                // page suffix is then appended. Example: on page 1 (suffix 11),
                                // slot 2 becomes "NIFperceptor211".
                                pdfFormFields.RenameField("NIFperceptor" + (j == 1 ? string.Empty : j.ToString()), "NIFperceptor" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("NIFperceptor" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].NIF.Safe());
                                // The representative's field takes an underscore too, since the
                                // summary page already holds "NIFrepresentante0".
                                pdfFormFields.RenameField("NIFrepresentante" + (j == 1 ? string.Empty : j.ToString()), "NIFrepresentante_" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("NIFrepresentante_" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].NifRepresentante.Safe());
                                pdfFormFields.RenameField("f/j" + (j == 1 ? string.Empty : j.ToString()), "f/j" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("f/j" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].FisicaJuridica.Safe());
                                pdfFormFields.RenameField("apellidosnombre_razonsocial" + (j == 1 ? string.Empty : j.ToString()), "apellidosnombre_razonsocial_" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("apellidosnombre_razonsocial_" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].NombreCompleto.Safe());
                                pdfFormFields.RenameField("fechadevengo" + (j == 1 ? string.Empty : j.ToString()), "fechadevengo" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("fechadevengo" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].FechaDevengo.SafeString());
                                pdfFormFields.RenameField("naturaleza" + (j == 1 ? string.Empty : j.ToString()), "naturaleza" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("naturaleza" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Naturaleza.Safe());
                                pdfFormFields.RenameField("clave" + (j == 1 ? string.Empty : j.ToString()), "clave" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("clave" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Clave.Safe());
                                pdfFormFields.RenameField("subclave" + (j == 1 ? string.Empty : j.ToString()), "subclave" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("subclave" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Subclave.Safe());
                                pdfFormFields.RenameField("base2" + (j == 1 ? string.Empty : j.ToString()), "base2" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("base2" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Percepcion.Redondear().ToString());
                                pdfFormFields.RenameField("%retencion" + (j == 1 ? string.Empty : j.ToString()), "%retencion" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("%retencion" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].PorcentajeIRPF.Redondear().ToString());
                                pdfFormFields.RenameField("retencioneseingresos" + (j == 1 ? string.Empty : j.ToString()), "retencioneseingresos_" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("retencioneseingresos_" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Retenciones.Redondear().ToString());
                                // The totals add up the same rounded amounts that are written into
                                // the rows, so a page total equals the sum of its visible values.
                                baseImponible296 = baseImponible296 + modelo.Registros[indiceRegistro].Percepcion.Redondear();
                                baseRetencion296 = baseRetencion296 + modelo.Registros[indiceRegistro].Retenciones.Redondear();
                                pdfFormFields.RenameField("mediador" + (j == 1 ? string.Empty : j.ToString()), "mediador" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("mediador" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Mediador.Safe());

                                pdfFormFields.RenameField("codigo" + (j == 1 ? string.Empty : j.ToString()), "codigo" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("codigo" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Codigo.SafeString());
                                pdfFormFields.RenameField("codigoemisor" + (j == 1 ? string.Empty : j.ToString()), "codigoemisor" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("codigoemisor" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].CodigoEmisor.Safe());
                                pdfFormFields.RenameField("pago" + (j == 1 ? string.Empty : j.ToString()), "pago" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("pago" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Pago.SafeString());

                                pdfFormFields.RenameField("tipocodigo" + (j == 1 ? string.Empty : j.ToString()), "tipocodigo" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("tipocodigo" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].TipoCodigo.Safe());
                                pdfFormFields.RenameField("codcuentavalores" + (j == 1 ? string.Empty : j.ToString()), "codcuentavalores" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("codcuentavalores" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].CodigoCuentaValores.Safe());
                                pdfFormFields.RenameField("PTE" + (j == 1 ? string.Empty : j.ToString()), "PTE" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("PTE" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Pendiente.Safe());
                                pdfFormFields.RenameField("ejercdevengo" + (j == 1 ? string.Empty : j.ToString()), "ejercdevengo" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("ejercdevengo" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].EjercicioDevengo.SafeString());

                                pdfFormFields.RenameField("domicilio" + (j == 1 ? string.Empty : j.ToString()), "domicilio" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("domicilio" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Domicilio.Safe());
                                pdfFormFields.RenameField("datosadicionalesdomicilio" + (j == 1 ? string.Empty : j.ToString()), "datosadicionalesdomicilio" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("datosadicionalesdomicilio" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].ComplementoDomicilio.Safe());
                                pdfFormFields.RenameField("poblacion" + (j == 1 ? string.Empty : j.ToString()), "poblacion" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("poblacion" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Poblacion.Safe());
                                pdfFormFields.RenameField("provincia" + (j == 1 ? string.Empty : j.ToString()), "provincia" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("provincia" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].Provincia.Safe());
                                pdfFormFields.RenameField("CP" + (j == 1 ? string.Empty : j.ToString()), "CP" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("CP" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].CodigoPostal.Safe());
                                pdfFormFields.RenameField("cpais" + (j == 1 ? string.Empty : j.ToString()), "cpais" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("cpais" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].CodigoPais.Safe());
                                pdfFormFields.RenameField("NIFpais" + (j == 1 ? string.Empty : j.ToString()), "NIFpais" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("NIFpais" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].NifPaisResidencia.Safe());
                                pdfFormFields.RenameField("fechanacimiento" + (j == 1 ? string.Empty : j.ToString()), "fechanacimiento" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("fechanacimiento" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].FechaNacimiento.SafeString());
                                pdfFormFields.RenameField("ciudadnacimiento" + (j == 1 ? string.Empty : j.ToString()), "ciudadnacimiento" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("ciudadnacimiento" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].CiudadNacimiento.Safe());
                                pdfFormFields.RenameField("paisnacimiento" + (j == 1 ? string.Empty : j.ToString()), "paisnacimiento" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("paisnacimiento" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].CodigoPaisNacimiento.Safe());

                                pdfFormFields.RenameField("paisresidencia" + (j == 1 ? string.Empty : j.ToString()), "paisresidencia" + (j == 1 ? string.Empty : j.ToString()) + i);
                                pdfFormFields.SetField("paisresidencia" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[indiceRegistro].PaisResidenciaFiscal.Safe());
                            }
                            // The index advances by one per slot, even for an empty one, so after
                            // pass n it equals 3 × (n + 1).
                            indiceRegistro++;
                        }
                        // The page totals are written into the renamed total fields of the detail
                        // page.
                        pdfFormFields.RenameField("baseretencioneseingresos", "baseretencioneseingresos" + i);
                        pdfFormFields.SetField("baseretencioneseingresos" + i, baseImponible296.ToString());
                        pdfFormFields.RenameField("retencioneseingresosacuenta", "retencioneseingresosacuenta" + i);
                        pdfFormFields.SetField("retencioneseingresosacuenta" + i, baseRetencion296.ToString());

                        pdfStamperTemp.FormFlattening = false;
                    }
                    // The temporary detail files are collected in page order, and that order is
                    // the merge order.
                    documentoTemporalList.Add(fullFileName2);
                    readerTemp.Close();
                    // Either branch sets i back to indiceActual, so the loop's i++ moves on to the
                    // next page index.
                    if (i == 8888 || i == 88888 || i == 888888 || i == 9999 || i == 99999 || i == 999999)
                    {
                        i = indiceActual;
                        continue;
                    }
                    i = indiceActual;
                }

                PdfImportedPage page = null;
                // The stamped summary file is reopened here so that its first page can be copied
                // as the cover.
                PdfReader readerPortada = new PdfReader(fullFileName);
                using (var fs = new FileStream(name, FileMode.Create))
                {
                    using (var document = new Document())
                    {
                        using (var copy = new PdfCopy(document, fs))
                        {
                            document.Open();
                            // The summary comes from page 1 of the stamped cover file.
                            page = copy.GetImportedPage(readerPortada, 1);
                            copy.AddPage(page);
                            foreach (var documentFind in documentoTemporalList)
                            {
                                var readerHoja = new PdfReader(documentFind);
                                // Only page 2 of each detail copy is imported, which is the page
                                // holding the recipient slots stamped in the loop.
                                page = copy.GetImportedPage(readerHoja, 2);
                                copy.AddPage(page);
                                readerHoja.Close();
                            }

                            copy.SetPdfVersion(PdfWriter.PdfVersion17);
                            // FreeReader writes out the cover reader's remaining data to the copy
                            // before the document closes.
                            copy.FreeReader(readerPortada);
                            document.Close();
                        }
                    }
                }
                readerPortada.Close();
                // The temporary template copy is deleted only after the last reader that uses it
                // has been closed.
                PdfHelper.DeleteFile(sourceFileName296);
            }
            return name;
        }

        /// <summary>
        /// Wraps one worker into a single-item list and delegates to the list overload, so it
        /// returns that overload's output path.
        /// </summary>
        public string ImprimirModelo145(TrabajadorDto trabajadorDto, FichaDto fichaDto, string directorio)
        {
            var trabajadoresSelected = new List<TrabajadorListadoDto>();
            // The representative is looked up by the ficha's work-centre id. A missing
            // representative leaves RepresentanteCentro as an empty string.
            RepresentanteDto representanteCentro = EmpresaLaboralService.GetRepresentanteCentro(fichaDto.DatosIdentificacion.CentroTrabajo.Id);
            // The town printed as PoblacionCentro comes from the company's fiscal address, not
            // from the work centre. It is left empty when the address or its town is missing.
            var domicilioFiscal = EmpresaLaboralService.GetDomicilioFiscalEmpresa(trabajadorDto.Empresa.Empresa.Id);
            var nombreLocalidadConDomicilioFiscal =
                domicilioFiscal != null && domicilioFiscal.Poblacion != null ? domicilioFiscal.Poblacion.Nombre.Safe() : string.Empty;

            var trabajadorListadoDto = new TrabajadorListadoDto
            {
                NifCif = trabajadorDto.NifCif,
                PoblacionTrabajador = fichaDto.DatosIdentificacion.Domicilio.PoblacionNombre,
                FechaNacimiento = trabajadorDto.FechaNacimiento,
                PoblacionCentro = nombreLocalidadConDomicilioFiscal,
                NombreEmpresa = trabajadorDto.Empresa.Empresa.GetRazonSocialPersonaJuridica(),
                RepresentanteCentro = representanteCentro != null ? representanteCentro.NombreCompleto : string.Empty,
                Nombre = trabajadorDto.Nombre,
                Apellido = trabajadorDto.Apellido,
                SegundoApellido = trabajadorDto.SegundoApellido,
                NombreCentro = fichaDto.DatosIdentificacion.CentroTrabajo.Nombre,
                CifEmpresa = trabajadorDto.Empresa.Empresa.NifCif
            };

            trabajadoresSelected.Add(trabajadorListadoDto);            
            // No advisor-file path or date is passed, so the list overload builds its own output
            // name in directorio.
            return ImprimirModelo145(trabajadoresSelected, directorio);
        }

        /// <summary>
        /// Produces a single PDF with one page per worker in list order and returns its path. When
        /// rutaFicheroAsesorDesk is given, that path replaces the generated one, and directorio is
        /// then used only by CrearModelo145.
        /// </summary>
        public string ImprimirModelo145(IList<TrabajadorListadoDto> trabajadoresSelected, string directorio, string rutaFicheroAsesorDesk = null, DateTime? selectedFecha = null)
        {
            // The template is copied out of the embedded resources once and then shared by every
            // CrearModelo145 call.
            var sourceFileName = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo145.pdf");
            var fileNameTemp = PdfHelper.GetTempFilePath("Modelo145" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // In .NET format strings "mm" means minutes, so the name is built from day, minute and
            // second. For example, the 5th at 14:07:09 gives "05-07-09.145.pdf".
            var fullFileName = string.Format("{0}.{1}", DateTime.Now.ToString("dd-mm-ss"), "145.pdf");
            fullFileName = Path.Combine(directorio, fullFileName);
            if (!string.IsNullOrEmpty(rutaFicheroAsesorDesk))
            {
                fullFileName = rutaFicheroAsesorDesk;
            }
            PdfReader.AllowOpenWithFullPermissions = true;
            IList<string> documentoTemporalList = new List<string>();
            var indiceActual = 0;
            foreach (var item in trabajadoresSelected)
            {
                // CrearModelo145 gets the worker's position in the list along with the shared
                // template, temp name and optional date. Its returned path is queued for merging.
                var documento = CrearModelo145(item, fileNameTemp, directorio, sourceFileName, indiceActual, selectedFecha);
                documentoTemporalList.Add(documento);
                indiceActual++;
            }

            PdfImportedPage page = null;
            using (var fs = new FileStream(fullFileName, FileMode.Create))
            {
                using (var document = new Document())
                {
                    using (var copy = new PdfCopy(document, fs))
                    {
                        document.Open();
                        // Page 1 of each temporary document is appended in the same order as
                        // trabajadoresSelected.
                        foreach (var documentFind in documentoTemporalList)
                        {
                            var readerTemp = new PdfReader(documentFind);
                            page = copy.GetImportedPage(readerTemp, 1);
                            copy.AddPage(page);
                            readerTemp.Close();
                            // Each temporary file is deleted right after its reader is closed,
                            // once its page has been copied.
                            PdfHelper.DeleteFile(documentFind);
                        }

                        copy.SetPdfVersion(PdfWriter.PdfVersion17);
                        document.Close();
                    }
                }
            }

            // The returned path is the generated name in directorio, or rutaFicheroAsesorDesk when
            // one was supplied.
            return fullFileName;
        }
    }
}
