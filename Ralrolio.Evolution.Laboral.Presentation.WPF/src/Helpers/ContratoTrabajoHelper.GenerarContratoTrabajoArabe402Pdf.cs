/*
 * Fills the fields of an embedded PDF contract form and writes a three-page copy of the result to
 * rutaFichero. The template is extracted to a temporary file, and the form read for stamping is
 * the one at pathTemp. A PdfStamper writes the filled form to a timestamped temporary file. That
 * file is reopened, all its fields are renamed, and pages 1 to 3 are copied with PdfCopy into the
 * destination. Which groups of fields are filled depends on tipoComunicacion, and the intermediate
 * file is deleted at the end.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using iTextSharp.text.pdf;
using iTextSharp.text;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        #region Contratos Trabajo
        
    
        /// <summary>
        /// Crea el contrato Arabe402
        /// </summary>
        /// <param name="datos">datos trabajador</param>
        /// <param name="rutaFichero">ruta del fichero para guardarlo</param>
        private static void GenerarContratoTrabajoArabe402Pdf(ContratoTrabajoDto datos, string rutaFichero, TipoComunicacionContratoEnum tipoComunicacion, string pathTemp)
        {
            // Extracts the template stored under the "Ralrolio.Evolution.Laboral.Reports" resource
            // location to a temporary file.
            PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo_Contrato_TemporalArabe402.pdf");
            // The intermediate file name comes from the current time down to the second; "hh" is
            // the 12-hour clock.
            var outputPath = PdfHelper.GetTempFilePath("ContratoArabe" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // Static iTextSharp setting that lets PdfReader open documents carrying owner-password
            // restrictions; it stays in effect for every later reader in the process.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pathTemp);
            // Disposing the stamper closes the FileStream it writes to, so outputPath is complete
            // before it is reopened below.
            using (PdfStamper stamper = new PdfStamper(reader, new System.IO.FileStream(outputPath, System.IO.FileMode.Create)))
            {
                // Marks the stamped output as PDF 1.7.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                var form = stamper.AcroFields;

                //Datos representante empresa - apartado A            

                if (tipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
                {
                    // A basic copy puts its label in the header field and always fills
                    // RepresentanteLegal, either with text or with the translated notice.
                    form.SetField("COPIA BASICA/PRECONTRATO", "COPIA BÁSICA");
                    // The translated notice is used only when the copy is marked as signed by
                    // representatives and no copy text was given; otherwise the text is passed
                    // through SubstringSafe with start 0 and length 90.
                    if (datos.FirmaCopiaBasica.HasValue && datos.FirmaCopiaBasica.Value == TipoFirmaCopiaBasicaEnum.TipoFirmaCopiaBasicaEnum_FirmadasRepresentante && string.IsNullOrEmpty(datos.TextoCopiaBasica))
                        form.SetField("RepresentanteLegal", ResourceProviderFactory.TranslateLabel("NoExisteRepresentanteLegal"));
                    else
                        form.SetField("RepresentanteLegal", datos.TextoCopiaBasica.Safe().SubstringSafe(0, 90));
                }
                else if (tipoComunicacion == TipoComunicacionContratoEnum.PreciContratoInicio)
                {
                    // A pre-contract only sets the header label and leaves RepresentanteLegal
                    // untouched.
                    form.SetField("COPIA BASICA/PRECONTRATO", "PRECONTRATO");
                }

                //Datos identificativos de la empresa - apartado B
                form.SetField("ID_EMPR", datos.CifNif.Safe());
                // The generic "TextoN" names are the template's own field names, so these calls
                // are the only place that maps company data to them.
                form.SetField("Texto4", datos.NombreRepresentanteEmpresa.Safe());
                form.SetField("Texto5", datos.NifRepresentanteEmpresa.Safe());
                form.SetField("Texto6", datos.CargoRepresentanteEmpresa.Safe());

                //Datos del centro - apartado C
                form.SetField("Texto7", datos.RazonSocialEmpresa.Safe());
                form.SetField("Texto8", datos.DomicilioSocialEmpresa.Safe());
                form.SetField("Texto9", datos.PaisEmpresa != null ? datos.PaisEmpresa.Nombre.Safe() : string.Empty);
                form.SetField("Texto10", datos.PaisEmpresa != null ? datos.PaisEmpresa.Codigo.ToString() : string.Empty);
                form.SetField("Texto13", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                form.SetField("Texto14", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Codigo : string.Empty);
                form.SetField("Texto19", datos.CodigoPostalEmpresa.Safe());

                //Datos del centro - Regimen - apartado C

                form.SetField("REG_CCC", datos.Regimen.CodigoSeguridadSocial.Safe());
                // Splits the CCC by position: an 11-character value "ABCDEFGHIJK" gives "AB" here,
                // "CDEFGHI" for NUM_CCC and "JK" for DC_CCC.
                form.SetField("PRV_CCC", datos.Ccc.Safe().SubstringSafe(0, 2));
                form.SetField("NUM_CCC", datos.Ccc.Safe().SubstringSafe(2, 7));
                form.SetField("DC_CCC", datos.Ccc.Safe().SubstringSafe(9, 2));


                //Datos del centro - apartado C2
                form.SetField("Texto3331", datos.ActividadEconomica != null ? datos.ActividadEconomica.ToString().Safe() : string.Empty);

                //Datos del centro - apartado C3
                form.SetField("Texto3441", string.Empty);

                //Datos del centro - apartado C5
                form.SetField("DEN_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Nombre.Safe() : string.Empty);
                form.SetField("COD_PAISCT", datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString() : string.Empty);
                form.SetField("DEN_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Nombre.Safe() : string.Empty);
                form.SetField("COD_MUNCT", datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.Safe() : string.Empty);

                //Datos identificativos trabajador - apartado D
                form.SetField("NOMBRE_APELLIDOS", datos.Nombre.Safe() + " " + datos.PrimerApellido.Safe() + " " + datos.SegundoApellido.Safe());
                // The worker's ID, birth date, social security number, education, nationality and
                // residence are filled only when the type is neither ContratoInicio nor
                // CopiaBasica, for example for PreciContratoInicio.
                if (tipoComunicacion != TipoComunicacionContratoEnum.ContratoInicio && tipoComunicacion != TipoComunicacionContratoEnum.CopiaBasica)
                {
                    // Left-pads with zeros to nine characters: "1234567X" becomes "01234567X", and
                    // values already nine or more characters long are unchanged.
                    form.SetField("NIFNIE_TRA", datos.DniNif.Safe().PadLeft(9, '0'));
                    // Inside this branch FechaNacimiento must have a value, since .Value throws
                    // InvalidOperationException when it is null.
                    form.SetField("FX_NAC_TRA", datos.FechaNacimiento.Value.ToString("dd/MM/yyyy"));

                    //Datos SS
                    form.SetField("PRV_NASS", datos.NAF.Safe().SubstringSafe(0, 2));
                    // Same positional split as the CCC but 2/8/2: "ABCDEFGHIJKL" gives "AB",
                    // "CDEFGHIJ" and "KL".
                    form.SetField("NUM_NASS", datos.NAF.Safe().SubstringSafe(2, 8));
                    form.SetField("DC_NASS", datos.NAF.Safe().SubstringSafe(10, 2));
                    //Datos nivel formativo
                    form.SetField("DEN_NVFOR", datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetTranslatedValue(false) : string.Empty);
                    // The code field takes the enum's underlying integer, while the field above
                    // takes its translated text.
                    form.SetField("COD_NVFOR", datos.NivelFormativo.HasValue ? ((int)datos.NivelFormativo.Value).ToString() : string.Empty);
                    //Datos nacionalidad
                    form.SetField("DEN_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Nombre.Safe() : string.Empty);
                    form.SetField("COD_NACTRA", datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString() : string.Empty);
                    //Datos residencia
                    form.SetField("DEN_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Nombre.Safe() : string.Empty);
                    form.SetField("COD_MUNDO", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.Safe() : string.Empty);
                    form.SetField("DEN_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Nombre.Safe() : string.Empty);
                    form.SetField("COD_PAISDO", datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : string.Empty);
                }

                //Representante del trabajador - Apartado E
                form.SetField("Texto67", datos.NombreRepresentanteTrabajador.Safe());
                form.SetField("Texto6851", datos.NifRepresentanteTrabajador.Safe());
                form.SetField("Texto69", datos.CargoRepresentanteTrabajador.Safe());
                //Datos del contrato - Apartado F
                form.SetField("FX_INICIO", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                // For works-and-services contracts with no end date, the translated "FinDeObra"
                // label is written in place of a date; other modalities leave the field empty.
                if (datos.ModalidadContrato == ModalidadContratoEnum.ModalidadContratoEnum_Temporal_ObraServicio)
                    form.SetField("FX_TERMINO", datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy") : ResourceProviderFactory.TranslateLabel("FinDeObra").Safe());
                else
                    form.SetField("FX_TERMINO", datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("dd/MM/yyyy") : string.Empty);

                // The unit suffix is added only to a non-empty value, so "15" becomes "15 día/s"
                // and an empty value stays empty; ClausulasContrato itself must not be null.
                form.SetField("Texto39", datos.ClausulasContrato.DiasPeriodoPrueba.Safe() + (!string.IsNullOrEmpty(datos.ClausulasContrato.DiasPeriodoPrueba) ? " día/s" : string.Empty));

                //Lugar y firma empresa - Apartado G
                DateTime fechaCabecera = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value : DateTime.Now;
                // The place and date of signature use the company's town and the contract start
                // date, falling back to the current date when there is no start date.
                form.SetField("Renglon18", datos.PoblacionEmpresa != null ? datos.PoblacionEmpresa.Nombre.Safe() : string.Empty);
                form.SetField("Renglon19", fechaCabecera.Day.ToString());
                // "MMMM" writes the full month name in the current thread culture.
                form.SetField("Renglon20", fechaCabecera.ToString("MMMM"));
                form.SetField("Renglon21", fechaCabecera.Year.ToString());

                // The company signature image is placed on the "Firma_af_image" field only when a
                // signature exists.
                if (datos.FirmaEmpresa != null)
                {
                    PdfHelper.AddImage(stamper, form, "Firma_af_image", datos.FirmaEmpresa.Data);
                }

                //Para que deje modificar el formulario y pille la imagen de la firma
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper has been disposed and the output file
            // written.
            reader.Close();
            PdfImportedPage page = null;

            //Una vez rellenado el pdf del contrato, lo paginamos correctamente, una hoja por página
            PdfReader readerPantallas = new PdfReader(outputPath);

            // Crear el documento de destino
            using (var fs = new System.IO.FileStream(rutaFichero, System.IO.FileMode.Create))
            {
                using (var copy = new Document())                {
                    using (PdfCopy writer = new PdfCopy(copy, fs))
                    {

                        // The keys are copied into a new list first, because RenameField changes
                        // the Fields collection that would otherwise be enumerated while being
                        // modified; every field in the copy ends up with the "__X" suffix.
                        foreach (string name in new System.Collections.Generic.List<string>(readerPantallas.AcroFields.Fields.Keys))
                        {
                            readerPantallas.AcroFields.RenameField(name, name + "__X");
                        }

                        // The Document has to be opened before PdfCopy can add any page.
                        copy.Open();

                        // Pages 1, 2 and 3 are imported one by one, so the filled file must have
                        // at least three pages, and any further pages are not copied.
                        page = writer.GetImportedPage(readerPantallas, 1);
                        writer.AddPage(page);

                        page = writer.GetImportedPage(readerPantallas, 2);
                        writer.AddPage(page);

                        page = writer.GetImportedPage(readerPantallas, 3);
                        writer.AddPage(page);

                        writer.SetPdfVersion(PdfWriter.PdfVersion17);

                        // Writes out what is still pending from readerPantallas and releases it
                        // from the writer before the document is closed.
                        writer.FreeReader(readerPantallas);
                        copy.Close();
                    }
                }
            }
            readerPantallas.Close();

            // Removes the intermediate stamped file, so only rutaFichero remains on disk.
            PdfHelper.DeleteFile(outputPath);
        }
        #endregion
    }
}
