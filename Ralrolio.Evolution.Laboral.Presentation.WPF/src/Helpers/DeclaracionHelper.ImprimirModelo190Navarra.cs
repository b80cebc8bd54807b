/*
 * Builds a Navarra form 190 PDF from one PDF template: the filled first page is the cover,
 * followed by one filled second page for every three recipient records. The method first stamps
 * the declarant's summary fields into a temporary copy of the template. It then sorts the records
 * by NIF and stamps each group of three into its own temporary copy, renaming every field with a
 * per-sheet suffix. Finally it merges page 1 of the cover copy with page 2 of each sheet copy into
 * `directorio`, deletes the extracted template and returns the output path.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Microsoft.Win32;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using iTextSharp.text.pdf;
using iTextSharp.text;


namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class DeclaracionHelper 
    {

        #region IMPRIMIR

        /// <summary>
        /// Writes the declaration PDF and returns its full path. `modelo.Registros` is replaced by
        /// a copy sorted by NIF, so the caller's model holds the sorted list afterwards.
        /// `directorio` must already exist, because `FileStream` with `FileMode.Create` does not
        /// create folders, and a file of the same name is overwritten.
        /// </summary>
        private string ImprimirModelo190Navarra(Modelo190NavarraDto modelo, string directorio)
        {

            //Plantilla
            string origenPDF = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo190Navarra.pdf");
            string pdfTemporalDestino = PdfHelper.GetTempFilePath("Modelo190" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // VERSION 0A

            PdfReader.AllowOpenWithFullPermissions = true;
            // For example, NifCif "A1" and Ejercicio 2020 give "A1_-0A_2020.190Navarra.pdf".
            string pdfDestinoFinalNombre = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, "-0A", modelo.Ejercicio, "190Navarra.pdf");

            pdfDestinoFinalNombre = System.IO.Path.Combine(directorio, pdfDestinoFinalNombre);
            PdfReader.AllowOpenWithFullPermissions = true;            
            PdfReader reader = new PdfReader(origenPDF);


            // The cover is stamped into its own temporary file. Only its first page is used in the
            // merge further down.
            using (var stamper = new PdfStamper(reader, new FileStream(pdfTemporalDestino, FileMode.Create)))
            {
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                AcroFields pdfFormFields = stamper.AcroFields;

                // These are the template's own field names, left unrenamed because this copy
                // contributes just one page to the output.
                pdfFormFields.SetField("NIF", modelo.NifCif.ToString());
                pdfFormFields.SetField("Apellidos y nombre, denominación o razón social", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());
                pdfFormFields.SetField("Año", modelo.Ejercicio.ToString());
                pdfFormFields.SetField("NIdentificativo1", modelo.Justificante.Safe());
                pdfFormFields.SetField("NúmeroPerceptoresRelacionados", modelo.TotalPerceptores.ToString());
                // Totals come precomputed on the model and are only rounded for display here,
                // unlike the per-sheet totals below, which are summed from the records.
                pdfFormFields.SetField("ImportePercepcionesRelacionadas", modelo.TotalPercepciones.Redondear().ToString());
                pdfFormFields.SetField("ImporteRetencionesIngresosacuentaRelacionados", modelo.TotalRetenciones.Redondear().ToString());

                // Company data is loaded by NIF and exercise for two things: the town printed on
                // the cover and an optional signature image.
                EmpresaLaboralDto empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                pdfFormFields.SetField("Población", empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe());
                // Today's date is written with the full month name in the current culture.
                pdfFormFields.SetField("FechaFirma", DateTime.Now.ToString("dd/MMMM/yyyy"));
                pdfFormFields.SetField("DeclaranteRepresentante", "0");
                pdfFormFields.SetField("PresentadorRepresentante", "0");
                pdfFormFields.SetField("Firma", modelo.NombrePersonaContacto.Safe());
                pdfFormFields.SetField("CargoEmpleo", string.Empty);
                pdfFormFields.SetField("Sello de entrada", string.Empty);
                if (empresa.Empresa.Firma != null)
                {
                    // The signature image is drawn at the position given by the "Firma_af_image"
                    // field, and only when the company has one stored.
                    PdfHelper.AddImage(stamper, pdfFormFields, "Firma_af_image", empresa.Empresa.Firma.Data);
                }

                // Flattening stays off so the filled fields remain editable form fields in the
                // final PDF.
                stamper.FormFlattening = false;
            }

            // calculamos el núm de hojas
            int numHojas;
            // The sheet count is the record count divided by three, rounded up. Seven records give
            // 7 % 3 = 1, so 7 / 3 + 1 = 3 sheets; six records give exactly 2. With no records the
            // result is 0, so no sheets are produced and the output holds only the cover.
            if (modelo.Registros.Count() % 3 == 0)
            {
                numHojas = modelo.Registros.Count() / 3;
            }
            else
            {
                numHojas = (modelo.Registros.Count() / 3) + 1;
            }
            // The cover stamper is already disposed, so the template reader can be closed here.
            // The template file itself is still needed by every sheet below.
            reader.Close();


            // ordenamos la lista de registros por NIF del perceptor
            List<string> PDFparaImposicionesModelo = new List<string>();
            // `ir` is the running index into the sorted records and is shared across all sheets.
            // It advances by three per sheet whether or not a slot was filled.
            int ir = 0;
            // The sort happens after `numHojas` is computed, which is harmless because sorting
            // does not change the count.
            modelo.Registros = new System.Collections.ObjectModel.ObservableCollection<RegistroModeloDto>(modelo.Registros.OrderBy(x => x.NIF));


            // Rellenamos las hojas
            for (int i = 0; i < numHojas; i++)
            {
                // `numhoja` keeps the zero-based sheet index, because `i` is overwritten below and
                // used only as the field-name suffix until it is restored at the end of the
                // iteration.
                int numhoja = i;
                // Slot fields 2 and 3 are already named "Clave2" or "Clave3". The suffix is
                // offset so every sheet's suffix has the same number of digits, and a slot-2 or
                // slot-3 name can never equal the slot-1 name of another sheet.
                i = numhoja + 1000000;

                // These per-sheet sums start at zero for each sheet and add unrounded amounts. The
                // rounded sheet total can therefore differ from the sum of the rounded cells shown
                // on the sheet.
                decimal totalPercepciones = 0;
                decimal totalRetenciones = 0;

                // Creamos archivo temporal para rellenar
                string PDFpara3DatosIndv = PdfHelper.GetTempFilePath("Modelo190_" + (i).ToString() + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                PdfReader.AllowOpenWithFullPermissions = true;
                // Each sheet reads a fresh copy of the template, so every sheet starts with the
                // template's original field names.
                PdfReader reader1 = new PdfReader(origenPDF);

                using (var stamper1 = new PdfStamper(reader1, new FileStream(PDFpara3DatosIndv, FileMode.Create)))
                {
                    stamper1.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                    AcroFields pdfFormFields1 = stamper1.AcroFields;

                    // Every field is renamed with the suffix before it is set. All sheets come
                    // from the same template and end up merged into one file, and the suffix keeps
                    // each sheet's fields from sharing a name with another sheet's.
                    pdfFormFields1.RenameField("NIF declarante", "NIF declarante" + i);
                    pdfFormFields1.SetField("NIF declarante" + i, modelo.NifCif.Safe());
                    pdfFormFields1.RenameField("Ejercicio interior", "Ejercicio interior" + i);
                    pdfFormFields1.SetField("Ejercicio interior" + i, modelo.Ejercicio.ToString());
                    pdfFormFields1.RenameField("HojaActual", "HojaActual" + i);
                    // The page number is 1-based. The second of three sheets (`numhoja` 1) shows
                    // "2" here and "2/3" in the combined field below.
                    pdfFormFields1.SetField("HojaActual" + i, (numhoja + 1).ToString());
                    pdfFormFields1.RenameField("Hojas", "Hojas" + i);
                    pdfFormFields1.SetField("Hojas" + i, numHojas.ToString());
                    pdfFormFields1.RenameField("Hoja_TotalHojas", "Hoja_TotalHojas" + i);
                    pdfFormFields1.SetField("Hoja_TotalHojas" + i, (numhoja + 1).ToString() + "/" + numHojas.ToString());
                    pdfFormFields1.RenameField("Nidentificativo", "Nidentificativo" + i);
                    pdfFormFields1.SetField("Nidentificativo" + i, modelo.Justificante.Safe());
                    
                    // Each sheet has three recipient slots. Slot 1 uses the bare template field
                    // names; slots 2 and 3 append "2" or "3" before the sheet suffix. On the first
                    // sheet, slot 2 turns "Clave2" into "Clave21000000".
                    for (int j = 1; j <= 3; j++)
                    {
                        // When the records run out partway through the last sheet, the remaining
                        // slots are left untouched, so they keep their unrenamed template names
                        // and default values.
                        if (modelo.Registros.Count > ir)
                        {
                            // Datos del perceptor

                            pdfFormFields1.RenameField("NIF perceptor" + (j == 1 ? string.Empty : j.ToString()), "NIF perceptor" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("NIF perceptor" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].NIF.Safe());
                            pdfFormFields1.RenameField("NIF representante legal" + (j == 1 ? string.Empty : j.ToString()), "NIF representante legal" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("NIF representante legal" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].NifRepresentante.Safe());
                            pdfFormFields1.RenameField("Apellidos y nombre perceptor o denominación entidad" + (j == 1 ? string.Empty : j.ToString()), "Apellidos y nombre perceptor o denominación entidad" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Apellidos y nombre perceptor o denominación entidad" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].NombreCompleto.Safe());

                            pdfFormFields1.RenameField("Provincia" + (j == 1 ? string.Empty : j.ToString()), "Provincia" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Provincia" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].CodigoProvincia.Safe());
                            pdfFormFields1.RenameField("Provincia" + (j == 1 ? string.Empty : j.ToString()), "Provincia" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Provincia" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].CodigoProvincia.Safe());

                            pdfFormFields1.RenameField("Ejercicio devengo" + (j == 1 ? string.Empty : j.ToString()), "Ejercicio devengo" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Ejercicio devengo" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].EjercicioDevengo.ToString());
                            pdfFormFields1.RenameField("Clave" + (j == 1 ? string.Empty : j.ToString()), "Clave" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Clave" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].Clave.Safe());
                            pdfFormFields1.RenameField("Subclave" + (j == 1 ? string.Empty : j.ToString()), "Subclave" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Subclave" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].Subclave.Safe());

                            pdfFormFields1.RenameField("Dinerarias" + (j == 1 ? string.Empty : j.ToString()), "Dinerarias" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Dinerarias" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].Percepcion.Redondear().ToString());
                            // The sheet's perceptions total adds four amounts per record:
                            // monetary, in-kind valuation, and their ILT counterparts. For
                            // example, 100 + 20 + 30 + 0 adds 150.
                            totalPercepciones += modelo.Registros[ir].Percepcion;

                            pdfFormFields1.RenameField("Valoración" + (j == 1 ? string.Empty : j.ToString()), "Valoración" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Valoración" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].Valoracion.Redondear().ToString());
                            totalPercepciones += modelo.Registros[ir].Valoracion;

                            // *************** ILT
                            pdfFormFields1.RenameField("Dinerarias ILT" + (j == 1 ? string.Empty : j.ToString()), "Dinerarias ILT" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Dinerarias ILT" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].ILTPercepcion.Redondear().ToString());
                            totalPercepciones += modelo.Registros[ir].ILTPercepcion;

                            pdfFormFields1.RenameField("Valoración ILT" + (j == 1 ? string.Empty : j.ToString()), "Valoración ILT" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Valoración ILT" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].ILTValoracion.Redondear().ToString());
                            totalPercepciones += modelo.Registros[ir].ILTValoracion;

                            pdfFormFields1.RenameField("Retenciones practicadas" + (j == 1 ? string.Empty : j.ToString()), "Retenciones practicadas" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Retenciones practicadas" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].Retenciones.Redondear().ToString());
                            // The sheet's withholdings total adds retentions and payments on
                            // account, each with its ILT counterpart. The "repercutidos" amounts
                            // below are printed but not added to either total.
                            totalRetenciones += modelo.Registros[ir].Retenciones;

                            pdfFormFields1.RenameField("Ingresos a cuenta efectuados" + (j == 1 ? string.Empty : j.ToString()), "Ingresos a cuenta efectuados" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Ingresos a cuenta efectuados" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].IngresoACuenta.Redondear().ToString());
                            totalRetenciones += modelo.Registros[ir].IngresoACuenta;
                            // *************** ILT
                            pdfFormFields1.RenameField("Retenciones practicadas ILT" + (j == 1 ? string.Empty : j.ToString()), "Retenciones practicadas ILT" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Retenciones practicadas ILT" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].ILTRetenciones.Redondear().ToString());
                            totalRetenciones += modelo.Registros[ir].ILTRetenciones;

                            pdfFormFields1.RenameField("Ingresos a cuenta efectuados ILT" + (j == 1 ? string.Empty : j.ToString()), "Ingresos a cuenta efectuados ILT" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Ingresos a cuenta efectuados ILT" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].ILTIngresoACuenta.Redondear().ToString());
                            totalRetenciones += modelo.Registros[ir].ILTIngresoACuenta;
                            // *************** ILT

                            pdfFormFields1.RenameField("Ingresos a cuenta repercutidos" + (j == 1 ? string.Empty : j.ToString()), "Ingresos a cuenta repercutidos" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Ingresos a cuenta repercutidos" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].IngresoACuentaRepercutido.Redondear().ToString());
                            pdfFormFields1.RenameField("Ingresos a cta repercutidos ILT" + (j == 1 ? string.Empty : j.ToString()), "Ingresos a cta repercutidos ILT" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Ingresos a cta repercutidos ILT" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].ILTIngresoACuentaRepercutido.Redondear().ToString());

                            // *************** ILT

                            pdfFormFields1.RenameField("Ejercicio devengo" + (j == 1 ? string.Empty : j.ToString()), "Ejercicio devengo" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Ejercicio devengo" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].EjercicioDevengo.ToString());

                            /*DATOS AEAT*/
                            pdfFormFields1.RenameField("Ceuta o Melilla" + (j == 1 ? string.Empty : j.ToString()), "Ceuta o Melilla" + (j == 1 ? string.Empty : j.ToString()) + i);
                            // Boolean flags are written as the strings "1" or "0".
                            pdfFormFields1.SetField("Ceuta o Melilla" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].CeutaOMelilla ? "1" : "0");
                            pdfFormFields1.RenameField("Año nacimiento perceptor" + (j == 1 ? string.Empty : j.ToString()), "Año nacimiento perceptor" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Año nacimiento perceptor" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].AnyoNacimiento.ToString());
                            pdfFormFields1.RenameField("Ndescendientes" + (j == 1 ? string.Empty : j.ToString()), "Ndescendientes" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Ndescendientes" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].TotalDescendientes.ToString());
                            pdfFormFields1.RenameField("Tipo relación" + (j == 1 ? string.Empty : j.ToString()), "Tipo relación" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Tipo relación" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].TipoContrato.ToString());
                            pdfFormFields1.RenameField("Reducciones aplicables" + (j == 1 ? string.Empty : j.ToString()), "Reducciones aplicables" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Reducciones aplicables" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].ReduccionesAplicables.Redondear().ToString());
                            pdfFormFields1.RenameField("Gastos deducibles" + (j == 1 ? string.Empty : j.ToString()), "Gastos deducibles" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Gastos deducibles" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].GastosDeducibles.Redondear().ToString());
                            pdfFormFields1.RenameField("Pensiones compensatorias" + (j == 1 ? string.Empty : j.ToString()), "Pensiones compensatorias" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Pensiones compensatorias" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].PensionesCompensatorias.Redondear().ToString());
                            pdfFormFields1.RenameField("Anualidades por alimentos" + (j == 1 ? string.Empty : j.ToString()), "Anualidades por alimentos" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Anualidades por alimentos" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].AnualidadesPorAlimentos.Redondear().ToString());
                            pdfFormFields1.RenameField("Adquisición o rehabilitación vivienda habitual" + (j == 1 ? string.Empty : j.ToString()), "Adquisición o rehabilitación vivienda habitual" + (j == 1 ? string.Empty : j.ToString()) + i);
                            pdfFormFields1.SetField("Adquisición o rehabilitación vivienda habitual" + (j == 1 ? string.Empty : j.ToString()) + i, modelo.Registros[ir].PrestamoVivienda ? "1" : "0");                      

                        }
                        // The increment sits outside the `if`, so `ir` moves on even for empty
                        // slots. It can pass the end of the list, which is harmless because every
                        // use is guarded by the count check.
                        ir++;
                    }

                    pdfFormFields1.RenameField("PercepcionesTotalHoja", "PercepcionesTotalHoja" + i);
                    // The totals cover only the records placed on this sheet, not the whole
                    // declaration.
                    pdfFormFields1.SetField("PercepcionesTotalHoja" + i, totalPercepciones.Redondear().Safe());

                    pdfFormFields1.RenameField("RetencionesIngresosActaTotalHoja", "RetencionesIngresosActaTotalHoja" + i);
                    pdfFormFields1.SetField("RetencionesIngresosActaTotalHoja" + i, totalRetenciones.Redondear().Safe());


                    // As with the cover, fields stay unflattened, so the renamed fields survive
                    // into the merged document.
                    stamper1.FormFlattening = false;
                }



                // Paths are collected in sheet order, and the merge below appends pages in this
                // same order.
                PDFparaImposicionesModelo.Add(PDFpara3DatosIndv);
                // cerramos plantilla individual a la hoja actual
                reader1.Close();
                // i is set back to the real sheet index so that the loop's i++ moves on to the
                // next sheet.
                switch (i)
                {
                    // Every branch of this switch, whether a listed value or the default, ends by
                    // assigning `numhoja` back to `i`. The loop therefore continues in the same
                    // way for any suffix value.
                    case 8888:
                    case 88888:
                    case 888888:
                    case 9999:
                    case 99999:
                    case 999999:
                        {
                            i = numhoja;
                            break;
                        }
                    default:
                        i = numhoja;
                        continue;
                }
            }
            // The final document is assembled by page copying rather than stamping, so each page
            // keeps its own filled and renamed fields.
            PdfImportedPage copyPages = null;
            // This reader opens the stamped cover file, not the blank template.
            PdfReader reader2 = new PdfReader(pdfTemporalDestino);
            // `FileMode.Create` truncates an existing file of the same name in the target
            // directory.
            using (FileStream fs = new FileStream(pdfDestinoFinalNombre, FileMode.Create))
            {
                using (Document document = new Document())
                {
                    using (PdfCopy copy = new PdfCopy(document, fs))
                    {
                        document.Open();

                        //Add cover page
                        copyPages = copy.GetImportedPage(reader2, 1);
                        copy.AddPage(copyPages);

                        //Add the imported pdf pages
                        foreach (string pdfHoja in PDFparaImposicionesModelo)
                        {
                            PdfReader importedMemo = new PdfReader(pdfHoja);
                            // Page 2 of each sheet file is the detail page that was filled for
                            // that sheet. The template therefore needs at least two pages.
                            copyPages = copy.GetImportedPage(importedMemo, 2);
                            copy.AddPage(copyPages);
                            importedMemo.Close();
                        }                        

                        copy.SetPdfVersion(PdfWriter.PdfVersion17);
                        // The cover reader's resources are released from the copy before the
                        // document is closed.
                        copy.FreeReader(reader2);

                        document.Close();
                    }
                }
            }

            // The cover reader is closed only after the merged document has been written, because
            // the copy still reads from it until then.
            reader2.Close();
            // Only the template extracted from the resources is deleted here. The cover and sheet
            // temporary files are not removed by this method.
            PdfHelper.DeleteFile(origenPDF);
            // The returned path combines `directorio` with the name built from NIF and exercise.
            return pdfDestinoFinalNombre;
        }


        #endregion

    }

   

}
