/*
 * Fills fillable PDF withholding-tax forms: form 111 for Navarra and form 216 in AEAT, Vizcaya and
 * Guipuzcoa variants. Unless a ready PDF URL is given, a printer copies a blank template from the
 * embedded resources of Ralrolio.Evolution.Laboral.Reports to a temp file and opens it with
 * iTextSharp's PdfReader. It then writes a filled copy through a PdfStamper into the target
 * directory, naming the file from NIF, period code and year. Company address, representative and
 * signature image come from EmpresaLaboralService. After the stamper is disposed, the reader is
 * closed, the temp file is deleted and the output path is returned.
 */
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using System;
using iTextSharp.text.pdf;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.xml.xmp;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
	public partial class DeclaracionHelper
	{
        /// <summary>
        /// Builds the Navarra PDF and returns its full path. With NifCif "N", period code "C" and
        /// year Y, the file is "N_C_Y.111Navarra.pdf", because the format puts a dot before the
        /// suffix.
        /// </summary>
        private string ImprimirModelo111Navarra(Modelo111Dto modelo, string directorio)
        {
            var path = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "111Navarra.pdf");
            path = Path.Combine(directorio, path);

            // Quarterly periods use the Modelo715.pdf template and all others use Modelo745.pdf.
            var nombrePdf = string.Empty;
            if (modelo.Periodo != null)
            {
                if (modelo.Periodo.EsTrimestral)
                {
                    nombrePdf = "Modelo715.pdf";
                }
                else
                {
                    nombrePdf = "Modelo745.pdf";
                }
            }
            string tempFile = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", nombrePdf);

            // This is a static PdfReader flag, so it lets this reader and any later reader in the
            // process open templates that carry owner-password restrictions.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader pdfReader = new PdfReader(tempFile);
            // FileMode.Create overwrites any earlier file with the same name. Disposing the
            // stamper at the end of the block writes and closes the output file.
            using (PdfStamper stamper = new PdfStamper(pdfReader, new FileStream(path, FileMode.Create)))
            {
                // The output is written as PDF version 1.7.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields fields = stamper.AcroFields;

                // The company record is looked up by NIF and year. It supplies the phone, town,
                // representative and signature used below.
                var dto = this.EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                
                fields.SetField("Anyo", modelo.Ejercicio.ToString());
                // Only quarterly periods fill the quarter box; monthly periods leave it blank.
                fields.SetField("Trimestre", modelo.Periodo != null && modelo.Periodo.EsTrimestral ? modelo.Periodo.Codigo.Safe().ToString() : string.Empty);
                // The name is written as surname(s), a space, then the first name, with Safe()
                // applied to each part.
                fields.SetField("Nombre", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());
                fields.SetField("NifCif", modelo.NifCif.Safe());
                // Telephone is guarded against a missing company or tax address, as is the town
                // field below.
                fields.SetField("Telefono", (dto.Empresa != null && dto.Empresa.DomicilioFiscal != null) ? dto.Empresa.DomicilioFiscal.Telefono.Safe() : string.Empty);

                //Formas De Pago
                if (modelo.Ingreso)
                {
                    // Box C_30 is rounded with Redondear and formatted "0.00". The decimal
                    // separator follows the current culture.
                    fields.SetField("Ingresar", modelo.C_30.Redondear().ToString("0.00").Safe());
                }
                // Ingreso and Domiciliacion are checked independently, so both the amount-to-pay
                // field and the direct-debit fields are filled when both flags are set.
                if (modelo.Domiciliacion)
                {
                    fields.SetField("FormaPago", "AdeudoCta");
                    fields.SetField("Importe", modelo.C_30.Redondear().ToString("0.00").Safe());
                }
                // The IBAN is written to the CCC field whatever the payment form.
                fields.SetField("CCC", modelo.IBAN.Safe());

                fields.SetField("poblacion", (dto.Empresa != null && dto.Empresa.DomicilioFiscal != null) ? dto.Empresa.DomicilioFiscal.PoblacionNombre.Safe() : string.Empty);
                // The signing date comes from the local clock: a two-digit day, the full month
                // name in the current culture, and a two-digit year.
                fields.SetField("dia", DateTime.Now.ToString("dd"));
                fields.SetField("mes", DateTime.Now.ToString("MMMM"));
                fields.SetField("anyo", DateTime.Now.ToString("yy"));

                // The main centre's representative fills the signer name and the second NIF. Both
                // fields stay blank when there is no representative.
                fields.SetField("Firma", dto.Representante_MainCentro != null ? dto.Representante_MainCentro.NombreCompleto.Safe() : string.Empty);
                fields.SetField("NifCif2", dto.Representante_MainCentro != null ? dto.Representante_MainCentro.NifCif.Safe() : string.Empty);
                if (dto.Empresa.Firma != null)
                {
                    // The signature bytes are drawn as an image in the Firma_af_image field, which
                    // is why PdfHelper.AddImage needs both the stamper and the fields.
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", dto.Empresa.Firma.Data);
                }

                // With flattening off, the output keeps editable form fields.
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper is done with it, and the temp template
            // is deleted last.
            pdfReader.Close();
            PdfHelper.DeleteFile(tempFile);

            return path;
        }

        /// <summary>
        /// Chooses the printer from the runtime type of the DTO. Navarra and Alava DTOs throw with
        /// the translated "PdfNoDisponible" label. A DTO that matches none of the five types gets
        /// an empty path back.
        /// </summary>
        public string ImprimirModelo216(Modelo216Dto modelo, string directorio)
        {
            string path = string.Empty;
            if (modelo is Modelo216AEATDto)
            {
                path = ImprimirModelo216AEAT(modelo, directorio);
            }

            if (modelo is Modelo216VizcayaDto)
            {
                path = ImprimirModelo216Vizcaya(modelo, directorio);
            }

            if (modelo is Modelo216NavarraDto)
            {
                throw new Exception(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("PdfNoDisponible"));
            }

            if (modelo is Modelo216AlavaDto)
            {
                throw new Exception(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("PdfNoDisponible"));
            }

            if (modelo is Modelo216GuipuzcoaDto)
            {
                path = ImprimirModelo216Guipuzcoa(modelo, directorio);
            }

            return path;
        }

        /// <summary>
        /// Produces the AEAT form 216 under the name "N_C_Y.216.pdf" in the target directory.
        /// </summary>
        public string ImprimirModelo216AEAT(Modelo216Dto modelo, string directorio)
        {
            var path = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "216.pdf");
            path = Path.Combine(directorio, path);

            // When the DTO carries a PDF URL, the file is downloaded with the presenter's
            // certificate (CifPresentador) straight to the output path, and no template is filled.
            if (!string.IsNullOrEmpty(modelo.UrlPdf))
            {
                FileHelper.DownloadFileWithCert(modelo.UrlPdf, modelo.CifPresentador, path);
                return path;
            }

            string tempFile = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo216.pdf");

            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader pdfReader = new PdfReader(tempFile);
            using (PdfStamper stamper = new PdfStamper(pdfReader, new FileStream(path, FileMode.Create)))
            {
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields fields = stamper.AcroFields;

                fields.SetField("Ejercicio", modelo.Ejercicio.ToString());
                fields.SetField("Periodo", modelo.Periodo.Codigo.Safe().ToString());
                fields.SetField("NIF", modelo.NifCif.Safe());
                fields.SetField("ApellidosNombre", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());

                // Box values are read through a cast to Modelo111Dto. Counts such as 01, 08, 11,
                // 04, 14 and 16 are formatted as whole numbers, and amounts are rounded and
                // formatted "0.00".
                fields.SetField("01", ((Modelo111Dto)modelo).C_01.ToString("0").Safe());
                fields.SetField("02", ((Modelo111Dto)modelo).C_02.Redondear().ToString("0.00").Safe());
                fields.SetField("03", ((Modelo111Dto)modelo).C_03.Redondear().ToString("0.00").Safe());
                fields.SetField("08", ((Modelo111Dto)modelo).C_08.ToString("0").Safe());
                fields.SetField("09", ((Modelo111Dto)modelo).C_09.Redondear().ToString("0.00").Safe());
                fields.SetField("10", ((Modelo111Dto)modelo).C_10.Redondear().ToString("0.00").Safe());
                fields.SetField("11", ((Modelo111Dto)modelo).C_11.ToString("0").Safe());
                fields.SetField("12", ((Modelo111Dto)modelo).C_12.Redondear().ToString("0.00").Safe());
                fields.SetField("13", ((Modelo111Dto)modelo).C_13.Redondear().ToString("0.00").Safe());
                fields.SetField("04", ((Modelo111Dto)modelo).C_04.ToString("0").Safe());
                fields.SetField("05", ((Modelo111Dto)modelo).C_05.Redondear().ToString("0.00").Safe());

                fields.SetField("14", ((Modelo111Dto)modelo).C_14.ToString("0").Safe());
                fields.SetField("15", ((Modelo111Dto)modelo).C_15.Redondear().ToString("0.00").Safe());
                fields.SetField("16", ((Modelo111Dto)modelo).C_16.ToString("0").Safe());
                fields.SetField("17", ((Modelo111Dto)modelo).C_17.Redondear().ToString("0.00").Safe());

                fields.SetField("06", ((Modelo111Dto)modelo).C_06.Redondear().ToString("0.00").Safe());
                fields.SetField("07", ((Modelo111Dto)modelo).C_07.Redondear().ToString("0.00").Safe());
                // The amount to pay repeats box 07.
                fields.SetField("ImporteIngreso", ((Modelo111Dto)modelo).C_07.Redondear().ToString("0.00").Safe());

                //Domiciliación bancaria
                if (modelo.Domiciliacion)
                {
                    // The form's option fields are marked by writing the text "Sí".
                    fields.SetField("EfectivoAdeudo", "Sí");
                }

                // The IBAN is written whether or not direct debit is chosen.
                fields.SetField("CCC", modelo.IBAN.Safe());

                //Negativa
                if (modelo.Negativa)
                {
                    fields.SetField("Negativa", "Sí");
                }

                //Firma
                fields.SetField("Fecha", DateTime.Now.ToShortDateString());
                // The signature image is fetched on its own by NIF, since this form needs no other
                // company data.
                var firma = this.EmpresaLaboralService.GetFirmaEmpresa(modelo.NifCif);
                if (firma != null)
                {
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", firma.Data);
                }

                //complementaria
                if (modelo.Complementaria)
                {
                    fields.SetField("Complementaria", "Sí");
                    // The earlier declaration's receipt number is written only for complementary
                    // declarations.
                    fields.SetField("JustificanteDeclaracionAnterior", modelo.Justificante.Safe());
                }

                stamper.FormFlattening = false;
            }
            pdfReader.Close();
            PdfHelper.DeleteFile(tempFile);

            return path;
        }

        public string ImprimirModelo216Vizcaya(Modelo216Dto m, string directorio)
        {
            var modelo = m as Modelo216VizcayaDto;
            // The Vizcaya file is named "N_C_Y.216Vizcaya.pdf". The template used is
            // Modelo216Bizcaia.pdf.
            var path = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "216Vizcaya.pdf");
            path = Path.Combine(directorio, path);

            string tempFile = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo216Bizcaia.pdf");

            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader pdfReader = new PdfReader(tempFile);
            using (PdfStamper stamper = new PdfStamper(pdfReader, new FileStream(path, FileMode.Create)))
            {
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields fields = stamper.AcroFields;

                fields.SetField("Ejercicio", modelo.Ejercicio.ToString());

                //Periodo
                if (modelo.Periodo.EsTrimestral)
                {
                    // The period code goes into the Trimestral field for quarterly periods and
                    // into the Mensual field otherwise.
                    fields.SetField("Trimestral", modelo.Periodo.Codigo.Safe().ToString());
                }
                else
                {
                    fields.SetField("Mensual", modelo.Periodo.Codigo.Safe().ToString());
                }

                if (modelo.Complementaria)
                {
                    fields.SetField("Complementaria", "Sí");
                }

                //Identificación
                fields.SetField("NifCif", modelo.NifCif.Safe());
                fields.SetField("ApellidosNombreRazonSocial", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());
                // The address lines below read the company's fiscal address directly, so they need
                // the company and its fiscal address to be present.
                var comp = this.EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                // The street line joins the street-type description and the street name. For
                // example, type "Calle" and name "Mayor" give "Calle Mayor", and with no type the
                // result is just "Mayor".
                var domicilio = comp.Empresa.DomicilioFiscal.TipoVia != null ? comp.Empresa.DomicilioFiscal.TipoVia.Descripcion + " " : string.Empty;
                domicilio += comp.Empresa.DomicilioFiscal.NombreVia.Safe();
                fields.SetField("Domicilio", domicilio);
                fields.SetField("N", comp.Empresa.DomicilioFiscal.Numero.Safe());
                fields.SetField("Letra", comp.Empresa.DomicilioFiscal.Puerta.Safe());
                fields.SetField("Piso", comp.Empresa.DomicilioFiscal.Piso.Safe());
                fields.SetField("Telefono", comp.Empresa.DomicilioFiscal.Telefono.Safe());
                fields.SetField("Municipio", comp.Empresa.DomicilioFiscal.PoblacionNombre.Safe());
                fields.SetField("CP", comp.Empresa.DomicilioFiscal.CodigoPostal.Safe());
                // Only the province is checked for null; an absent province leaves its field
                // blank.
                fields.SetField("Provincia", comp.Empresa.DomicilioFiscal.Provincia != null ? comp.Empresa.DomicilioFiscal.Provincia.Nombre.Safe() : string.Empty);

                //Declarante
                if (comp.Representante_MainCentro != null)
                {
                    // Declarant data is written only when the main centre has a representative.
                    fields.SetField("NifCif2", comp.Representante_MainCentro.NifCif);
                    fields.SetField("NifCif2", comp.Representante_MainCentro.GetApellidosNombre());
                }

                //Datos del Ingreso
                fields.SetField("4_1", ((Modelo111Dto)modelo).C_01.ToString("0").Safe());
                // Boxes 4_1 to 4_5 take C_01 to C_05: counts as whole numbers, amounts rounded to
                // two decimals.
                fields.SetField("4_2", ((Modelo111Dto)modelo).C_02.Redondear().ToString("0.00").Safe());
                fields.SetField("4_3", ((Modelo111Dto)modelo).C_03.Redondear().ToString("0.00").Safe());
                fields.SetField("4_4", ((Modelo111Dto)modelo).C_04.ToString("0").Safe());
                fields.SetField("4_5", ((Modelo111Dto)modelo).C_05.Redondear().ToString("0.00").Safe());

                fields.SetField("06", ((Modelo111Dto)modelo).C_06.Redondear().ToString("0.00").Safe());
                fields.SetField("07", ((Modelo111Dto)modelo).C_07.Redondear().ToString("0.00").Safe());

                // On this form the amount to pay comes from box C_14.
                fields.SetField("Ingresar", ((Modelo111Dto)modelo).C_14.Redondear().ToString("0.00").Safe());

                // The signing date is the current date in the current culture's short format.
                fields.SetField("FechaFirma", DateTime.Now.ToShortDateString());
                var firma = this.EmpresaLaboralService.GetFirmaEmpresa(modelo.NifCif);
                if (firma != null)
                {
                    PdfHelper.AddImage(stamper, fields, "Firma_af_image", firma.Data);
                }

                stamper.FormFlattening = false;

            }
            // Cleanup follows the same order as the other printers: close the reader, delete the
            // temp template, then return the path.
            pdfReader.Close();
            PdfHelper.DeleteFile(tempFile);

            return path;
        }
    }
}
