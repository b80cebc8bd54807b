/*
 * Fills a PDF form template, shipped as an embedded resource, and writes one declaration document
 * to the given directory. The document has a cover page with the declarant's identity, contact
 * data, flags, totals and signature, followed by one detail sheet for each group of up to three
 * perceptor records. The cover and each sheet are stamped into separate temporary copies of the
 * same template. PdfCopy then joins page 1 of the cover copy and page 2 of each sheet copy, in
 * sheet order. A second method picks the printer for a Modelo296 from the runtime type of its
 * argument.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        /// <summary>
        /// Imprimir Modelo 190 Alava
        /// </summary>
        private string ImprimirModelo190Alava(Modelo190AlavaDto modelo, string directorio)
        {
            // The extracted template is reused for the cover and for every sheet, so it must stay
            // on disk until the loop ends; it is deleted only after the merge.
            string sOrigFileName = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo190Alava.pdf");
            // The stamped cover goes to its own temporary file. Only its first page is used later,
            // as the opening page of the merged output.
            string sNewFileName = PdfHelper.GetTempFilePath("Modelo190" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
            PdfReader.AllowOpenWithFullPermissions = true;

            // The output name joins NifCif, the literal "-0A" and Ejercicio with underscores, then
            // appends ".190Alava.pdf". For NIF N and year E this gives "N_-0A_E.190Alava.pdf".
            string filename = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, "-0A", modelo.Ejercicio, "190Alava.pdf");
            var filePath = Path.Combine(directorio, filename);

            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(sOrigFileName);
            using (PdfStamper pdfStamper = new PdfStamper(reader, new FileStream(sNewFileName, FileMode.Create)))
            {
                // Each stamped copy is written as PDF 1.7, the same version the merged output is
                // set to later.
                pdfStamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                AcroFields pdfFormFields = pdfStamper.AcroFields;
                pdfFormFields.SetField("Ejercicio", modelo.Ejercicio.ToString());
                pdfFormFields.SetField("NIF", modelo.NifCif.ToString());
                // Safe() is applied to the text fields taken from the model before they are
                // written.
                pdfFormFields.SetField("190", modelo.Justificante.Safe());

                pdfFormFields.SetField("ApellidosNombre", modelo.NombrePersonaContacto.Safe());
                pdfFormFields.SetField("Teléfono", modelo.TelefonoPersonaContacto.Safe());
                pdfFormFields.SetField("Correo", modelo.EmailPersonaContacto.Safe());

                // These fields are set to "1" only when the flag is true. Otherwise they keep
                // whatever value the template holds.
                if (modelo.Complementaria) { pdfFormFields.SetField("Complementaria", "1"); }
                if (modelo.Sustitutiva) { pdfFormFields.SetField("Sustitutiva", "1"); }
                pdfFormFields.SetField("NumDeclaracionAnterior", string.Empty);

                // The three totals come precomputed from the model and are rounded with Redondear
                // before formatting. They are not the per-sheet sums calculated further down.
                pdfFormFields.SetField("01", modelo.TotalPerceptores.ToString());
                pdfFormFields.SetField("02", modelo.TotalPercepciones.Redondear().ToString());
                pdfFormFields.SetField("03", modelo.TotalRetenciones.Redondear().ToString());

                // The company record is looked up by the declarant's NIF and year. It supplies the
                // representative used in the signature text and the optional signature image.
                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                // The long-month pattern "MMMM" renders the month name in the current culture.
                pdfFormFields.SetField("FechaFirma", DateTime.Now.ToString("dd/MMMM/yyyy"));
                // With a main-centre representative, the signature text becomes the
                // representative's NIF, a hyphen, then the contact name. Without one, the field is
                // left empty.
                pdfFormFields.SetField("Firma", empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.NifCif.Safe()+"-"+modelo.NombrePersonaContacto.Safe() : string.Empty);

                // The signature image is placed on the field named "Firma_af_image" only when the
                // company has a stored signature.
                if (empresa.Empresa.Firma != null) PdfHelper.AddImage(pdfStamper, pdfFormFields, "Firma_af_image", empresa.Empresa.Firma.Data);

                // Keeping FormFlattening off leaves the filled fields as editable form fields in
                // the output.
                pdfStamper.FormFlattening = false;
            }

            //En el informe aparecen un máximo de 3 registros por declaración, por lo que buscamos la cantidad de hojas necesarias 
            //Dividiendo entre el total de perceptores y despejes la variable de Declaraciones necesarias, en caso de obtener un resto
            //Añadimos una declaración más
            var MaximoRegistros = 3;
            // The sheet count is the record count divided by three, rounded up. For example, 7
            // records give 7 / 3 + 1 = 3 sheets, 6 records give 2, and 0 records give 0, so the
            // output is then just the cover page.
            int Declaraciones;
            if (modelo.Registros.Count() % MaximoRegistros == 0)
            {
                Declaraciones = modelo.Registros.Count() / MaximoRegistros;
            }
            else
            {
                Declaraciones = modelo.Registros.Count() / MaximoRegistros + 1;
            }

            // The cover reader is closed only after its stamper block has finished writing the
            // temporary file.
            reader.Close();
            List<string> pdfs = new List<string>();

            // The record cursor is shared by every sheet and never reset. Sheet k therefore reads
            // records 3k to 3k+2, e.g. sheet index 1 reads records 3, 4 and 5.
            var RegistrosIndice = 0;
            int pagina;

            // The records are replaced by a copy sorted by perceptor NIF before any sheet is
            // filled, so perceptors appear in NIF order across the sheets. The count used above
            // does not change.
            modelo.Registros = new ObservableCollection<RegistroModeloDto>(modelo.Registros.OrderBy(x => x.NIF));

            for (pagina = 0; pagina < Declaraciones; pagina++)
            {
                // paginaCurrent keeps the real zero-based sheet index. It is used for displayed
                // sheet numbers and to restore the loop counter at the end of the iteration.
                int paginaCurrent = pagina;
                // The loop counter doubles as the suffix appended to field names. Slot 1 fields
                // carry no slot digit, so with suffix 2 or 3 slot 1's renamed field would take the
                // name the template already gives slot 2 or 3 (e.g. "NIFPerceptor2"). These
                // counters are swapped for the larger suffixes below, as are 22, 33, 222 and 333.
                if (pagina == 2)
                    pagina = 8888;
                if (pagina == 3)
                    pagina = 9999;
                if (pagina == 22)
                    pagina = 88888;
                if (pagina == 33)
                    pagina = 99999;
                if (pagina == 222)
                    pagina = 888888;
                if (pagina == 333)
                    pagina = 999999;

                // Both sums restart for every sheet, so each sheet's totals cover only its own
                // perceptors.
                decimal SumaImporte = 0;
                decimal SumaRetencion = 0;

                #region Hoja Resumen Declaración

                // Each sheet gets its own temporary file, named with the sheet suffix and a
                // timestamp, and its path is kept for the merge.
                string FilePath = PdfHelper.GetTempFilePath("Modelo190_" + pagina.ToString() + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");
                PdfReader.AllowOpenWithFullPermissions = true;

                // A new reader opens the untouched template for every sheet, so each sheet begins
                // with the template's original field names.
                PdfReader readerHoja = new PdfReader(sOrigFileName);
                using (PdfStamper pdfStamper = new PdfStamper(readerHoja, new FileStream(FilePath, FileMode.Create)))
                {
                    pdfStamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    // Each field is renamed before it is filled, so SetField targets the suffixed
                    // name. The suffix makes each sheet's fields differ from the same fields on
                    // every other sheet once the pages are joined.
                    pdfFormFields.RenameField("NIF declarante", "NIF declarante" + pagina);
                    pdfFormFields.SetField("NIF declarante" + pagina, modelo.NifCif.Safe());

                    pdfFormFields.RenameField("Ejercicio interior", "Ejercicio interior" + pagina);
                    pdfFormFields.SetField("Ejercicio interior" + pagina, modelo.Ejercicio.ToString());

                    pdfFormFields.RenameField("HojaActual", "HojaActual" + pagina);
                    // Displayed sheet numbers use paginaCurrent + 1, the real 1-based position,
                    // not the suffix. The combined field shows e.g. "2/3" for the second of three
                    // sheets.
                    pdfFormFields.SetField("HojaActual" + pagina, (paginaCurrent + 1).ToString());

                    pdfFormFields.RenameField("Hojas", "Hojas" + pagina);
                    pdfFormFields.SetField("Hojas" + pagina, Declaraciones.ToString());

                    pdfFormFields.RenameField("Hoja_TotalHojas", "Hoja_TotalHojas" + pagina);
                    pdfFormFields.SetField("Hoja_TotalHojas" + pagina, (paginaCurrent + 1).ToString() + "/" + Declaraciones.ToString());

                    pdfFormFields.RenameField("Nidentificativo", "Nidentificativo" + pagina);
                    pdfFormFields.SetField("Nidentificativo" + pagina, modelo.Justificante.Safe());

                    pdfFormFields.RenameField("NIFDeclarante", "NIFDeclarante" + pagina);
                    pdfFormFields.SetField("NIFDeclarante" + pagina, modelo.NifCif.Safe());

                    pdfFormFields.RenameField("ApellidosNombreRazonSocialDeclarante", "ApellidosNombreRazonSocialDeclarante" + pagina);
                    pdfFormFields.SetField("ApellidosNombreRazonSocialDeclarante" + pagina, modelo.NifCif.Safe());

                    pdfFormFields.RenameField("Ejer", "Ejer" + pagina);
                    pdfFormFields.SetField("Ejer" + pagina, modelo.Ejercicio.ToString());

                    pdfFormFields.RenameField("Hoja", "Hoja" + pagina);
                    pdfFormFields.SetField("Hoja" + pagina, (paginaCurrent + 1).ToString());

                    //Recorre los 3 registros, si es que están poblados
                    for (int i = 1; i <= MaximoRegistros; i++)
                    {
                        // When fewer than three records remain, the extra slots are neither
                        // renamed nor filled and keep their template names.
                        if (modelo.Registros.Count > RegistrosIndice)
                        {
                            // Slot field names are the base name, then the slot digit for slots 2
                            // and 3 only, then the sheet suffix. The third slot on sheet index 1
                            // is thus "NIFPerceptor3" + "1" = "NIFPerceptor31".
                            pdfFormFields.RenameField("NIFPerceptor" + (i == 1 ? string.Empty : i.ToString()), "NIFPerceptor" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("NIFPerceptor" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].NIF.Safe());
                            pdfFormFields.RenameField("NIFRepresentante" + (i == 1 ? string.Empty : i.ToString()), "NIFRepresentante" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("NIFRepresentante" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].NifRepresentante.Safe());
                            pdfFormFields.RenameField("ApellidosNombreRazonSocialPerceptor" + (i == 1 ? string.Empty : i.ToString()), "ApellidosNombreRazonSocialPerceptor" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("ApellidosNombreRazonSocialPerceptor" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].NombreCompleto.Safe());
                            pdfFormFields.RenameField("Provincia" + (i == 1 ? string.Empty : i.ToString()), "Provincia" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("Provincia" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].CodigoProvincia.Safe());
                            pdfFormFields.RenameField("EjercicioDevengo" + (i == 1 ? string.Empty : i.ToString()), "EjercicioDevengo" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            // A null EjercicioDevengo is written as an empty string.
                            pdfFormFields.SetField("EjercicioDevengo" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].EjercicioDevengo != null ? modelo.Registros[RegistrosIndice].EjercicioDevengo.ToString() : string.Empty);
                            pdfFormFields.RenameField("Clave" + (i == 1 ? string.Empty : i.ToString()), "Clave" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("Clave" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].Clave.Safe());
                            pdfFormFields.RenameField("Subclave" + (i == 1 ? string.Empty : i.ToString()), "Subclave" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("Subclave" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].Subclave.Safe());
                            pdfFormFields.RenameField("PercepcionIntegra" + (i == 1 ? string.Empty : i.ToString()), "PercepcionIntegra" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("PercepcionIntegra" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].Percepcion.Redondear().ToString());
                            // The sheet's Percepciones total adds the rounded Percepcion,
                            // Valoracion, ILTPercepcion and ILTValoracion of each record. A record
                            // with Percepcion 1000, Valoracion 200 and no ILT amounts adds 1200.
                            SumaImporte = SumaImporte + modelo.Registros[RegistrosIndice].Percepcion.Redondear();
                            pdfFormFields.RenameField("RetencionesPracticadas" + (i == 1 ? string.Empty : i.ToString()), "RetencionesPracticadas" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("RetencionesPracticadas" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].Retenciones.Redondear().ToString());
                            // The sheet's retention total adds the rounded Retenciones,
                            // IngresoACuenta, ILTRetenciones and ILTIngresoACuenta of each record.
                            // The "repercutido" amounts are shown in their fields but not summed.
                            SumaRetencion = SumaRetencion + modelo.Registros[RegistrosIndice].Retenciones.Redondear();
                            pdfFormFields.RenameField("TipoRelacion" + (i == 1 ? string.Empty : i.ToString()), "TipoRelacion" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("TipoRelacion" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].TipoContrato.ToString());
                            pdfFormFields.RenameField("Valoracion" + (i == 1 ? string.Empty : i.ToString()), "Valoracion" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("Valoracion" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].Valoracion.Redondear().ToString());
                            SumaImporte = SumaImporte + modelo.Registros[RegistrosIndice].Valoracion.Redondear();
                            pdfFormFields.RenameField("IngresosACuentaEfectuado" + (i == 1 ? string.Empty : i.ToString()), "IngresosACuentaEfectuado" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("IngresosACuentaEfectuado" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].IngresoACuenta.Redondear().ToString());
                            SumaRetencion = SumaRetencion + modelo.Registros[RegistrosIndice].IngresoACuenta.Redondear();
                            pdfFormFields.RenameField("IngresosACuentaRepercutido" + (i == 1 ? string.Empty : i.ToString()), "IngresosACuentaRepercutido" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("IngresosACuentaRepercutido" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].IngresoACuentaRepercutido.Redondear().ToString());
                            pdfFormFields.RenameField("Descendientes" + (i == 1 ? string.Empty : i.ToString()), "Descendientes" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("Descendientes" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].TotalDescendientes.ToString());
                            pdfFormFields.RenameField("Discapacidad" + (i == 1 ? string.Empty : i.ToString()), "Discapacidad" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("Discapacidad" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].Discapacidad.ToString());

                            pdfFormFields.RenameField("PercepcionIntegraILT" + (i == 1 ? string.Empty : i.ToString()), "PercepcionIntegraILT" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("PercepcionIntegraILT" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].ILTPercepcion.Redondear().ToString());
                            SumaImporte = SumaImporte + modelo.Registros[RegistrosIndice].ILTPercepcion.Redondear();
                            pdfFormFields.RenameField("RetencionesPracticadasILT" + (i == 1 ? string.Empty : i.ToString()), "RetencionesPracticadasILT" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("RetencionesPracticadasILT" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].ILTRetenciones.Redondear().ToString());
                            SumaRetencion = SumaRetencion + modelo.Registros[RegistrosIndice].ILTRetenciones.Redondear();
                            pdfFormFields.RenameField("ValoracionILT" + (i == 1 ? string.Empty : i.ToString()), "ValoracionILT" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("ValoracionILT" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].ILTValoracion.Redondear().ToString());
                            SumaImporte = SumaImporte + modelo.Registros[RegistrosIndice].ILTValoracion.Redondear();
                            pdfFormFields.RenameField("IngresosACuentaEfectuadoILT" + (i == 1 ? string.Empty : i.ToString()), "IngresosACuentaEfectuadoILT" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("IngresosACuentaEfectuadoILT" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].ILTIngresoACuenta.Redondear().ToString());
                            SumaRetencion = SumaRetencion + modelo.Registros[RegistrosIndice].ILTIngresoACuenta.Redondear();
                            pdfFormFields.RenameField("IngresosACuentaRepercutidoILT" + (i == 1 ? string.Empty : i.ToString()), "IngresosACuentaRepercutidoILT" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("IngresosACuentaRepercutidoILT" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].ILTIngresoACuentaRepercutido.Redondear().ToString());
                            pdfFormFields.RenameField("ImporteNoIntegrableIRPF" + (i == 1 ? string.Empty : i.ToString()), "ImporteNoIntegrableIRPF" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("ImporteNoIntegrableIRPF" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].ReduccionesAplicables.Redondear().ToString());
                            pdfFormFields.RenameField("GastosDeducibles" + (i == 1 ? string.Empty : i.ToString()), "GastosDeducibles" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("GastosDeducibles" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].GastosDeducibles.Redondear().ToString());
                            pdfFormFields.RenameField("PensionCompensatoria" + (i == 1 ? string.Empty : i.ToString()), "PensionCompensatoria" + (i == 1 ? string.Empty : i.ToString()) + pagina);
                            pdfFormFields.SetField("PensionCompensatoria" + (i == 1 ? string.Empty : i.ToString()) + pagina, modelo.Registros[RegistrosIndice].PensionesCompensatorias.Redondear().ToString());
                        }
                        // The cursor advances even for empty slots. This keeps every sheet's
                        // starting position fixed at a multiple of three.
                        RegistrosIndice++;
                    }

                    pdfFormFields.RenameField("Percepciones", "Percepciones" + pagina);
                    // The totals are sums of already rounded values, rounded once more before
                    // being written.
                    pdfFormFields.SetField("Percepciones" + pagina, SumaImporte.Redondear().Safe());
                    pdfFormFields.RenameField("RetencionesEIngresosACuenta", "RetencionesEIngresosACuenta" + pagina);
                    pdfFormFields.SetField("RetencionesEIngresosACuenta" + pagina, SumaRetencion.Redondear().Safe());

                    pdfStamper.FormFlattening = false;
                }

                // Paths are added in sheet order, which sets the page order of the merged output.
                pdfs.Add(FilePath);

                readerHoja.Close();

                // The counter is reset to the real index only when it was swapped for a larger
                // suffix. Without this, the loop would continue from the larger value and end
                // early, e.g. after suffix 8888 on the third sheet.
                if (pagina == 8888 || pagina == 88888 || pagina == 888888 || pagina == 9999 || pagina == 99999 || pagina == 999999)
                {
                    pagina = paginaCurrent;
                }

                #endregion
            }

            #region Final Document Join Merge

            //Join all files
            PdfImportedPage InternationalPage = null;

            //Ordenamos por nif del perceptor y se añaden 3 perceptores por hoja
            //Con esta misma lógica rellenamos los campos de las hojas siguientes
            using (PdfReader mainFile = new PdfReader(sNewFileName))
            using (FileStream fs = new FileStream(filePath, FileMode.Create))
            using (Document document = new Document())
            using (PdfCopy writer = new PdfCopy(document, fs))
            {
                document.Open();
                // Only page 1 of the stamped cover file is imported, the declarant summary page.
                InternationalPage = writer.GetImportedPage(mainFile, 1);
                writer.AddPage(InternationalPage);

                foreach (var pdf in pdfs)
                {
                    using (PdfReader compareFile = new PdfReader(pdf))
                    {
                        // Each sheet file is a full copy of the template, but only its page 2, the
                        // filled detail sheet, is taken. The template therefore needs at least two
                        // pages.
                        InternationalPage = writer.GetImportedPage(compareFile, 2);
                        writer.AddPage(InternationalPage);
                    }
                }

                writer.SetPdfVersion(PdfWriter.PdfVersion17);
                // FreeReader releases the writer's hold on the cover reader before the document is
                // closed and the readers are disposed.
                writer.FreeReader(mainFile);
                document.Close();
            }

            //Eliminamos archivos temporales
            PdfHelper.DeleteFile(sOrigFileName);
            #endregion           

            // The returned path is the merged file inside the given directory. The cover and sheet
            // temporary files are not included in it.
            return filePath;
        }

        public string ImprimirModelo296(Modelo296Dto modelo, string directorio)
        {
            string returnData = string.Empty;
            // Printing is dispatched on the runtime type of the model. Only Modelo296AEATDto is
            // handled; any other instance gets an empty string back.
            if (modelo is Modelo296AEATDto)
                returnData = ImprimirModelo296AEAT((Modelo296AEATDto)modelo, directorio);
            return returnData;
        }
    }
}
