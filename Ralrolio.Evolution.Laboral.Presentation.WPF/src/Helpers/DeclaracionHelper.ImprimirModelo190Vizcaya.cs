/*
 * Builds the Bizkaia 190 withholding return as one PDF from a form template that is held as an
 * embedded resource. The template is filled in two passes. The first pass fills the summary page
 * with the declarant, the contact person, the totals and the per-period amounts taken from the 111
 * returns. The second pass makes one copy per detail sheet, each holding two payee records from
 * the model's list after it is sorted by NIF, with every field renamed using a per-sheet suffix
 * before it is filled. Page 1 of the summary copy and page 2 of each sheet copy are then joined
 * with PdfCopy into a file in the given directory, and that file's path is returned.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers {
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Presentation;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Helpers;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Domain;
    using Ralrolio.Evolution.Laboral.Presentation.WPF;
    using Ralrolio.Evolution.Reports;
    using ClosedXML.Excel;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows;
    
    
    public partial class DeclaracionHelper {
        
        /// <summary>
        /// Reads the model's header, totals and Registros, plus data fetched from
        /// EmpresaLaboralService and DeclaracionService. Returns the full path of the merged PDF
        /// written into directorio. Any existing file of the same name there is replaced, because
        /// the output stream is opened with FileMode.Create.
        /// </summary>
        private string ImprimirModelo190Vizcaya(Modelo190VizcayaDto modelo, string directorio) {
            // The template is copied from the embedded resource to a temporary file, and every
            // reader below opens that same path. This copy is removed only at the very end, after
            // the merge has finished.
            string rutaPlantillapdf = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo190Bizkaia.pdf");
            // Temporary path for the filled summary copy, named from the current time to the
            // second. Only its first page reaches the final file.
            string rutaPdfRelleno = PdfHelper.GetTempFilePath(("Modelo190" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf"));
            // Static iTextSharp switch that lets PdfReader open a document even when its
            // permission settings would restrict editing. Being static, it applies to every reader
            // in the process, so the later assignments only restate it.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            // Final file name, shaped as "<NIF>_-0A_<Ejercicio>.Modelo190Bizkaia.pdf". The last
            // argument already carries ".pdf", so the format's own dot sits before the resource
            // name rather than before the extension.
            string rutaPdfRellenoFinal = string.Format("{0}_{1}_{2}.{3}", new object[] {
                        modelo.NifCif,
                        "-0A",
                        modelo.Ejercicio,
                        "Modelo190Bizkaia.pdf"});
            rutaPdfRellenoFinal = System.IO.Path.Combine(directorio, rutaPdfRellenoFinal);
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            // This reader feeds the summary stamper. It is closed only after the stamper block,
            // once the sheet count has been worked out.
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(rutaPlantillapdf);
            // VARIABLES
            int numeroRegistrosPorPagina;
            // Number of detail sheets, computed further down as the record count divided by two
            // and rounded up.
            int ejemplares;
            // Paths of the filled sheet copies in sheet order. The merge takes page 2 from each of
            // them in exactly this order.
            IList<string> pdfsAunir = new List<string>();
            // Index into the sorted Registros, shared by all sheets. Each record is therefore
            // printed once, in the next free slot, across the whole run of sheets.
            int count;
            iTextSharp.text.pdf.PdfImportedPage page;
            iTextSharp.text.pdf.PdfReader reader2;
            // First pass: the summary copy. The stamper writes to the temporary summary path, and
            // disposing it at the end of the block finishes that file before it is reopened for
            // the merge.
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(@rutaPdfRelleno, FileMode.Create))) {
                // Output is set to PDF 1.7, the same version the sheet copies and the merged file
                // are written with.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields form = stamper.AcroFields;
                form.SetField("Ejercicio", modelo.Ejercicio.ToString());
                // Complementaria and Sustitutiva are marked with "1" only when the flag is set.
                // Otherwise those fields are left untouched.
                if (modelo.Complementaria) {
                    form.SetField("Complementaria", "1");
                }
                if (modelo.Sustitutiva) {
                    form.SetField("Sustitutiva", "1");
                }
                form.SetField("NIF", modelo.NifCif.ToString());
                form.SetField("ApellidosNombreRazonSocial", (modelo.Apellidos.Safe() + " " 
                                + modelo.Nombre.Safe()));
                // Company data for the declarant's NIF and exercise. It supplies the legal
                // representative of the main centre for NIF2 and, further down, the signature
                // image.
                EmpresaLaboralDto empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                var representanteLegal = empresaLaboral.Representante_MainCentro;
                // With no representative, NIF2 is still written, as an empty string, rather than
                // being skipped.
                form.SetField("NIF2", representanteLegal != null ? representanteLegal.NifCif.Safe() : string.Empty);
                form.SetField("ApellidosNombre", modelo.NombrePersonaContacto.Safe());
                form.SetField("Telefono", modelo.TelefonoPersonaContacto.Safe());
                form.SetField("Email", modelo.EmailPersonaContacto.Safe());
                // Boxes 01 to 03 come straight from the model's totals. The two amounts go through
                // Redondear before being turned into text, while the payee count is written as it
                // is.
                form.SetField("01", modelo.TotalPerceptores.ToString());
                form.SetField("02", modelo.TotalPercepciones.Redondear().ToString());
                form.SetField("03", modelo.TotalRetenciones.Redondear().ToString());
                // The 111 returns for this model feed the per-period boxes and also box 04, which
                // holds their running sum.
                IList<Modelo111VizcayaDto> modelos111 = DeclaracionService.GetModelos111Vizcaya(modelo);
                decimal capitulo1 = decimal.Zero;
                // With a null or empty list, neither box 04 nor any period box is set.
                if (modelos111 != null && modelos111.Count > 0) {
                    foreach (Modelo111VizcayaDto modelo111 in modelos111) {
                        // Returns without a period or a period code are skipped entirely: no box
                        // is filled and nothing is added to the sum.
                        if (modelo111.Periodo != null && !string.IsNullOrEmpty(modelo111.Periodo.Codigo)) {
                            // Quarterly codes and the month that closes each quarter share one
                            // box. For example, "1T" and "03" both fill ImporteMarzo1T, and "2T"
                            // and "06" both fill ImporteJunio2T. A code not listed matches no
                            // case, so it fills no period box and adds nothing, although box 04 is
                            // still rewritten after the switch.
                            switch (modelo111.Periodo.Codigo) {
                                case "1T":
                                    form.SetField("ImporteMarzo1T", modelo111.C_30.Redondear().ToString());
                                    // capitulo1 adds the same rounded value that was just printed
                                    // in the period box, so box 04 is built from the figures shown
                                    // on the form rather than from the raw amounts.
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "2T":
                                    form.SetField("ImporteJunio2T", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "3T":
                                    form.SetField("ImporteSeptiembre3T", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "4T":
                                    form.SetField("ImporteDiciembre4T", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                // Monthly codes each have their own box, except March, June,
                                // September and December, which reuse the quarter boxes above.
                                case "01":
                                    form.SetField("ImporteEnero", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "02":
                                    form.SetField("ImporteFebrero", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "03":
                                    form.SetField("ImporteMarzo1T", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "04":
                                    form.SetField("ImporteAbril", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "05":
                                    form.SetField("ImporteMayo", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "06":
                                    form.SetField("ImporteJunio2T", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "07":
                                    form.SetField("ImporteJulio", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "08":
                                    form.SetField("ImporteAgosto", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "09":
                                    form.SetField("ImporteSeptiembre3T", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "10":
                                    form.SetField("ImporteOctubre", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "11":
                                    form.SetField("ImporteNoviembre", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                                case "12":
                                    form.SetField("ImporteDiciembre4T", modelo111.C_30.Redondear().ToString());
                                    capitulo1 = (capitulo1 
                                                + modelo111.C_30.Redondear());
                                    break;
                            }
                            // Box 04 is rewritten after every return that has a code, so it ends
                            // up holding the total of all of them. For example, quarters of 300.40
                            // and 280.00 first write 300.40 and then leave 580.40.
                            form.SetField("04", capitulo1.ToString());
                        }
                    }
                }
                // FIRMA
                if (empresaLaboral.Empresa.Firma != null) {
                    PdfHelper.AddImage(stamper, form, "Firma_af_image", empresaLaboral.Empresa.Firma.Data);
                }
                // ToShortDateString follows the current culture, so the date layout depends on the
                // machine's regional settings.
                form.SetField("FechaFirma", DateTime.Now.ToShortDateString());
                // Flattening is off, so the fields of the summary page stay editable in the merged
                // file.
                stamper.FormFlattening = false;
            }
            // TRATAMOS EL RESTO DE PAGINAS
            numeroRegistrosPorPagina = 2;
            // Sheet count is the record count divided by two, rounded up. For example, 5 records
            // give 5 / 2 = 2 with remainder 1, so 3 sheets; 4 records give 2 sheets. With no
            // records there are no sheets, and the output holds only the summary page.
            if ((modelo.Registros.Count() % numeroRegistrosPorPagina) == 0) {
                ejemplares = (modelo.Registros.Count() / numeroRegistrosPorPagina);
            }
            else {
                ejemplares = ((modelo.Registros.Count() / numeroRegistrosPorPagina) + 1);
            }
            // The summary reader is closed only now. The template file it read stays on disk,
            // because every sheet copy is made from it.
            reader.Close();
            pdfsAunir = new List<string>();
            count = 0;
            // Records are reordered by NIF before paging, and this sorted collection replaces
            // modelo.Registros itself. The caller's model therefore keeps the new order after this
            // method returns.
            modelo.Registros = new ObservableCollection<RegistroModeloDto>(modelo.Registros.OrderBy(x => x.NIF));
            // One pass per sheet. Each pass builds a fresh copy of the whole template and fills
            // only the detail fields on it.
            for (int c = 0; (c < ejemplares); c++) {
                // cx keeps the real zero-based sheet index. c is turned into the suffix used in
                // field and file names, and is put back to cx at the end of the pass.
                int cx = c;
                // Sheets 2, 3, 22, 33, 222 and 333 get fixed suffixes made of eights or nines.
                // Every other sheet gets the suffix from the rule below.
                if ((c == 2)) {
                    c = 8888;
                }
                if ((c == 3)) {
                    c = 9999;
                }
                if ((c == 22)) {
                    c = 88888;
                }
                if ((c == 33)) {
                    c = 99999;
                }
                if ((c == 222)) {
                    c = 888888;
                }
                if ((c == 333)) {
                    c = 999999;
                }
                // Every other page gets a leading 1, so slot 2 of one page (e.g. page 0) never
                // takes the slot 1 name of another (page 20).
                if ((c == cx)) {
                    // Tracing the suffixes: sheet 0 gets 10, sheet 1 gets 11, sheet 2 gets 8888,
                    // sheet 3 gets 9999, sheet 4 gets 14, and sheet 22 gets 88888. The comparison
                    // with cx is what tells a remapped sheet apart from one that still needs the
                    // leading 1.
                    c = int.Parse(("1" + cx));
                }
                // Running totals for the two boxes at the foot of the sheet. They restart at zero
                // on every sheet.
                decimal percepcionesPag = 0;
                decimal retencionesPag = 0;
                // The suffix is part of the temporary file name. Sheets written within the same
                // second therefore still get separate files instead of overwriting one another.
                string rutaPdfRellenoTemp = PdfHelper.GetTempFilePath(("Modelo190_" + c 
                                + (DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf")));
                iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
                // Each sheet needs its own reader and stamper, because the renamed fields belong
                // to one copy of the template only.
                iTextSharp.text.pdf.PdfReader readerPagina = new iTextSharp.text.pdf.PdfReader(rutaPlantillapdf);
                using (PdfStamper stamper = new PdfStamper(readerPagina, new FileStream(@rutaPdfRellenoTemp, FileMode.Create))) {
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    AcroFields form = stamper.AcroFields;
                    // Header fields of the sheet are renamed with the suffix and then filled. Each
                    // sheet thus carries its own copy of the declarant's NIF, name and exercise,
                    // and fields from different sheets do not clash by name once the sheets are
                    // joined into one file.
                    form.RenameField("NIFDeclarante", ("NIFDeclarante" + c.ToString()));
                    form.SetField(("NIFDeclarante" + c.ToString()), modelo.NifCif.Safe());
                    form.RenameField("ApellidosNombreRazonSocialDeclarante", ("ApellidosNombreRazonSocialDeclarante" 
                                    + c.ToString()));
                    form.SetField(("ApellidosNombreRazonSocialDeclarante" + c.ToString()), (modelo.Apellidos.Safe() + " " 
                                    + modelo.Nombre.Safe()));
                    form.RenameField("Ejercicio2", ("Ejercicio2" + c.ToString()));
                    form.SetField(("Ejercicio2" + c.ToString()), modelo.Ejercicio.ToString());
                    form.RenameField("Hoja", ("Hoja" + c.ToString()));
                    // Hoja shows the 1-based sheet number taken from cx, not the suffix, so sheet
                    // index 0 prints 1.
                    form.SetField(("Hoja" + c.ToString()), (cx + 1).ToString());
                    // Two payee slots per sheet: i picks slot 1 or slot 2, and count picks the
                    // record that goes into it.
                    for (int i = 1; (i <= numeroRegistrosPorPagina); i++) {
                        // Once count reaches the number of records, the remaining slot is neither
                        // renamed nor filled. On the last sheet of an odd-sized list, slot 2 is
                        // therefore left as the template has it.
                        if ((modelo.Registros.Count > count)) {
                            // The template's second payee slot uses the same field names with "2"
                            // appended, while the first slot has no number. For example, slot 2 on
                            // the page with c = 11 becomes "NIFDeclarado211" and slot 1 becomes
                            // "NIFDeclarado11". Renaming must happen before SetField, because the
                            // new name is the one that gets filled.
                            form.RenameField(("NIFDeclarado" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("NIFDeclarado" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("NIFDeclarado" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].NIF.Safe());
                            form.RenameField(("NIFRepresentante" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("NIFRepresentante" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("NIFRepresentante" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].NifRepresentante.Safe());
                            form.RenameField(("ApellidosNombreRazonSocialDeclarado" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("ApellidosNombreRazonSocialDeclarado" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("ApellidosNombreRazonSocialDeclarado" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].NombreCompleto.Safe());
                            form.RenameField(("ProvinciaTH" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("ProvinciaTH" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("ProvinciaTH" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].CodigoProvincia.Safe());
                            form.RenameField(("Clave" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("Clave" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("Clave" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].Clave.Safe());
                            form.RenameField(("Subclave" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("Subclave" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("Subclave" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].Subclave.Safe());
                            form.RenameField(("EjercicioDevengo" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("EjercicioDevengo" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            // A null EjercicioDevengo is written as an empty string.
                            form.SetField(("EjercicioDevengo" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), ((modelo.Registros[count].EjercicioDevengo != null) 
                                            ? modelo.Registros[count].EjercicioDevengo.ToString()
                                            : string.Empty));
                            form.RenameField(("PercepcionIntegra" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("PercepcionIntegra" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("PercepcionIntegra" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].Percepcion.Redondear().ToString());
                            // Percepcion, Valoracion and their two ILT counterparts add into
                            // percepcionesPag. Retenciones, IngresoACuenta and their two ILT
                            // counterparts add into retencionesPag. For example, a record with
                            // Percepcion 1000.00, Valoracion 50.00 and no ILT amounts adds 1050.00
                            // to the first total.
                            percepcionesPag = (percepcionesPag + modelo.Registros[count].Percepcion.Redondear());
                            form.RenameField(("RetencionesPracticadas" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("RetencionesPracticadas" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("RetencionesPracticadas" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].Retenciones.Redondear().ToString());
                            retencionesPag = (retencionesPag + modelo.Registros[count].Retenciones.Redondear());
                            form.RenameField(("Valoracion" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("Valoracion" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("Valoracion" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].Valoracion.Redondear().ToString());
                            // Valoracion joins the same total as Percepcion, so the Percepciones
                            // box at the foot adds both.
                            percepcionesPag = (percepcionesPag + modelo.Registros[count].Valoracion.Redondear());
                            form.RenameField(("IngresosACuentaEfectuados" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("IngresosACuentaEfectuados" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("IngresosACuentaEfectuados" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].IngresoACuenta.Redondear().ToString());
                            // IngresoACuenta goes into retencionesPag alongside Retenciones, which
                            // matches the RetencionesEIngresosACuenta box at the foot of the
                            // sheet.
                            retencionesPag = (retencionesPag + modelo.Registros[count].IngresoACuenta.Redondear());
                            form.RenameField(("IngresosACuentaRepercutidos" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("IngresosACuentaRepercutidos" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            // The repercutido amount is only printed. It is not added to either
                            // page total, and the same holds for its ILT counterpart.
                            form.SetField(("IngresosACuentaRepercutidos" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].IngresoACuentaRepercutido.Redondear().ToString());
                            form.RenameField(("PercepcionILT" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("PercepcionILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("PercepcionILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].ILTPercepcion.Redondear().ToString());
                            // ILT amounts add into the same two page totals as the ordinary
                            // amounts, not into separate ones.
                            percepcionesPag = (percepcionesPag + modelo.Registros[count].ILTPercepcion.Redondear());
                            form.RenameField(("RetencionesPracticadasILT" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("RetencionesPracticadasILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("RetencionesPracticadasILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].ILTRetenciones.Redondear().ToString());
                            retencionesPag = (retencionesPag + modelo.Registros[count].ILTRetenciones.Redondear());
                            form.RenameField(("ValoracionILT" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("ValoracionILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("ValoracionILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].ILTValoracion.Redondear().ToString());
                            percepcionesPag = (percepcionesPag + modelo.Registros[count].ILTValoracion.Redondear());
                            form.RenameField(("IngresosACuentaEfectuadosILT" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("IngresosACuentaEfectuadosILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("IngresosACuentaEfectuadosILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].ILTIngresoACuenta.Redondear().ToString());
                            retencionesPag = (retencionesPag + modelo.Registros[count].ILTIngresoACuenta.Redondear());
                            form.RenameField(("IngresosACuentaRepercutidosILT" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("IngresosACuentaRepercutidosILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("IngresosACuentaRepercutidosILT" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].ILTIngresoACuentaRepercutido.Redondear().ToString());
                            form.RenameField(("Discapacidad" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("Discapacidad" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            // Discapacidad and Descendientes are written with plain ToString,
                            // without Redondear.
                            form.SetField(("Discapacidad" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].Discapacidad.ToString());
                            form.RenameField(("Descendientes" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("Descendientes" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("Descendientes" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].TotalDescendientes.ToString());
                            form.RenameField(("CantidadNoIntegrada" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("CantidadNoIntegrada" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("CantidadNoIntegrada" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].ReduccionesAplicables.Redondear().ToString());
                            form.RenameField(("GastosDeducibles" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("GastosDeducibles" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("GastosDeducibles" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].GastosDeducibles.Redondear().ToString());
                            form.RenameField(("PensionesCompensatorias" 
                                            + ((i == 1) 
                                            ? string.Empty
                                            : i.ToString())), ("PensionesCompensatorias" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())));
                            form.SetField(("PensionesCompensatorias" 
                                            + (((i == 1) 
                                            ? string.Empty
                                            : i.ToString()) + c.ToString())), modelo.Registros[count].PensionesCompensatorias.Redondear().ToString());
                            // count moves on only after every field of the slot has been filled,
                            // so the next slot, or the next sheet, takes the following record.
                            count = (count + 1);
                        }
                    }
                    // Sheet totals go into the footer boxes after both slots are done. When only
                    // one record is on the sheet, they hold that record's figures alone.
                    form.RenameField("Percepciones", ("Percepciones" + c.ToString()));
                    form.SetField(("Percepciones" + c.ToString()), percepcionesPag.Redondear().Safe());
                    form.RenameField("RetencionesEIngresosACuenta", ("RetencionesEIngresosACuenta" 
                                    + c.ToString()));
                    form.SetField(("RetencionesEIngresosACuenta" + c.ToString()), retencionesPag.Redondear().Safe());
                    // Fields are left unflattened on the sheet copies as well.
                    stamper.FormFlattening = false;
                }
                // The path is queued after the stamper block has closed the file, so the merge
                // reads a complete document.
                pdfsAunir.Add(rutaPdfRellenoTemp);
                readerPagina.Close();
                // Restoring c keeps the loop counting by the real index. Without it the loop would
                // carry on from the suffix, for instance from 11 after sheet 0, or from 8889 after
                // sheet 2.
                c = cx;
            }
            // Escogemos todas las p?ginas 2
            page = null;
            // The summary file written in the first pass is reopened here. Only its page 1 is
            // taken into the merged file.
            reader2 = new iTextSharp.text.pdf.PdfReader(rutaPdfRelleno);
            // The merged file is created in directorio, replacing any file of that name.
            using (FileStream fs = new FileStream(@rutaPdfRellenoFinal, FileMode.Create)) {
                using (iTextSharp.text.Document documento = new iTextSharp.text.Document()) {
                    // PdfCopy writes pages imported from other readers into the new document. The
                    // document has to be opened before any page is added.
                    using (PdfCopy pdfCopy = new PdfCopy(documento, fs)) {
                        // Copy pages from the source documents in the proper sequence
                        // Then at the end we save the output document.
                        // Open the output file
                        documento.Open();
                        // Add the primera p?gina que inicialmente hab?amos copiado.
                        // searching for page 1
                        page = pdfCopy.GetImportedPage(reader2, 1);
                        // Summary page first, then one detail page per sheet in the order of
                        // pdfsAunir, which follows the sorted records.
                        pdfCopy.AddPage(page);
                        foreach (string file in pdfsAunir) {
                            // Only page 2 of each sheet copy is imported, so the template has to
                            // keep the detail layout on its second page. All other pages of each
                            // copy are dropped.
                            iTextSharp.text.pdf.PdfReader readerTemp = new iTextSharp.text.pdf.PdfReader(file);
                            // searching for page 2
                            page = pdfCopy.GetImportedPage(readerTemp, 2);
                            pdfCopy.AddPage(page);
                            readerTemp.Close();
                        }
                        pdfCopy.SetPdfVersion(PdfWriter.PdfVersion17);
                        // FreeReader writes out what is still pending from the summary reader, so
                        // that reader can be closed afterwards.
                        pdfCopy.FreeReader(reader2);
                        // detach the old reader
                        documento.Close();
                    }
                }
            }
            reader2.Close();
            // ELIMINAMOS PDF Sobrante dejando solo el compilado
            PdfHelper.DeleteFile(rutaPlantillapdf);
            // The returned path is the merged file in directorio, named as built at the start of
            // the method.
            return rutaPdfRellenoFinal;
        }
    }
}
