/*
 * Fills the Gipuzkoa model 190 PDF form from a Modelo190GuipuzcoaDto and writes the result as one
 * merged PDF in the given directory. A temporary copy of the embedded template is stamped once for
 * the summary page. It is then stamped again for each detail sheet of three records, with every
 * field renamed by a per-sheet suffix. Finally, page 1 of the summary file and page 2 of each
 * sheet file are copied, in order, into the final document. The records are sorted by NIF before
 * the sheets are filled, and the template copy is deleted at the end.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    #region Usings
    using Ralrolio.Evolution.Application.Helpers;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Domain.Entities;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Collections.ObjectModel;
    using Ralrolio.Core.Infraestructure.Utils;

    #endregion

    /// <summary>
    /// Helper to manage all the PDF foms functionality.
    /// </summary>
    public partial class DeclaracionHelper
    {
        /// <summary>
        /// Imprime la declaración informativa del modelo 190 de Guipuzcoa.
        /// </summary>
        /// <param name="modelo">Modelo de la declaración a imprimir.</param>
        /// <param name="directorio">Directorio donde generar los archivos temporales</param>
        /// <returns>Imagen PDF.</returns>
        private string ImprimirModelo190Guipuzcoa(Modelo190GuipuzcoaDto modelo, string directorio)
        {

            // Every PdfReader below opens this temporary copy of the embedded template. It is the
            // one file deleted before returning.
            string origen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo190Guipuzcoa.pdf");

            // The summary page is stamped into this intermediate file. Only its first page is
            // later copied into the final document.
            string destino_temp = PdfHelper.GetTempFilePath("Modelo190" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This is a static iTextSharp flag, so it affects every PdfReader in the process. It
            // is set before each reader is created so the template opens even if it carries owner
            // restrictions.
            PdfReader.AllowOpenWithFullPermissions = true;

            // The name takes the form "{NifCif}_-0A_{Ejercicio}.190Guipuzcoa.pdf". Combined with
            // the directory, it gives the path that is returned.
            string nombreFinal = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, "-0A", modelo.Ejercicio, "190Guipuzcoa.pdf");
            nombreFinal = Path.Combine(directorio, nombreFinal);

            PdfReader.AllowOpenWithFullPermissions = true;

            // This reader stays open until after the stamper is disposed, and is closed explicitly
            // further down.
            PdfReader origenReader = new PdfReader(origen);
            using (var fs = new FileStream(destino_temp, FileMode.Create))
            using (var stamper = new PdfStamper(origenReader, fs))
            {
                // The summary and sheet files are all written as PDF 1.7, the same version set on
                // the merged copy.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                var form = stamper.AcroFields;
                // These flags only ever set the field. When false, the field keeps whatever value
                // the template has.
                if (modelo.Complementaria)
                    form.SetField("Complementaria", "1");
                if (modelo.Sustitutiva)
                    form.SetField("Sustitutiva", "1");

                form.SetField("Ejercicio", modelo.Ejercicio.ToString());
                // The declarant NIF fills this field here and the "NIFDeclarante" field on every
                // detail sheet.
                form.SetField("IFZNIF", modelo.NifCif.ToString());

                // Apellidos i nombre o razon social
                form.SetField("ApellidosNombre_RazonSocial", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());
                // Apellidos y nombre del contacto
                form.SetField("ApellidosNombre", modelo.NombrePersonaContacto.Safe());
                // The contact fields come straight from the model; only the representative data
                // below is looked up.
                form.SetField("Telefono", modelo.TelefonoPersonaContacto.Safe());
                form.SetField("Email", modelo.EmailPersonaContacto.Safe());

                // Get the representante info from the Service
                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                // The representative comes from the company's main centre. When none is set, the
                // NIF, name and position fields are written as empty strings.
                form.SetField("NADNI", empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.NifCif.Safe() : string.Empty);
                form.SetField("ApellidosNombreRep", empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.GetApellidosNombre().Safe() : string.Empty);

                //total(personas Personas asalariadas)
                form.SetField("NumTotalPercepciones", modelo.TotalPerceptores.ToString());
                // The totals come precomputed in the model and are not summed from the records
                // here.
                form.SetField("ImpTotalPercepciones", modelo.TotalPercepciones.Redondear().ToString());
                form.SetField("ImpTotalRetencionesIngresos", modelo.TotalRetenciones.Redondear().ToString());

                // The date is today's, formatted with the current culture's short date pattern.
                form.SetField("Fecha", DateTime.Now.ToShortDateString());
                form.SetField("Firma", string.Empty);
                form.SetField("Cargo", empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.CargoFirmaIrpf.Safe() : string.Empty);

                if (empresa.Empresa.Firma != null)
                {
                    // The stored signature bytes are placed as an image over the "Firma_af_image"
                    // field, and only when the company has a signature.
                    PdfHelper.AddImage(stamper, form, "Firma_af_image", empresa.Empresa.Firma.Data);
                }

                // Fields are left interactive rather than flattened. They therefore survive into
                // the merged document, which is why each detail sheet renames its fields.
                stamper.FormFlattening = false;
            }

            // Despite its name, this holds the number of detail sheets, which is the record count
            // divided by three and rounded up. For example, 7 records give 7/3 = 2 with a
            // remainder, so 3 sheets; 6 records give exactly 2; 0 records give 0 sheets and a
            // document with only the summary page.
            int registrosPorHoja;

            if (modelo.Registros.Count() % 3 == 0)
                registrosPorHoja = modelo.Registros.Count() / 3;
            else
                registrosPorHoja = modelo.Registros.Count() / 3 + 1;

            // Closed only now, once the stamper has finished writing the summary file.
            origenReader.Close();
            List<string> ficherosTemporales = new List<string>();

            // Por cada 3 filas
            int inicio = 0;

            // The model's collection is replaced by a NIF-ordered copy, so the caller's modelo
            // also sees the sorted order. Records are then consumed three per sheet in that order.
            modelo.Registros = new ObservableCollection<RegistroModeloDto>(modelo.Registros.OrderBy(x => x.NIF));
            // Inside the body, i is overwritten with the sheet's field-name suffix while j keeps
            // the real sheet index. Sheet 2 uses 8888 and sheet 3 uses 9999, and 22, 33, 222 and
            // 333 map likewise to 88888, 99999, 888888 and 999999. Any other sheet j uses "1"
            // followed by j, so sheet 0 gives 10 and sheet 5 gives 15.
            for (int i = 0; i < registrosPorHoja; i++)
            {
                // A las hojas 2 y 3 se les ponen valores diferentes en el nombre del campo
                var j = i;
                if (i == 2)
                    i = 8888;
                if (i == 3)
                    i = 9999;
                if (i == 22)
                    i = 88888;
                if (i == 33)
                    i = 99999;
                if (i == 222)
                    i = 888888;
                if (i == 333)
                    i = 999999;
                // Every other sheet gets a leading 1 in its suffix, so a slot 2 or 3 name of one
                // sheet (e.g. sheet 0 slot 2) can never equal the slot 1 name of another (sheet 20).
                if (i == j)
                    i = int.Parse("1" + j);

                // The suffix goes into the temp name so that sheets created within the same second
                // still get distinct files.
                var destino_temp2 = PdfHelper.GetTempFilePath("Modelo190_" + i.ToString() + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                PdfReader.AllowOpenWithFullPermissions = true;
                // A fresh reader on the untouched template is opened for every sheet. This way the
                // renames always start from the template's base field names and do not compound
                // across sheets.
                PdfReader origenReader2 = new PdfReader(origen);
                using (var fs = new FileStream(destino_temp2, FileMode.Create))
                using (var stamper = new PdfStamper(origenReader2, fs))
                {
                    stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                    var form = stamper.AcroFields;

                    // Each header field is renamed first and then set under its new name. Setting
                    // the base name after the rename would not reach the field.
                    form.RenameField("NIFDeclarante", "NIFDeclarante" + i.ToString());
                    form.SetField("NIFDeclarante" + i.ToString(), modelo.NifCif.Safe());
                    form.RenameField("Ejercicio2", "Ejercicio2" + i.ToString());
                    form.SetField("Ejercicio2" + i.ToString(), modelo.Ejercicio.ToString());
                    form.RenameField("Hoja", "Hoja" + i.ToString());
                    // The printed sheet number uses j, the real zero-based index, plus one. It
                    // does not use the suffix held in i.
                    form.SetField("Hoja" + i.ToString(), (j + 1).ToString()); // Idea to make the "loop" works with 0
                    form.RenameField("TotalHojas", "TotalHojas" + i.ToString());
                    // Every sheet shows the same total, which is the computed sheet count.
                    form.SetField("TotalHojas" + i.ToString(), registrosPorHoja.ToString());

                    // Rellenar las 3 declaraciones de la hoja
                    for (int k = 1; k <= 3; k++)
                    {
                        // Asegurar que no exceso de números
                        if (modelo.Registros.Count > inicio)
                        {
                            // Renombrar campos dependiendo de cual es la posición (1, 2, 3)
                            // identidad declarado
                            String sBase = "NIFPerceptor" + (k == 1 ? string.Empty : k.ToString());
                            // Slot 1 uses the bare base name, while slots 2 and 3 append k before
                            // the suffix. For example, on sheet 0 (suffix 10), slot 2's
                            // "NIFPerceptor2" becomes "NIFPerceptor210".
                            form.RenameField(sBase, sBase + i.ToString());
                            // Record index inicio runs across sheets: sheet j, slot k reads record
                            // 3*j + k - 1 when it exists.
                            form.SetField(sBase + i.ToString(), modelo.Registros[inicio].NIF.Safe());

                            // identidad del representante legal
                            string sBase2 = "NIFRepresentante" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase2, sBase2 + i.ToString());
                            form.SetField(sBase2 + i.ToString(), modelo.Registros[inicio].NifRepresentante.Safe());

                            // apellidos y nombre o razon social
                            string sBase3 = "ApellidosNombreRazonSocial" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase3, sBase3 + i.ToString());
                            form.SetField(sBase3 + i.ToString(), modelo.Registros[inicio].NombreCompleto.Safe());

                            // provincia
                            string sBase4 = "Provincia" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase4, sBase4 + i.ToString());
                            form.SetField(sBase4 + i.ToString(), modelo.Registros[inicio].CodigoProvincia.Safe());

                            // clave
                            string sBase5 = "Clave" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase5, sBase5 + i.ToString());
                            form.SetField(sBase5 + i.ToString(), modelo.Registros[inicio].Clave.Safe());

                            // subcalve
                            string sBase6 = "Subclave" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase6, sBase6 + i.ToString());
                            form.SetField(sBase6 + i.ToString(), modelo.Registros[inicio].Subclave.Safe());

                            // Percepciones dinerarias
                            string sBase7 = "PercepcionesDinerarias" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase7, sBase7 + i.ToString());
                            // The amount fields are passed through Redondear before formatting,
                            // while counts, codes and the accrual year are written with a plain
                            // ToString.
                            form.SetField(sBase7 + i.ToString(), modelo.Registros[inicio].Percepcion.Redondear().ToString());

                            // Valoracion percepciones en especie
                            string sBase8 = "ValorPercepcionesEspecie" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase8, sBase8 + i.ToString());
                            form.SetField(sBase8 + i.ToString(), modelo.Registros[inicio].Valoracion.Redondear().ToString());

                            // Retenciones practicadas
                            string sBase9 = "RetencionesPracticadas" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase9, sBase9 + i.ToString());
                            form.SetField(sBase9 + i.ToString(), modelo.Registros[inicio].Retenciones.Redondear().ToString());

                            // Ingresos a cuenta efectuados
                            string sBase10 = "IngresosACuentaEfectuados" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase10, sBase10 + i.ToString());
                            form.SetField(sBase10 + i.ToString(), modelo.Registros[inicio].IngresoACuenta.Redondear().ToString());

                            // Ingresos a cuenta repercutidos
                            string sBase11 = "IngresosACuentaRepercutidos" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase11, sBase11 + i.ToString());
                            form.SetField(sBase11 + i.ToString(), modelo.Registros[inicio].IngresoACuentaRepercutido.Redondear().ToString());

                            // Ejercicio de devengo
                            string sBase12 = "EjercicioDevengo" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase12, sBase12 + i.ToString());
                            form.SetField(sBase12 + i.ToString(), modelo.Registros[inicio].EjercicioDevengo.ToString());

                            // Tipo de relacion
                            string sBase13 = "TipoRelacion" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase13, sBase13 + i.ToString());
                            // The contract type value fills the form's relation type field for
                            // this slot.
                            form.SetField(sBase13 + i.ToString(), modelo.Registros[inicio].TipoContrato.ToString());

                            // Percepciones dinerarias ILT
                            string sBase14 = "PercepcionesDinerariasILT" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase14, sBase14 + i.ToString());
                            form.SetField(sBase14 + i.ToString(), modelo.Registros[inicio].ILTPercepcion.Redondear().ToString());

                            // Valoracion percepciones en especie ILT
                            string sBase15 = "ValorPercepcionesEspecieILT" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase15, sBase15 + i.ToString());
                            form.SetField(sBase15 + i.ToString(), modelo.Registros[inicio].ILTValoracion.Redondear().ToString());

                            // Retenciones practicadas ILT
                            string sBase16 = "RetencionesPracticadasILT" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase16, sBase16 + i.ToString());
                            form.SetField(sBase16 + i.ToString(), modelo.Registros[inicio].ILTRetenciones.Redondear().ToString());

                            // Ingresos a cuenta efectuados ILT
                            string sBase17 = "IngresosACuentaEfectuadosILT" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase17, sBase17 + i.ToString());
                            form.SetField(sBase17 + i.ToString(), modelo.Registros[inicio].ILTIngresoACuenta.Redondear().ToString());

                            // Ingresos a cuenta repercutidos ILT
                            string sBase18 = "IngresosACuentaRepercutidosILT" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase18, sBase18 + i.ToString());
                            form.SetField(sBase18 + i.ToString(), modelo.Registros[inicio].ILTIngresoACuentaRepercutido.Redondear().ToString());

                            // Importe no integrado reducción aplicable
                            string sBase19 = "ImporteNoIntegrado" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase19, sBase19 + i.ToString());
                            form.SetField(sBase19 + i.ToString(), modelo.Registros[inicio].ReduccionesAplicables.Redondear().ToString());

                            // Discapacidad
                            string sBase20 = "Discapacidad" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase20, sBase20 + i.ToString());
                            // The disability and descendant fields are written unrounded, as whole
                            // values from the record.
                            form.SetField(sBase20 + i.ToString(), modelo.Registros[inicio].Discapacidad.ToString());

                            // Número de descendientes
                            string sBase21 = "NumDescendientes" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase21, sBase21 + i.ToString());
                            form.SetField(sBase21 + i.ToString(), modelo.Registros[inicio].TotalDescendientes.ToString());

                            // Imports gastos deducibles art. 20
                            string sBase22 = "Gastos" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase22, sBase22 + i.ToString());
                            form.SetField(sBase22 + i.ToString(), modelo.Registros[inicio].GastosDeducibles.Redondear().ToString());

                            // Pensiones compensatorias
                            string sBase23 = "PensionCompensatoria" + (k == 1 ? string.Empty : k.ToString());
                            form.RenameField(sBase23, sBase23 + i.ToString());
                            form.SetField(sBase23 + i.ToString(), modelo.Registros[inicio].PensionesCompensatorias.Redondear().ToString());
                        }
                        // The index advances on every slot, even past the last record. Slots
                        // without a record are skipped and keep their template names and values,
                        // and after sheet j the index equals 3*(j+1).
                        inicio++;
                    }

                    // As with the summary page, fields stay interactive in each sheet file.
                    stamper.FormFlattening = false;
                }

                // The list keeps the sheet files in creation order, which is the order their pages
                // are appended to the final document.
                ficherosTemporales.Add(destino_temp2);

                // The per-sheet template reader is closed only after its stamper has been
                // disposed.
                origenReader2.Close();

                // Set the pointer back.
                if (i == 8888 || i == 88888 || i == 888888) { i = j; }
                if (i == 9999 || i == 99999 || i == 999999) { i = j; }
                // The loop counter is restored to the real sheet index, whatever suffix it held,
                // so the for increment moves on to the next sheet.
                i = j;
            }

            // This is reused for each imported page: first the summary, then one page per sheet.
            PdfImportedPage pdfContentMerge = null;

            // Leemos las paginas impresas
            var origenReaderToMerge = new PdfReader(destino_temp);
            // The merged output is written directly to the final path, replacing any existing file
            // with that name.
            using (var fsMerge = new FileStream(nombreFinal, FileMode.Create))
            using (var doc = new Document())
            using (var copy = new PdfCopy(doc, fsMerge))
            {
                doc.Open();
                // Only page 1 of the stamped summary file is taken, as the template's other pages
                // there are unfilled.
                pdfContentMerge = copy.GetImportedPage(origenReaderToMerge, 1);
                copy.AddPage(pdfContentMerge);

                // Para cada una de las paginas que hemos generado anteriormente
                foreach (String pag in ficherosTemporales)
                {
                    // Each sheet file was stamped from the full template. Its page 2 is the detail
                    // page carrying that sheet's renamed, filled fields.
                    var origenReader3 = new PdfReader(pag);
                    // escribimos en el fichero destino el contenido
                    pdfContentMerge = copy.GetImportedPage(origenReader3, 2);
                    // Pages are appended in list order, so the records appear sorted by NIF across
                    // sheets.
                    copy.AddPage(pdfContentMerge);

                    // liberamos el fichero que no se necesitará mas.
                    origenReader3.Close();
                }

                // The version is set on the copy writer to match the PDF 1.7 of the stamped
                // inputs.
                copy.SetPdfVersion(PdfWriter.PdfVersion17);
                // Data the copy holds from the summary reader is released before the document
                // closes. The reader itself is closed after the using block.
                copy.FreeReader(origenReaderToMerge);
                // Closing the document completes the merged file before the streams are disposed.
                doc.Close();
            }

            origenReaderToMerge.Close();

            // Only the template copy is removed here.
            PdfHelper.DeleteFile(origen);

            // The caller receives the full path of the merged document inside directorio.
            return nombreFinal; // La idea es que devuelva la ruta del fichero final. Que es el primero que generamos con el nombre seleccionado

        }
    }
}
