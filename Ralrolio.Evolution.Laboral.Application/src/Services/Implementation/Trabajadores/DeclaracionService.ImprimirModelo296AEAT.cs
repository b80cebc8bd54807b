/*
 * Fills PDF tax form templates from DTO data and merges the filled pages into one file in the
 * given directory. ImprimirModelo296AEAT either downloads a ready PDF from a URL or builds one. To
 * build it, it stamps the summary fields of an embedded template into a temp file, then stamps a
 * fresh copy of the template for every group of three recipient records, then copies page 1 of the
 * summary and page 2 of each copy into the final file. ImprimirModelo145 has CrearModelo145
 * produce one file per selected worker and joins page 1 of each. Every stamper must be disposed
 * before its file is read back for the merge.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Core.Application.Helpers;
using iTextSharp.text.pdf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <inheritdoc />
    public partial class DeclaracionService : BaseService<Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion, Ralrolio.Evolution.Application.Dto.Declaraciones.DeclaracionDto>, IDeclaracionService
    {
        /// <inheritdoc />
        public string ImprimirModelo296AEAT(Ralrolio.Evolution.Application.Dto.Declaraciones.Modelo296Dto modelo, string directorio)
        {
            // The embedded template is written to a temp file so it can be opened by path. The
            // same path is reopened once per sheet below and deleted at the end.
            var path296 =
                Ralrolio.Evolution.Application.Helpers.PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo296.pdf");
            // The summary page is stamped into this temp file and read back at the merge step.
            string output = Ralrolio.Evolution.Application.Helpers.PdfHelper.GetTempFilePath("Modelo296" +
                                                        DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This is a static, process-wide iTextSharp setting that lets the reader open the
            // template regardless of its permission flags.
            PdfReader.AllowOpenWithFullPermissions = true;
            // For example, NifCif N and Ejercicio E give "N_-0A_E.296.pdf" inside directorio. Both
            // the download and the generated branch return this path.
            var rutaFichero296 =
               string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, "-0A", modelo.Ejercicio, "296.pdf");
               rutaFichero296 = Path.Combine(directorio, rutaFichero296);
            // When a URL is set, the form is downloaded with the advisory's CIF passed to the
            // helper, and none of the stamping below runs.
            if (!string.IsNullOrEmpty( modelo.UrlPdf))
            {
                FileHelper.DownloadFileWithCert(modelo.UrlPdf, AsesorDeskService.CIFAsesoria,  rutaFichero296);
                return rutaFichero296;
            }

            PdfReader.AllowOpenWithFullPermissions = true;
            // The stamper owns the output FileStream, and disposing it later closes that stream.
            PdfReader reader = new PdfReader(path296);
            var stamper = new PdfStamper(reader, new FileStream(
                        output, FileMode.Create));
            stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
            AcroFields f = stamper.AcroFields;

            // Field names must match the template's field names exactly. Each string is passed
            // through Safe() before it is written.
            f.SetField("NIF", modelo.NifCif.Safe().ToString());
            f.SetField("telefono", modelo.TelefonoPersonaContacto.Safe().ToString());
            f.SetField("apellidosnombre_razonsocial0", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());
            f.SetField("NIFrepresentante0", modelo.NifCifRepresentante.Safe().ToString());
            f.SetField("ejercicio", modelo.Ejercicio.ToString());
            f.SetField("modalidad", "soporte");
            if (modelo.Complementaria)
                f.SetField("complementaria", "compl1");

            if (modelo.Complementaria)
                f.SetField("complementaria", "compl2");

            // This writes the same "complementaria" field after the lines above, so the value set
            // last is the one the form keeps.
            if (modelo.Sustitutiva)
                f.SetField("complementaria", "sustitutiva");

            f.SetField("declaracionanterior", modelo.JustificanteDeclaracionAnterior.Safe());
            f.SetField("totalperceptores", modelo.TotalPerceptores.ToString());
            // Amounts are rounded with Redondear and then converted with ToString, so their text
            // follows the current culture.
            f.SetField("base", modelo.TotalBaseRetenciones.Redondear().ToString());
            f.SetField("retencioneseingresos0", modelo.TotalRetenciones.Redondear().ToString());
            f.SetField("ingresados", modelo.TotalRetencionesIngresados.Redondear().ToString());
            f.SetField("fecha", DateTime.Now.ToShortDateString());


            // The result is dereferenced without a check, so this call must return a company for
            // the declarant's NIF and year.
            var empresaLaboralDto = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);


            // When the main centre has no representative, both the signer name and the position
            // fields are set to empty strings.
            f.SetField("firmado", empresaLaboralDto.Representante_MainCentro != null ? empresaLaboralDto.Representante_MainCentro.NombreCompleto.Safe() : string.Empty);
            f.SetField("cargo", empresaLaboralDto.Representante_MainCentro != null ? empresaLaboralDto.Representante_MainCentro.Cargo.Safe() : string.Empty);
            // The signature image is placed at the "Firma_af_image" field only when the company
            // has a Firma.
            if (empresaLaboralDto.Empresa.Firma != null)
                Ralrolio.Evolution.Application.Helpers.PdfHelper.AddImage(stamper, f, "Firma_af_image", empresaLaboralDto.Empresa.Firma.Data);

            // A false value keeps the fields interactive instead of turning them into flat page
            // content.
            stamper.FormFlattening = false;
            // Disposing the stamper writes and closes the summary file. This must happen before
            // the file is reopened at the merge step.
            stamper.Dispose();


            // The record count is divided by three and rounded up. For example, 7 records give 7/3
            // = 2 with remainder 1, so 3 sheets; 6 records give 2 sheets; 0 records give no sheets
            // and a final file with only the summary page.
            int totalHojas = modelo.Registros.Count() % 3 == 0 ? (modelo.Registros.Count() / 3) : modelo.Registros.Count() / 3 + 1;
            reader.Close();


            IList<string> hojas = new List<string>();
            int contadorRegistro = 0;
            // The records are replaced by a new collection ordered by NIF, so the caller's modelo
            // keeps the sorted order afterwards. The count is unchanged, so totalHojas stays
            // valid.
            modelo.Registros = new ObservableCollection<Ralrolio.Evolution.Application.Dto.Declaraciones.RegistroModeloDto>( modelo.Registros.OrderBy(x=>x.NIF));
            for (int j = 0; j < totalHojas; j++)
            {
                // The sheet index j goes into the name so sheets created within the same second
                // get different files.
                var hojaN = Ralrolio.Evolution.Application.Helpers.PdfHelper.GetTempFilePath("Modelo296_" + j + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                PdfReader.AllowOpenWithFullPermissions = true;

                // Each sheet starts from a fresh copy of the template, and only its page 2 is used
                // later.
                PdfReader reader2 = new PdfReader(path296);
                var stamper2 = new PdfStamper(reader2, new FileStream(
                            hojaN, FileMode.Create));
                stamper2.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields f2 = stamper2.AcroFields;

                // Header fields get the sheet index appended directly, so on sheet 1 "ejercicio2"
                // becomes "ejercicio21". The rename must come before SetField, because SetField
                // uses the new name. This keeps the sheets' field names distinct once their pages
                // share one file.
                f2.RenameField("NIFdeclarante", "NIFdeclarante" + j);
                f2.SetField("NIFdeclarante" + j, modelo.NifCif.Safe());

                f2.RenameField("ejercicio2", "ejercicio2" + j);
                f2.SetField("ejercicio2" + j, modelo.Ejercicio.ToString());

                f2.RenameField("nºhoja", "nºhoja" + j);
                // Both sheet-number fields receive the justificante, not the sheet index.
                f2.SetField("nºhoja" + j, modelo.Justificante.Safe());

                f2.RenameField("nºhoja2", "nºhoja2" + j);
                f2.SetField("nºhoja2" + j, modelo.Justificante.Safe());

                // These totals are reset for every sheet, so each sheet's footer sums only its own
                // records.
                decimal basesRetenciones = new decimal(0);
                decimal retencionesIngresados = new decimal(0);
                // Each sheet has three slots. contadorRegistro carries over between sheets, so
                // sheet j holds records 3j to 3j+2.
                for (int i = 1; i <= 3; i++)
                {
                    // Slots past the last record keep the template's blank fields. With 7 records,
                    // sheet 2 fills slot 1 with record 6 and leaves slots 2 and 3 untouched.
                    if (modelo.Registros.Count > contadorRegistro)
                    {
                        // Slot 1 uses the bare field name, and slots 2 and 3 add "2" and "3"
                        // before the sheet suffix. For example, slot 3 on sheet 1 becomes
                        // "NIFperceptor3_1". Here an "_" separates the slot name from the sheet
                        // index, so a renamed name cannot match another slot's or the header's
                        // field. Keep this scheme in step with the template's field names.
                        f2.RenameField("NIFperceptor" + (i == 1 ? String.Empty : i.ToString()), "NIFperceptor" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("NIFperceptor" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].NIF.Safe());

                        f2.RenameField("NIFrepresentante" + (i == 1 ? String.Empty : i.ToString()), "NIFrepresentante" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("NIFrepresentante" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].NifRepresentante.Safe());

                        f2.RenameField("f/j" + (i == 1 ? String.Empty : i.ToString()), "f/j" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("f/j" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].FisicaJuridica.Safe());

                        f2.RenameField("apellidosnombre_razonsocial" + (i == 1 ? String.Empty : i.ToString()), "apellidosnombre_razonsocial" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("apellidosnombre_razonsocial" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].NombreCompleto.Safe());

                        f2.RenameField("fechadevengo" + (i == 1 ? String.Empty : i.ToString()), "fechadevengo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("fechadevengo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].FechaDevengo.SafeString());

                        f2.RenameField("naturaleza" + (i == 1 ? String.Empty : i.ToString()), "naturaleza" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("naturaleza" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Naturaleza.Safe());


                        f2.RenameField("clave" + (i == 1 ? String.Empty : i.ToString()), "clave" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("clave" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Clave.Safe());

                        f2.RenameField("subclave" + (i == 1 ? String.Empty : i.ToString()), "subclave" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("subclave" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Subclave.Safe());

                        f2.RenameField("base2" + (i == 1 ? String.Empty : i.ToString()), "base2" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("base2" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Percepcion.Redondear().ToString());

                        f2.RenameField("%retencion" + (i == 1 ? String.Empty : i.ToString()), "%retencion" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("%retencion" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].PorcentajeIRPF.Redondear().ToString());

                        f2.RenameField("retencioneseingresos" + (i == 1 ? String.Empty : i.ToString()), "retencioneseingresos" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("retencioneseingresos" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Retenciones.Redondear().ToString());

                        // The totals add up the rounded values, so each sheet total equals the sum
                        // of the amounts printed on that sheet.
                        basesRetenciones += modelo.Registros[contadorRegistro].Percepcion.Redondear();
                        retencionesIngresados += modelo.Registros[contadorRegistro].Retenciones.Redondear();

                        f2.RenameField("mediador" + (i == 1 ? String.Empty : i.ToString()), "mediador" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("mediador" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Mediador.Safe());

                        f2.RenameField("codigo" + (i == 1 ? String.Empty : i.ToString()), "codigo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("codigo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Codigo.SafeString());

                        f2.RenameField("codigoemisor" + (i == 1 ? String.Empty : i.ToString()), "codigoemisor" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("codigoemisor" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].CodigoEmisor.Safe());

                        f2.RenameField("pago" + (i == 1 ? String.Empty : i.ToString()), "pago" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("pago" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Pago.SafeString());

                        f2.RenameField("tipocodigo" + (i == 1 ? String.Empty : i.ToString()), "tipocodigo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("tipocodigo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].TipoCodigo.Safe());

                        f2.RenameField("codcuentavalores" + (i == 1 ? String.Empty : i.ToString()), "codcuentavalores" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("codcuentavalores" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].CodigoCuentaValores.Safe());

                        f2.RenameField("PTE" + (i == 1 ? String.Empty : i.ToString()), "PTE" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("PTE" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Pendiente.Safe());

                        f2.RenameField("ejercdevengo" + (i == 1 ? String.Empty : i.ToString()), "ejercdevengo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("ejercdevengo" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].EjercicioDevengo.SafeString());

                        f2.RenameField("domicilio" + (i == 1 ? String.Empty : i.ToString()), "domicilio" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("domicilio" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Domicilio.Safe());

                        f2.RenameField("datosadicionalesdomicilio" + (i == 1 ? String.Empty : i.ToString()), "datosadicionalesdomicilio" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("datosadicionalesdomicilio" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].ComplementoDomicilio.Safe());

                        f2.RenameField("poblacion" + (i == 1 ? String.Empty : i.ToString()), "poblacion" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("poblacion" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Poblacion.Safe());

                        f2.RenameField("provincia" + (i == 1 ? String.Empty : i.ToString()), "provincia" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("provincia" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].Provincia.Safe());

                        f2.RenameField("CP" + (i == 1 ? String.Empty : i.ToString()), "CP" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("CP" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].CodigoPostal.Safe());

                        f2.RenameField("cpais" + (i == 1 ? String.Empty : i.ToString()), "cpais" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("cpais" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].CodigoPais.Safe());

                        f2.RenameField("NIFpais" + (i == 1 ? String.Empty : i.ToString()), "NIFpais" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("NIFpais" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].NifPaisResidencia.Safe());

                        f2.RenameField("fechanacimiento" + (i == 1 ? String.Empty : i.ToString()), "fechanacimiento" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("fechanacimiento" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].FechaNacimiento.SafeString());

                        f2.RenameField("ciudadnacimiento" + (i == 1 ? String.Empty : i.ToString()), "ciudadnacimiento" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("ciudadnacimiento" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].CiudadNacimiento.Safe());

                        f2.RenameField("paisnacimiento" + (i == 1 ? String.Empty : i.ToString()), "paisnacimiento" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("paisnacimiento" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].CodigoPaisNacimiento.Safe());

                        f2.RenameField("paisresidencia" + (i == 1 ? String.Empty : i.ToString()), "paisresidencia" + (i == 1 ? String.Empty : i.ToString()) + "_" + j);
                        f2.SetField("paisresidencia" + (i == 1 ? String.Empty : i.ToString()) + "_" + j, modelo.Registros[contadorRegistro].PaisResidenciaFiscal.Safe());
                    }
                    // The counter advances even for an empty slot. This can only happen on the
                    // last sheet, because later sheets do not exist.
                    contadorRegistro++;
                }

                // Footer totals take the sheet index without an "_", the same way the header
                // fields do.
                f2.RenameField("baseretencioneseingresos", "baseretencioneseingresos" + j);
                f2.SetField("baseretencioneseingresos" + j,  basesRetenciones.ToString());

                f2.RenameField("retencioneseingresosacuenta", "retencioneseingresosacuenta" + j);
                f2.SetField("retencioneseingresosacuenta" + j, retencionesIngresados.ToString());

                // As with the summary page, the sheet stamper is disposed here so hojaN is fully
                // written before the merge reads it.
                stamper2.FormFlattening = false;
                stamper2.Dispose();

                // The list order is the sheet order, and it sets the page order in the merged
                // file.
                hojas.Add(hojaN);

                reader2.Close();
            }

            iTextSharp.text.pdf.PdfImportedPage page = null;

            // This reopens the summary file written by the first stamper.
            PdfReader finalpdf = new PdfReader(output);
            // The final file in directorio is created, or overwritten if it already exists.
            using (System.IO.FileStream fs = new FileStream(rutaFichero296, System.IO.FileMode.Create))
            {
                using (var doc = new iTextSharp.text.Document())
                {
                    using (var copy = new iTextSharp.text.pdf.PdfCopy(doc, fs))
                    {
                        doc.Open();

                        // Only page 1 is taken from the summary file.
                        page = copy.GetImportedPage(finalpdf, 1);
                        copy.AddPage(page);

                        foreach (var hoja in hojas)
                        {
                            var lpdf = new PdfReader(hoja);
                            // Page 2 is taken from each sheet file, and each sheet copy's page 1
                            // is not used. The reader is closed as soon as its page is added.
                            page = copy.GetImportedPage(lpdf, 2);
                            copy.AddPage(page);
                            lpdf.Close();
                        }

                        copy.SetPdfVersion(PdfWriter.PdfVersion17);
                        // FreeReader writes out what was imported from the summary reader. That
                        // reader itself is closed after the using blocks end.
                        copy.FreeReader(finalpdf);
                        doc.Close();
                    }
                }
            }
            finalpdf.Close();
            // Removes the temp copy of the template extracted at the start of the method.
            Ralrolio.Evolution.Application.Helpers.PdfHelper.DeleteFile(path296);
            return rutaFichero296;
        }

        /// <summary>
        /// Builds one form per selected worker through CrearModelo145, then copies page 1 of each
        /// resulting file into a single output, in list order. By default the output is named from
        /// the current time and placed in directorio. When rutaFicheroAsesorDesk is not empty, that
        /// path is used instead and directorio only reaches CrearModelo145.
        /// </summary>
        public string ImprimirModelo145(IList<TrabajadorListadoDto> trabajadoresSelected, string directorio, string rutaFicheroAsesorDesk = null)
        {
            // The extracted template path is handed to CrearModelo145 for every worker.
            var path =
                Ralrolio.Evolution.Application.Helpers.PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo145.pdf");
            // This value is passed unchanged to CrearModelo145 for every worker.
            string output = Ralrolio.Evolution.Application.Helpers.PdfHelper.GetTempFilePath("Modelo145" +
                                                        DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            // "mm" is minutes here, so 10:07:32 on the 5th gives "05-07-32.145.pdf". The name
            // carries no month or year.
            var rutaFicheroSalida =
                string.Format( "{0}.{1}", DateTime.Now.ToString("dd-mm-ss"), "145.pdf");
            rutaFicheroSalida = Path.Combine(directorio, rutaFicheroSalida);

            if (!string.IsNullOrEmpty(rutaFicheroAsesorDesk))
                rutaFicheroSalida = rutaFicheroAsesorDesk;

            // The same static permission flag is set again because this method can run without the
            // Modelo 296 method having run first.
            PdfReader.AllowOpenWithFullPermissions = true;


            IList<string> paths = new List<string>();

            var contador = 0;
            // contador is the worker's zero-based position in trabajadoresSelected and is passed
            // along with each worker.
            foreach (var trabajadoresListadoDto in trabajadoresSelected)
            {
                var rutaModelo = CrearModelo145(trabajadoresListadoDto, output, directorio, path, contador);
                paths.Add(rutaModelo);
                contador++;

            }

                iTextSharp.text.pdf.PdfImportedPage page = null;

            // The merged file is created or overwritten at the chosen output path.
            using (var fs = new System.IO.FileStream(rutaFicheroSalida, System.IO.FileMode.Create))
            {
                using (var doc = new iTextSharp.text.Document())
                {
                    using (var copy = new iTextSharp.text.pdf.PdfCopy(doc, fs))
                    {
                        doc.Open();


                        // Each per-worker file contributes only its page 1. It is closed and
                        // deleted as soon as that page is copied, so after the loop only the
                        // merged file remains from this step.
                        foreach (var innerPath in paths)
                        {
                            var lpdf = new PdfReader(innerPath);
                            page = copy.GetImportedPage(lpdf, 1);
                            copy.AddPage(page);
                            lpdf.Close();
                            Ralrolio.Evolution.Application.Helpers.PdfHelper.DeleteFile(innerPath);
                        }

                        // The merged output is marked as PDF 1.7, matching the version used for
                        // the Modelo 296 files.
                        copy.SetPdfVersion(PdfWriter.PdfVersion17);
                        doc.Close();
                    }
                }
            }

            return rutaFicheroSalida;
        }
    }
}
