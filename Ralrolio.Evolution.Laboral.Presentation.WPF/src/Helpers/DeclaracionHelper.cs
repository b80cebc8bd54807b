/*
 * Fills the tax form 111 PDF templates from a Modelo111Dto and returns the path of the file
 * written into the given directory. ImprimirModelo111 picks a printer by the runtime subtype of
 * the DTO (Guipuzcoa, Navarra, Vizcaya, Alava), and any other subtype goes to the general AEAT
 * form. Each printer shown names the output from NIF, period code and year, and copies an embedded
 * template to a temp file. It then stamps the template's AcroFields and deletes the temp file. The
 * company record from EmpresaLaboralService supplies the town and the signature image, and the
 * AEAT printer downloads a ready PDF instead when UrlPdf is set.
 */
using System;
using iTextSharp.text.pdf;
using Ralrolio.Core.Infraestructure.Utils;
using System.IO;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Core.Application.Helpers;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class DeclaracionHelper
    {
        /// <summary>
        /// Set once by the constructor.
        /// </summary>
        Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores.IDeclaracionService DeclaracionService { get; set; }
        /// <summary>
        /// Resolved from the Unity container on every read rather than cached, so each use goes
        /// through ContainerBootstrapper again.
        /// </summary>
        private IEmpresaLaboralService EmpresaLaboralService { get { return ContainerBootstrapper.Resolve<IEmpresaLaboralService>(); } }
        public IAsesorDeskService AsesorDeskService { get { return ContainerBootstrapper.Resolve<IAsesorDeskService>(); } }

        public DeclaracionHelper(Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores.IDeclaracionService declaracionService)
        {
            this.DeclaracionService = declaracionService;
        }

        /// <summary>
        /// The subtype checks run in order and the first match wins, so the base Modelo111Dto and
        /// any unlisted subtype fall through to the AEAT printer.
        /// </summary>
        public string ImprimirModelo111(Modelo111Dto modelo, string directorio)
        {
            string f = String.Empty;

            if (modelo is Modelo111GuipuzcoaDto)
            {
                f = ImprimirModelo111Guipuzcoa(modelo, directorio);
            }
            else if (modelo is Modelo111NavarraDto)
            {
                f = ImprimirModelo111Navarra(modelo, directorio);
            }
            else if (modelo is Modelo111VizcayaDto)
            {
                f = ImprimirModelo111Vizcaya(modelo, directorio);
            }
            else if (modelo is Modelo111AlavaDto)
            {
                f = ImprimirModelo111Alava(modelo, directorio);
            }
            else
            {
                f = ImprimirModelo111AEAT(modelo, directorio);
            }
            return f;
        }



        /// <summary>
        /// Either downloads the official PDF from UrlPdf or fills the embedded Modelo111.pdf
        /// template box by box with the DTO's C_01 to C_30 values.
        /// </summary>
        private string ImprimirModelo111AEAT(Modelo111Dto modelo, string directorio)
        {
            // The last format argument already contains a dot, so NifCif "X", Periodo.Codigo "01"
            // and Ejercicio 5 give "X_01_5.111.pdf".
            string filename = String.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "111.pdf");
            filename = Path.Combine(directorio, filename);

            // With a URL present, no template or temp file is touched: the file is downloaded
            // using the presenter's certificate (CifPresentador) and the method returns early.
            if (!string.IsNullOrEmpty(modelo.UrlPdf))
            {
                FileHelper.DownloadFileWithCert(modelo.UrlPdf, modelo.CifPresentador, filename);
                return filename;
            }

            string reportName = "Modelo111.pdf";
            string tempFile = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", reportName);

            // This is a static iTextSharp flag, so once set it applies to every PdfReader created
            // later in the process, not only to this one.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(tempFile);

            // Disposing the stamper writes and closes the output FileStream, so the file at
            // filename is complete only after this block ends.
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(filename, FileMode.Create)))
            {
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields form = stamper.AcroFields;

                form.SetField("Ejercicio", modelo.Ejercicio.ToString());
                form.SetField("Periodo", ObjectExtensions.Safe(modelo.Periodo.Codigo).ToString());
                form.SetField("NIF", ObjectExtensions.Safe(modelo.NifCif));
                form.SetField("Apellidos v nombre o razón social", ObjectExtensions.Safe(modelo.Apellidos) + " " + ObjectExtensions.Safe(modelo.Nombre));
                // Boxes come in groups of three: a count formatted as an integer ("0"), then two
                // amounts passed through Redondear and formatted with two decimals using the
                // current culture's separator.
                form.SetField("C_01", ObjectExtensions.Safe(modelo.C_01.ToString("0")));
                form.SetField("C_02", ObjectExtensions.Safe(modelo.C_02.Redondear().ToString("0.00")));
                form.SetField("C_03", ObjectExtensions.Safe(modelo.C_03.Redondear().ToString("0.00")));
                form.SetField("C_04", ObjectExtensions.Safe(modelo.C_04.ToString("0")));
                form.SetField("C_05", ObjectExtensions.Safe(modelo.C_05.Redondear().ToString("0.00")));
                form.SetField("C_06", ObjectExtensions.Safe(modelo.C_06.Redondear().ToString("0.00")));
                form.SetField("C_07", ObjectExtensions.Safe(modelo.C_07.ToString("0")));
                form.SetField("C_08", ObjectExtensions.Safe(modelo.C_08.Redondear().ToString("0.00")));
                form.SetField("C_09", ObjectExtensions.Safe(modelo.C_09.Redondear().ToString("0.00")));
                form.SetField("C_10", ObjectExtensions.Safe(modelo.C_10.ToString("0")));
                form.SetField("C_11", ObjectExtensions.Safe(modelo.C_11.Redondear().ToString("0.00")));
                form.SetField("C_12", ObjectExtensions.Safe(modelo.C_12.Redondear().ToString("0.00")));
                form.SetField("C_13", ObjectExtensions.Safe(modelo.C_13.ToString("0")));
                form.SetField("C_14", ObjectExtensions.Safe(modelo.C_14.Redondear().ToString("0.00")));
                form.SetField("C_15", ObjectExtensions.Safe(modelo.C_15.Redondear().ToString("0.00")));
                form.SetField("C_16", ObjectExtensions.Safe(modelo.C_16.ToString("0")));
                form.SetField("C_17", ObjectExtensions.Safe(modelo.C_17.Redondear().ToString("0.00")));
                form.SetField("C_18", ObjectExtensions.Safe(modelo.C_18.Redondear().ToString("0.00")));
                form.SetField("C_19", ObjectExtensions.Safe(modelo.C_19.ToString("0")));
                form.SetField("C_20", ObjectExtensions.Safe(modelo.C_20.Redondear().ToString("0.00")));
                form.SetField("C_21", ObjectExtensions.Safe(modelo.C_21.Redondear().ToString("0.00")));
                form.SetField("C_22", ObjectExtensions.Safe(modelo.C_22.ToString("0")));
                form.SetField("C_23", ObjectExtensions.Safe(modelo.C_23.Redondear().ToString("0.00")));
                form.SetField("C_24", ObjectExtensions.Safe(modelo.C_24.Redondear().ToString("0.00")));
                form.SetField("C_25", ObjectExtensions.Safe(modelo.C_25.ToString("0")));
                form.SetField("C_26", ObjectExtensions.Safe(modelo.C_26.Redondear().ToString("0.00")));
                form.SetField("C_27", ObjectExtensions.Safe(modelo.C_27.Redondear().ToString("0.00")));
                form.SetField("C_28", ObjectExtensions.Safe(modelo.C_28.Redondear().ToString("0.00")));
                form.SetField("C_29", ObjectExtensions.Safe(modelo.C_29.Redondear().ToString("0.00")));
                form.SetField("C_30", ObjectExtensions.Safe(modelo.C_30.Redondear().ToString("0.00")));
                // The amount to pay repeats box 30 in the separate "Ingreso" field.
                form.SetField("Ingreso", ObjectExtensions.Safe(modelo.C_30.Redondear().ToString("0.00")));

                // If both flags are true, the second SetField overwrites the first, so the form
                // shows DOMICILIACIÓN; if neither is set, the template's value stays.
                if (modelo.Ingreso)
                {
                    form.SetField("Forma de pago", "INGRESO");
                }
                if (modelo.Domiciliacion)
                {
                    form.SetField("Forma de pago", "DOMICILIACIÓN");
                }

                form.SetField("CCC", ObjectExtensions.Safe(modelo.IBAN));
                if (modelo.Negativa)
                {
                    form.SetField("Negativa", "1");
                }
                // The complementary-declaration field is always written as "0" here.
                form.SetField("Complementaria", "0");
                form.SetField("Justificante", ObjectExtensions.Safe(modelo.Justificante));
                // The company is looked up by NIF and year; its fiscal-address town, main-centre
                // representative and signature image fill the footer.
                EmpresaLaboralDto dto = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                form.SetField("Población", ObjectExtensions.Safe(dto.Empresa.DomicilioFiscal.PoblacionNombre));
                // Day, month and year come from the local clock at print time: "MMMM" gives the
                // month name in the current culture and "yy" a two-digit year.
                form.SetField("Día", DateTime.Now.ToString("dd"));
                form.SetField("Mes", DateTime.Now.ToString("MMMM"));
                form.SetField("Año", DateTime.Now.ToString("yy"));
                // Left empty when the company has no main-centre representative.
                form.SetField("Firma", dto.Representante_MainCentro != null ? ObjectExtensions.Safe(dto.Representante_MainCentro.NombreCompleto) : String.Empty);
                // The signature image is placed at the field named "Firma_af_image" only when the
                // company has a stored signature.
                if (dto.Empresa.Firma != null)
                {
                    PdfHelper.AddImage(stamper, form, "Firma_af_image", dto.Empresa.Firma.Data);
                }

                // Keeping flattening off leaves the stamped fields editable in the saved PDF.
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper has been disposed, and the temp copy of
            // the template is then deleted.
            reader.Close();
            PdfHelper.DeleteFile(tempFile);

            return filename;
        }

        /// <summary>
        /// Fills the Guipuzcoa template, whose boxes regroup and sum the same C_xx values instead
        /// of copying them one to one.
        /// </summary>
        private string ImprimirModelo111Guipuzcoa(Modelo111Dto modelo, string directorio)
        {
            // For example, NifCif "X", code "01" and year 5 give "X_01_5.111Guipuzcoa.pdf".
            string filename = String.Format("{0}_{1}_{2}.{3}", modelo.NifCif, modelo.Periodo.Codigo, modelo.Ejercicio, "111Guipuzcoa.pdf");
            filename = Path.Combine(directorio, filename);

            string reportName = string.Empty;
            // A quarterly period selects the 110 template and any other period the 111 template.
            if (modelo.Periodo != null)
            {
                if (modelo.Periodo.EsTrimestral)
                {
                    reportName = "Modelo110Guipuzcoa.pdf";
                }
                else
                {
                    reportName = "Modelo111Guipuzcoa.pdf";
                }
            }

            string tempFile = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", reportName);

            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader reader = new PdfReader(tempFile);

            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(filename, FileMode.Create)))
            {
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                AcroFields form = stamper.AcroFields;

                // Fetched before filling; used only for the place-and-date line and the signature
                // image.
                EmpresaLaboralDto dto = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                form.SetField("Ejercicio", modelo.Ejercicio.ToString());
                // Quarterly codes keep their first character padded to two digits ("3T" becomes
                // "03"); other codes are padded whole ("7" becomes "07"); with no period the field
                // is empty.
                form.SetField("Periodo", modelo.Periodo != null ? modelo.Periodo.EsTrimestral ? modelo.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2, '0') : modelo.Periodo.Codigo.PadLeft(2, '0') : string.Empty);
                form.SetField("NifCif", ObjectExtensions.Safe(modelo.NifCif));
                form.SetField("ApellidosNombreRazonSocial", ObjectExtensions.Safe(modelo.Apellidos) + " " + ObjectExtensions.Safe(modelo.Nombre));
                form.SetField("01", ObjectExtensions.Safe(modelo.C_01.ToString("0")));
                form.SetField("02", ObjectExtensions.Safe(modelo.C_02.Redondear().ToString("0.00")));
                form.SetField("03", ObjectExtensions.Safe(modelo.C_03.Redondear().ToString("0.00")));
                // Boxes 04 to 06 merge two sources: C_07 = 2 and C_25 = 1 give a count of "3", and
                // the amounts are added before Redondear.
                form.SetField("04", ObjectExtensions.Safe((modelo.C_07 + modelo.C_25).ToString("0")));
                form.SetField("05", ObjectExtensions.Safe((modelo.C_08 + modelo.C_26).Redondear().ToString("0.00")));
                form.SetField("06", ObjectExtensions.Safe((modelo.C_09 + modelo.C_27).Redondear().ToString("0.00")));
                form.SetField("07", ObjectExtensions.Safe(modelo.C_19.ToString("0")));
                form.SetField("08", ObjectExtensions.Safe(modelo.C_20.Redondear().ToString("0.00")));
                form.SetField("09", ObjectExtensions.Safe(modelo.C_21.Redondear().ToString("0.00")));
                form.SetField("10", ObjectExtensions.Safe(modelo.C_13.ToString("0")));
                form.SetField("11", ObjectExtensions.Safe(modelo.C_14.Redondear().ToString("0.00")));
                form.SetField("12", ObjectExtensions.Safe(modelo.C_15.Redondear().ToString("0.00")));
                // Box 13 adds the amounts shown in boxes 02, 05, 08 and 11, and box 14 adds those
                // in boxes 03, 06, 09 and 12, so the totals match the boxes above them.
                form.SetField("13", ObjectExtensions.Safe((modelo.C_02 + modelo.C_08 + modelo.C_26 + modelo.C_14 + modelo.C_20).Redondear().ToString("0.00")));
                form.SetField("14", ObjectExtensions.Safe((modelo.C_03 + modelo.C_09 + modelo.C_27 + modelo.C_15 + modelo.C_21).Redondear().ToString("0.00")));
                // The second group takes C_04, C_10, C_22 and C_16 in that order, which differs
                // from the C_xx numbering.
                form.SetField("15", ObjectExtensions.Safe(modelo.C_04.ToString("0")));
                form.SetField("16", ObjectExtensions.Safe(modelo.C_05.Redondear().ToString("0.00")));
                form.SetField("17", ObjectExtensions.Safe(modelo.C_06.Redondear().ToString("0.00")));
                form.SetField("18", ObjectExtensions.Safe(modelo.C_10.ToString("0")));
                form.SetField("19", ObjectExtensions.Safe(modelo.C_11.Redondear().ToString("0.00")));
                form.SetField("20", ObjectExtensions.Safe(modelo.C_12.Redondear().ToString("0.00")));
                form.SetField("21", ObjectExtensions.Safe(modelo.C_22.ToString("0")));
                form.SetField("22", ObjectExtensions.Safe(modelo.C_23.Redondear().ToString("0.00")));
                form.SetField("23", ObjectExtensions.Safe(modelo.C_24.Redondear().ToString("0.00")));
                form.SetField("24", ObjectExtensions.Safe(modelo.C_16.ToString("0")));
                form.SetField("25", ObjectExtensions.Safe(modelo.C_17.Redondear().ToString("0.00")));
                form.SetField("26", ObjectExtensions.Safe(modelo.C_18.Redondear().ToString("0.00")));
                // Box 27 adds the amounts of boxes 16, 19, 22 and 25, and box 28 adds boxes 17,
                // 20, 23 and 26.
                form.SetField("27", ObjectExtensions.Safe((modelo.C_05 + modelo.C_11 + modelo.C_23 + modelo.C_17).Redondear().ToString("0.00")));
                form.SetField("28", ObjectExtensions.Safe((modelo.C_06 + modelo.C_12 + modelo.C_24 + modelo.C_18).Redondear().ToString("0.00")));
                // Box 29 carries C_30 unchanged.
                form.SetField("29", ObjectExtensions.Safe(modelo.C_30.Redondear().ToString("0.00")));

                // Joins the town and a long-form date with " a ", with the month name in the
                // current culture.
                form.SetField("LugarFecha", ObjectExtensions.Safe(dto.Empresa.DomicilioFiscal.PoblacionNombre) + " a " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy"));

                if (dto.Empresa.Firma != null)
                {
                    PdfHelper.AddImage(stamper, form, "Firma_af_image", dto.Empresa.Firma.Data);
                }

                stamper.FormFlattening = false;
            }
            // Same cleanup order as the AEAT printer: the stamper is disposed first, then the
            // reader is closed and the temp template removed.
            reader.Close();
            PdfHelper.DeleteFile(tempFile);

            return filename;
        }
    }
}
