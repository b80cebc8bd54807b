/*
 * Fills the regional withholding-tax PDF forms for Vizcaya, Alava and Navarra from a Modelo111Dto,
 * and routes model 216 printing by the DTO's runtime type. Each 111 printer follows the same path.
 * It copies the chosen template out of the embedded resources into a temporary file, opens it with
 * iTextSharp and stamps it into a new file in the target directory. It writes the AcroForm fields
 * from the DTO and from the company fetched through EmpresaLaboralService, and adds the company
 * signature image when there is one. It then closes the stamper before the reader, deletes the
 * temporary template and returns the output path.
 */
using System;
using System.IO;

using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Declaraciones;

using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Application.Helpers;
using iTextSharp.text.pdf;
using System.Data;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using System.Xml.Xsl;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region Modelo 111

        /// <summary>
        /// Builds the Vizcaya form, picking template 110 for quarterly periods and 111 otherwise,
        /// and returns the full path of the written PDF.
        /// </summary>
        private string ImprimirModelo111Vizcaya(Modelo111Dto modelo, string directorio)
        {
            // The name has the shape NIF_periodcode_year.111Vizcaya.pdf, so printing the same
            // company, period and year again targets the same file.
            string fileName = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "111Vizcaya.pdf");
            fileName = Path.Combine(directorio, fileName);

            string file = string.Empty;
            // When Periodo is null no branch runs and file stays empty.
            if (modelo.Periodo != null)
                if (modelo.Periodo.EsTrimestral) file = @"Modelo110Vizcaya.pdf";
                else file = @"Modelo111Vizcaya.pdf";

            // The template is a temporary copy extracted from the
            // Ralrolio.Evolution.Laboral.Reports resources, and it is deleted once the output is
            // written.
            string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", file);
            // This is a static iTextSharp switch, so it affects every PdfReader in the process,
            // not just this one; it lets restricted templates be opened for stamping.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pdfTemplate);
            // FileMode.Create replaces any existing file of the same name, and disposing the
            // stamper writes the result and closes this stream.
            using (PdfStamper pts = new PdfStamper(reader, new FileStream(fileName, FileMode.Create)))
            {
                pts.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields form = pts.AcroFields;

                // The company record for this NIF and year supplies the town for the
                // place-and-date line and the optional signature image.
                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                form.SetField("Ejercicio", modelo.Ejercicio.ToString());
                // Quarterly periods keep only the first character of the code, padded to two
                // digits: a code whose first character is 2 becomes "02". Other codes are padded
                // whole, so "3" becomes "03".
                form.SetField("Periodo", modelo.Periodo != null ? modelo.Periodo.EsTrimestral ? modelo.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2, '0') : modelo.Periodo.Codigo.PadLeft(2, '0') : string.Empty);
                form.SetField("NIF", modelo.NifCif.Safe());
                form.SetField("ApellidosNombreRazonSocial", modelo.Apellidos.Safe() + ' ' + modelo.Nombre.Safe());

                // Fields 02 to 11 are set again further down, and the form keeps the last value
                // written, so from this block only 01, 34 and 50 end up holding C_01. Moving the
                // later block above this one would make those fields show C_01.
                form.SetField("01", modelo.C_01.ToString("0").Safe());
                form.SetField("02", modelo.C_01.ToString("0").Safe());
                form.SetField("03", modelo.C_01.ToString("0").Safe());
                form.SetField("04", modelo.C_01.ToString("0").Safe());
                // Field 05 does not stay "0": it is later replaced by C_08 + C_26.
                form.SetField("05", "0");
                form.SetField("06", modelo.C_01.ToString("0").Safe());
                form.SetField("07", modelo.C_01.ToString("0").Safe());
                form.SetField("50", modelo.C_01.ToString("0").Safe());
                form.SetField("08", modelo.C_01.ToString("0").Safe());
                form.SetField("09", modelo.C_01.ToString("0").Safe());
                form.SetField("10", modelo.C_01.ToString("0").Safe());
                form.SetField("11", modelo.C_01.ToString("0").Safe());
                form.SetField("34", modelo.C_01.ToString("0").Safe());


                // Form box numbers do not follow the DTO numbering (box 07 takes C_19, box 10
                // takes C_13, box 15 takes C_04). Count boxes use the "0" format with no decimals.
                // Amount boxes go through Redondear and then "0.00", which uses the current
                // culture's decimal separator.
                form.SetField("02", (modelo.C_02.Redondear().ToString("0.00")).Safe());
                form.SetField("03", (modelo.C_03.Redondear().ToString("0.00")).Safe());
                form.SetField("04", ((modelo.C_07 + modelo.C_25).ToString("0")).Safe());
                form.SetField("05", ((modelo.C_08 + modelo.C_26).Redondear().ToString("0.00")).Safe());
                form.SetField("06", ((modelo.C_09 + modelo.C_27).Redondear().ToString("0.00")).Safe());
                form.SetField("07", (modelo.C_19.ToString("0")).Safe());
                form.SetField("08", (modelo.C_20.Redondear().ToString("0.00")).Safe());
                form.SetField("09", (modelo.C_21.Redondear().ToString("0.00")).Safe());
                form.SetField("10", (modelo.C_13.ToString("0")).Safe());
                form.SetField("11", (modelo.C_14.Redondear().ToString("0.00")).Safe());
                form.SetField("12", (modelo.C_15.Redondear().ToString("0.00")).Safe());
                // Box 13 adds the raw values behind boxes 02, 05, 08 and 11 and rounds once. For
                // example, C_02=100, C_08=50, C_26=25, C_14=10 and C_20=5 give "190.00". Because
                // rounding happens after the sum, the result can differ from adding the rounded
                // boxes. Box 14 does the same for boxes 03, 06, 09 and 12.
                form.SetField("13", ((modelo.C_02 + modelo.C_08 + modelo.C_26 + modelo.C_14 + modelo.C_20).Redondear().ToString("0.00")).Safe());
                form.SetField("14", ((modelo.C_03 + modelo.C_09 + modelo.C_27 + modelo.C_15 + modelo.C_21).Redondear().ToString("0.00")).Safe());
                form.SetField("15", (modelo.C_04.ToString("0")).Safe());
                form.SetField("16", (modelo.C_05.Redondear().ToString("0.00")).Safe());
                form.SetField("17", (modelo.C_06.Redondear().ToString("0.00")).Safe());
                form.SetField("18", (modelo.C_10.ToString("0")).Safe());
                form.SetField("19", (modelo.C_11.Redondear().ToString("0.00")).Safe());
                form.SetField("20", (modelo.C_12.Redondear().ToString("0.00")).Safe());
                form.SetField("21", (modelo.C_22.ToString("0")).Safe());
                form.SetField("22", (modelo.C_23.Redondear().ToString("0.00")).Safe());
                form.SetField("23", (modelo.C_24.Redondear().ToString("0.00")).Safe());
                form.SetField("24", (modelo.C_16.ToString("0")).Safe());
                form.SetField("25", (modelo.C_17.Redondear().ToString("0.00")).Safe());
                form.SetField("26", (modelo.C_18.Redondear().ToString("0.00")).Safe());
                // Box 27 totals the amounts behind boxes 16, 19, 22 and 25, and box 28 totals
                // boxes 17, 20, 23 and 26, both rounded after summing.
                form.SetField("27", ((modelo.C_05 + modelo.C_11 + modelo.C_23 + modelo.C_17).Redondear().ToString("0.00")).Safe());
                form.SetField("28", ((modelo.C_06 + modelo.C_12 + modelo.C_24 + modelo.C_18).Redondear().ToString("0.00")).Safe());
                form.SetField("29", (modelo.C_30.Redondear().ToString("0.00")).Safe());

                // The date is the moment of printing, not a date from the DTO, and its month name
                // comes from the current culture.
                form.SetField("LugarFecha", ((empresa.Empresa.DomicilioFiscal.PoblacionNombre).Safe() + " a " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy")));

                // The image goes into the "Firma_af_image" field only when the company has a
                // stored signature; otherwise that area is left as in the template.
                if (empresa.Empresa.Firma != null)
                    PdfHelper.AddImage(pts, form, "Firma_af_image", empresa.Empresa.Firma.Data);
                pts.FormFlattening = false;  // this false makes a non flatten pdf (the fields would be edit)


            }
            // The reader is closed only after the stamper has finished, because the stamper reads
            // the template pages from it while writing. The temporary template is removed after
            // that.
            reader.Close();
            PdfHelper.DeleteFile(pdfTemplate);
            return fileName;
        }

        /// <summary>
        /// Builds the Alava form with the same box mapping, totals, date line and signature as
        /// Vizcaya, using the Alava 110 or 111 template and without the preliminary C_01 block.
        /// </summary>
        private string ImprimirModelo111Alava(Modelo111Dto modelo, string directorio)
        {
            string fileName = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "111Alava.pdf");
            fileName = Path.Combine(directorio, fileName);

            string file = string.Empty;
            if (modelo.Periodo != null)
                if (modelo.Periodo.EsTrimestral) file = @"Modelo110Alava.pdf";
                else file = @"Modelo111Alava.pdf";

            string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", file);
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pdfTemplate);
            using (PdfStamper pts = new PdfStamper(reader, new FileStream(fileName, FileMode.Create)))
            {
                pts.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields form = pts.AcroFields;

                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                form.SetField("Ejercicio", modelo.Ejercicio.ToString());
                form.SetField("Periodo", modelo.Periodo != null ? modelo.Periodo.EsTrimestral ? modelo.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2, '0') : modelo.Periodo.Codigo.PadLeft(2, '0') : string.Empty);
                // In this template the identifier field is named "NifCif", not "NIF".
                form.SetField("NifCif", modelo.NifCif.Safe());
                form.SetField("ApellidosNombreRazonSocial", modelo.Apellidos.Safe() + ' ' + modelo.Nombre.Safe());
                form.SetField("01", (modelo.C_01.ToString("0")).Safe());
                form.SetField("02", (modelo.C_02.Redondear().ToString("0.00")).Safe());
                form.SetField("03", (modelo.C_03.Redondear().ToString("0.00")).Safe());
                form.SetField("04", ((modelo.C_07 + modelo.C_25).ToString("0")).Safe());
                form.SetField("05", ((modelo.C_08 + modelo.C_26).Redondear().ToString("0.00")).Safe());
                form.SetField("06", ((modelo.C_09 + modelo.C_27).Redondear().ToString("0.00")).Safe());
                form.SetField("07", (modelo.C_19.ToString("0")).Safe());
                form.SetField("08", (modelo.C_20.Redondear().ToString("0.00")).Safe());
                form.SetField("09", (modelo.C_21.Redondear().ToString("0.00")).Safe());
                form.SetField("10", (modelo.C_13.ToString("0")).Safe());
                form.SetField("11", (modelo.C_14.Redondear().ToString("0.00")).Safe());
                form.SetField("12", (modelo.C_15.Redondear().ToString("0.00")).Safe());
                // Boxes 13 and 14 are rounded after summing, as in the Vizcaya form: 13 covers the
                // amounts of boxes 02, 05, 08 and 11, and 14 covers boxes 03, 06, 09 and 12.
                form.SetField("13", ((modelo.C_02 + modelo.C_08 + modelo.C_26 + modelo.C_14 + modelo.C_20).Redondear().ToString("0.00")).Safe());
                form.SetField("14", ((modelo.C_03 + modelo.C_09 + modelo.C_27 + modelo.C_15 + modelo.C_21).Redondear().ToString("0.00")).Safe());
                form.SetField("15", (modelo.C_04.ToString("0")).Safe());
                form.SetField("16", (modelo.C_05.Redondear().ToString("0.00")).Safe());
                form.SetField("17", (modelo.C_06.Redondear().ToString("0.00")).Safe());
                form.SetField("18", (modelo.C_10.ToString("0")).Safe());
                form.SetField("19", (modelo.C_11.Redondear().ToString("0.00")).Safe());
                form.SetField("20", (modelo.C_12.Redondear().ToString("0.00")).Safe());
                form.SetField("21", (modelo.C_22.ToString("0")).Safe());
                form.SetField("22", (modelo.C_23.Redondear().ToString("0.00")).Safe());
                form.SetField("23", (modelo.C_24.Redondear().ToString("0.00")).Safe());
                form.SetField("24", (modelo.C_16.ToString("0")).Safe());
                form.SetField("25", (modelo.C_17.Redondear().ToString("0.00")).Safe());
                form.SetField("26", (modelo.C_18.Redondear().ToString("0.00")).Safe());
                form.SetField("27", ((modelo.C_05 + modelo.C_11 + modelo.C_23 + modelo.C_17).Redondear().ToString("0.00")).Safe());
                form.SetField("28", ((modelo.C_06 + modelo.C_12 + modelo.C_24 + modelo.C_18).Redondear().ToString("0.00")).Safe());
                form.SetField("29", (modelo.C_30.Redondear().ToString("0.00")).Safe());

                // Town name plus the current date in the current culture, written the same way as
                // in the Vizcaya form.
                form.SetField("LugarFecha", ((empresa.Empresa.DomicilioFiscal.PoblacionNombre).Safe() + " a " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy")));

                if (empresa.Empresa.Firma != null)
                    PdfHelper.AddImage(pts, form, "Firma_af_image", empresa.Empresa.Firma.Data);

                pts.FormFlattening = false;  // this false makes a non flatten pdf (the fields would be edit)


            }
            // The reader closes after the stamper, then the temporary template is deleted.
            reader.Close();
            PdfHelper.DeleteFile(pdfTemplate);
            return fileName;
        }

        #endregion

        #region Modelo 216



        /// <summary>
        /// Chooses the printer from the DTO's runtime type and returns the path it produces.
        /// </summary>
        public string ImprimirModelo216(Modelo216Dto modelo, string directorio)
        {
            string fileName = string.Empty;

            // Only the AEAT variant is handled; for any other Modelo216Dto subtype nothing is
            // printed.
            if (modelo is Modelo216AEATDto)
                fileName = ImprimirModelo216AEAT(modelo, directorio);

            // The result is an empty string when no printer matched.
            return fileName;
        }
        #endregion

        #region Modelo 111 Navarra
        /// <summary>
        /// Builds the Navarra form, using template 715 for quarterly periods and 745 otherwise. Its
        /// field names differ from the 111 forms: it carries payment data, a split date and
        /// representative details instead of the numbered boxes.
        /// </summary>
        private string ImprimirModelo111Navarra(Modelo111Dto modelo, string directorio)
        {
            string fileName = string.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "111Navarra.pdf");
            fileName = Path.Combine(directorio, fileName);

            string file = string.Empty;
            // If Periodo is null, file stays empty.
            if (modelo.Periodo != null)
                if (modelo.Periodo.EsTrimestral) file = @"Modelo715.pdf";
                else file = @"Modelo745.pdf";

            string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", file);
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(pdfTemplate);
            using (PdfStamper pts = new PdfStamper(reader, new FileStream(fileName, FileMode.Create)))
            {
                pts.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields form = pts.AcroFields;

                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                form.SetField("Anyo", modelo.Ejercicio.ToString());
                // The full period code is written, unpadded, and only for quarterly periods; other
                // periods leave the quarter blank.
                form.SetField("Trimestre", (modelo.Periodo != null && modelo.Periodo.EsTrimestral) ? modelo.Periodo.Codigo.Safe().ToString() : string.Empty);
                form.SetField("Nombre", modelo.Apellidos.Safe() + ' ' + modelo.Nombre.Safe());
                form.SetField("NifCif", modelo.NifCif.Safe());
                // The phone falls back to an empty string when the company or its fiscal address
                // is missing.
                form.SetField("Telefono", (empresa.Empresa != null && empresa.Empresa.DomicilioFiscal != null) ? empresa.Empresa.DomicilioFiscal.Telefono : string.Empty);
                // The amount to pay is C_30, rounded and written with two decimals, and only when
                // the DTO marks a payment.
                if (modelo.Ingreso)
                {
                    form.SetField("Ingresar", modelo.C_30.Redondear().ToString("0.00").Safe());
                }
                // Direct debit sets the payment method to "AdeudoCta" and repeats C_30 as the
                // amount. It is checked independently of Ingreso, so both sets of fields can be
                // filled.
                if (modelo.Domiciliacion)
                {
                    form.SetField("FormaPago", "AdeudoCta");
                    form.SetField("Importe", (modelo.C_30.Redondear().ToString("0.00")).Safe());
                }
                // The IBAN is written whether or not direct debit is selected.
                form.SetField("CCC", modelo.IBAN.Safe());

                form.SetField("poblacion", (empresa.Empresa.DomicilioFiscal.PoblacionNombre).Safe());
                // The print date is split into day, month name in the current culture and a
                // two-digit year, with no leading text.
                form.SetField("dia", (DateTime.Now.ToString("dd")).Safe());
                form.SetField("mes", (DateTime.Now.ToString("MMMM")).Safe());
                form.SetField("anyo", (DateTime.Now.ToString("yy")).Safe());
                // The signer's name and NIF come from the main work centre's representative, and
                // both fields are blank when there is none.
                form.SetField("Firma", (empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.NombreCompleto.Safe() : string.Empty));
                form.SetField("NifCif2", (empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.NifCif.Safe() : string.Empty));

                if (empresa.Empresa.Firma != null)
                    PdfHelper.AddImage(pts, form, "Firma_af_image", empresa.Empresa.Firma.Data);


                pts.FormFlattening = false;  // this false makes a non flatten pdf (the fields would be edit)


            }
            // Same order as the other printers: stamper finished, then reader closed, then the
            // temporary template removed.
            reader.Close();
            PdfHelper.DeleteFile(pdfTemplate);
            return fileName;
        }
        #endregion
    }
}
