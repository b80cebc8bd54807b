/*
 * Fills PDF form templates for the 111 withholding declaration in its Vizcaya and Alava variants
 * from a declaration DTO, and returns the path of the filled file. Each method builds a
 * destination path, copies the embedded template to a temporary file, and opens it with a
 * PdfReader. A PdfStamper then writes the form fields from the DTO and from the company record
 * that EmpresaLaboralService returns. After that the methods add the company signature image if
 * there is one, close the reader and delete the temporary template. Both methods follow the same
 * order, and the temporary file can only be deleted once the stamper and reader are closed.
 */
using System;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Windows;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Unity;
using Caliburn.Micro;
using Microsoft.Win32;

using Ralrolio.Evolution.Presentation;

using System.Data;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class DeclaracionHelper
    {
        #region Imprimir Modelos

        /// <summary>
        /// Produces the Vizcaya form. It expects m to be a Modelo111VizcayaDto, and it also reads
        /// the extra foral boxes through Modelo111ForalDto casts. It returns the full path of the
        /// PDF written into directorio.
        /// </summary>
        private string ImprimirModelo111Vizcaya(Modelo111Dto m, string directorio)
        {
            Modelo111VizcayaDto model = m as Modelo111VizcayaDto;

            // The name follows the pattern {NifCif}_{Periodo.Codigo}_{Ejercicio}.111Vizcaya.pdf.
            // Because the output stream later uses FileMode.Create, an existing file with the same
            // name in directorio is overwritten.
            var destFileName = $"{model.NifCif}_{model.Periodo.Codigo}_{model.Ejercicio}.{"111Vizcaya.pdf"}";
            destFileName = Path.Combine(directorio, destFileName);
            var modelo = String.Empty;

            // The template name is set only when a period is present. The trimestral and
            // non-trimestral branches currently pick the same resource.
            if (model.Periodo != null)
            {
                if (model.Periodo.EsTrimestral)
                {
                    modelo = "Modelo110Bizkaia.pdf";
                }
                else
                {
                    modelo = "Modelo110Bizkaia.pdf";
                }
            }

            // Extracts the named template from the Reports resource assembly into a temporary
            // file, which PdfReader then opens by path. The file is removed at the end of the
            // method.
            var sourceFileName = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", modelo);

            // This static iTextSharp flag lets readers open PDFs that carry owner-password
            // restrictions. It is process-wide, so it stays set for every later PdfReader.
            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(sourceFileName);
            // Disposing the stamper writes the filled document and closes the FileStream. Because
            // of that, the reader is only closed after this block ends.
            using (var stamper = new PdfStamper(reader, new FileStream(destFileName, FileMode.Create)))
            {

                // Marks the output as PDF 1.7.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                var form = stamper.AcroFields;

                // The company record is looked up by NIF and fiscal year. It supplies the town
                // name for the place and date line and the optional signature image.
                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(model.NifCif, model.Ejercicio);

                form.SetField("Ejercicio", model.Ejercicio.ToString());
                // Quarterly periods keep only the leading character of the code, padded to two
                // digits, so a code such as 1T becomes 01. Other periods pad the whole code, so 3
                // becomes 03. Without a period the field is left empty.
                form.SetField("Periodo", model?.Periodo != null ? model.Periodo.EsTrimestral ? model.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2, '0') : model.Periodo.Codigo.PadLeft(2, '0') : String.Empty);
                form.SetField("NifCif", model.NifCif.Safe());
                form.SetField("ApellidosNombreRazonSocial", model.Apellidos.Safe() + " " + model.Nombre.Safe());
                // Boxes formatted with "0" are counts, such as numbers of recipients, and print
                // with no decimals. The monetary boxes from 12 onward go through Redondear and
                // "0.00", so 1234.5 prints as 1234.50, using the current culture's decimal
                // separator.
                form.SetField("01", model.C_01.ToString("0").Safe());
                form.SetField("02", model.C_02.ToString("0").Safe());
                form.SetField("03", model.C_03.ToString("0").Safe());
                form.SetField("04", model.C_04.ToString("0").Safe());
                form.SetField("05", model.C_05.ToString("0").Safe());
                form.SetField("06", model.C_06.ToString("0").Safe());
                form.SetField("07", model.C_07.ToString("0").Safe());
                // Box 50 is placed between 07 and 08, and later boxes 34, 51, 35 and 52 follow the
                // same pattern. These extra values are read through Modelo111ForalDto rather than
                // the Vizcaya DTO.
                form.SetField("50", ((Modelo111ForalDto)model).C_50.ToString("0").Safe());
                form.SetField("08", model.C_08.ToString("0").Safe());
                form.SetField("09", model.C_09.ToString("0").Safe());
                form.SetField("10", model.C_10.ToString("0").Safe());
                form.SetField("11", model.C_11.ToString("0").Safe());
                form.SetField("34", ((Modelo111ForalDto)model).C_34.ToString("0").Safe());
                form.SetField("12", model.C_12.Redondear().ToString("0.00").Safe());
                form.SetField("13", model.C_13.Redondear().ToString("0.00").Safe());
                form.SetField("14", model.C_14.Redondear().ToString("0.00").Safe());
                form.SetField("15", model.C_15.Redondear().ToString("0.00").Safe());
                form.SetField("16", model.C_16.Redondear().ToString("0.00").Safe());
                form.SetField("17", model.C_17.Redondear().ToString("0.00").Safe());
                form.SetField("18", model.C_18.Redondear().ToString("0.00").Safe());
                form.SetField("51", ((Modelo111ForalDto)model).C_51.Redondear().ToString("0.00").Safe());
                form.SetField("19", model.C_19.Redondear().ToString("0.00").Safe());
                form.SetField("20", model.C_20.Redondear().ToString("0.00").Safe());
                form.SetField("21", model.C_21.Redondear().ToString("0.00").Safe());
                form.SetField("22", model.C_22.Redondear().ToString("0.00").Safe());
                form.SetField("35", ((Modelo111ForalDto)model).C_35.Redondear().ToString("0.00").Safe());
                form.SetField("23", model.C_23.Redondear().ToString("0.00").Safe());
                form.SetField("24", model.C_24.Redondear().ToString("0.00").Safe());
                form.SetField("25", model.C_25.Redondear().ToString("0.00").Safe());
                form.SetField("26", model.C_26.Redondear().ToString("0.00").Safe());
                form.SetField("27", model.C_27.Redondear().ToString("0.00").Safe());
                form.SetField("28", model.C_28.Redondear().ToString("0.00").Safe());
                form.SetField("29", model.C_29.Redondear().ToString("0.00").Safe());
                form.SetField("52", ((Modelo111ForalDto)model).C_52.Redondear().ToString("0.00").Safe());
                form.SetField("30", model.C_30.Redondear().ToString("0.00").Safe());
                form.SetField("31", ((Modelo111ForalDto)model).C_31.Redondear().ToString("0.00").Safe());
                form.SetField("32", ((Modelo111ForalDto)model).C_32.Redondear().ToString("0.00").Safe());
                form.SetField("33", ((Modelo111ForalDto)model).C_33.Redondear().ToString("0.00").Safe());
                form.SetField("36", ((Modelo111ForalDto)model).C_36.Redondear().ToString("0.00").Safe());
                form.SetField("37", ((Modelo111ForalDto)model).C_37.Redondear().ToString("0.00").Safe());
                form.SetField("38", ((Modelo111ForalDto)model).C_38.Redondear().ToString("0.00").Safe());
                form.SetField("39", ((Modelo111ForalDto)model).C_39.Redondear().ToString("0.00").Safe());
                // Fecha and Lugar receive the same text: the town name followed by the current
                // date, with the month name written in the current culture. Anyo, Mes and Dia also
                // take today's date, with no zero padding.
                form.SetField("Fecha", empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe() + " a " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy"));
                form.SetField("Lugar", empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe() + " a " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy"));
                form.SetField("Anyo", DateTime.Now.Year.ToString());
                form.SetField("Mes", DateTime.Now.Month.ToString());
                form.SetField("Dia", DateTime.Now.Day.ToString());

                // The signature image goes into the Firma_af_image field only when the company has
                // a stored signature. Otherwise that field stays blank.
                if (empresa.Empresa.Firma != null)
                 PdfHelper.AddImage(stamper, form, "Firma_af_image", empresa.Empresa.Firma.Data);

                // Keeping flattening off leaves the fields editable in the saved PDF, so the user
                // can still correct them.
                stamper.FormFlattening = false;

            }
            
            // Closing the reader releases its handle on the temporary template, which lets
            // DeleteFile remove it.
            reader.Close();
            PdfHelper.DeleteFile(sourceFileName);

            return destFileName;
        }
        /// <summary>
        /// Produces the Alava form from a Modelo111AlavaDto. Most boxes are read through casts to
        /// Modelo111ForalDto and DeclaracionDto. It follows the same stamping sequence as the
        /// Vizcaya method and returns the output path.
        /// </summary>
        private string ImprimirModelo111Alava(Modelo111Dto m, string directorio)
        {
            Modelo111AlavaDto model = m as Modelo111AlavaDto;

            var destFileName = $"{model.NifCif}_{model.Periodo.Codigo}_{model.Ejercicio}.{"111Alava.pdf"}";
            destFileName = Path.Combine(directorio, destFileName);
            var modelo = String.Empty;

            // Alava uses a single template for every period type, and the Modelo field below tells
            // the two cases apart.
            modelo = "Modelo110Alava.pdf";


            var sourceFileName = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", modelo);

            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(sourceFileName);
            using (var stamper = new PdfStamper(reader, new FileStream(destFileName, FileMode.Create)))
            {

                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                var form = stamper.AcroFields;

                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(model.NifCif, model.Ejercicio);

                // A quarterly period marks the form as 110, and any other period marks it as 111.
                form.SetField("Modelo", ((DeclaracionDto)model).Periodo.EsTrimestral ? "110" : "111");
                form.SetField("Ejercicio", model.Ejercicio.ToString());
                form.SetField("Periodo", model?.Periodo != null ? model.Periodo.EsTrimestral ? model.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2, '0') : model.Periodo.Codigo.PadLeft(2, '0') : String.Empty);
                form.SetField("NifCif", model.NifCif.Safe());
                form.SetField("ApellidosNombreRazonSocial", model.Apellidos.Safe() + " " + model.Nombre.Safe());

                // The replacement and complementary checkboxes are filled with "X" only when their
                // flag is true. Otherwise they are left untouched.
                if (((DeclaracionDto)model).Sustitutiva)
                 form.SetField("Sustitutiva", "X");

                if (((DeclaracionDto)model).Complementaria)
                 form.SetField("Complementaria", "X");

                // The boxes come in threes. 50 to 58 are counts with no decimals, while the
                // matching 60 to 68 and 70 to 78 are rounded amounts with two decimals. Box 58 and
                // its partners 68 and 78 are written before 55.
                form.SetField("50", ((Modelo111ForalDto)model).C_50.ToString("0").Safe());
                form.SetField("60", ((Modelo111ForalDto)model).C_60.Redondear().ToString("0.00").Safe());
                form.SetField("70", ((Modelo111ForalDto)model).C_70.Redondear().ToString("0.00").Safe());
                form.SetField("51", ((Modelo111ForalDto)model).C_51.ToString("0").Safe());
                form.SetField("61", ((Modelo111ForalDto)model).C_61.Redondear().ToString("0.00").Safe());
                form.SetField("71", ((Modelo111ForalDto)model).C_71.Redondear().ToString("0.00").Safe());
                form.SetField("52", ((Modelo111ForalDto)model).C_52.ToString("0").Safe());
                form.SetField("62", ((Modelo111ForalDto)model).C_62.Redondear().ToString("0.00").Safe());
                form.SetField("72", ((Modelo111ForalDto)model).C_72.Redondear().ToString("0.00").Safe());
                form.SetField("53", ((Modelo111ForalDto)model).C_53.ToString("0").Safe());
                form.SetField("63", ((Modelo111ForalDto)model).C_63.Redondear().ToString("0.00").Safe());
                form.SetField("73", ((Modelo111ForalDto)model).C_73.Redondear().ToString("0.00").Safe());
                form.SetField("54", ((Modelo111ForalDto)model).C_54.ToString("0").Safe());
                form.SetField("64", ((Modelo111ForalDto)model).C_64.Redondear().ToString("0.00").Safe());
                form.SetField("74", ((Modelo111ForalDto)model).C_74.Redondear().ToString("0.00").Safe());
                form.SetField("58", ((Modelo111ForalDto)model).C_58.ToString("0").Safe());
                form.SetField("68", ((Modelo111ForalDto)model).C_68.Redondear().ToString("0.00").Safe());
                form.SetField("78", ((Modelo111ForalDto)model).C_78.Redondear().ToString("0.00").Safe());
                form.SetField("55", ((Modelo111ForalDto)model).C_55.ToString("0").Safe());
                form.SetField("65", ((Modelo111ForalDto)model).C_65.Redondear().ToString("0.00").Safe());
                form.SetField("75", ((Modelo111ForalDto)model).C_75.Redondear().ToString("0.00").Safe());
                form.SetField("56", ((Modelo111ForalDto)model).C_56.ToString("0").Safe());
                form.SetField("66", ((Modelo111ForalDto)model).C_66.Redondear().ToString("0.00").Safe());
                form.SetField("76", ((Modelo111ForalDto)model).C_76.Redondear().ToString("0.00").Safe());
                form.SetField("57", ((Modelo111ForalDto)model).C_57.ToString("0").Safe());
                form.SetField("67", ((Modelo111ForalDto)model).C_67.Redondear().ToString("0.00").Safe());
                form.SetField("77", ((Modelo111ForalDto)model).C_77.Redondear().ToString("0.00").Safe());
                // Boxes 80 to 83 and 87 are amounts that stand apart from the three-way groups and
                // use the same two-decimal rounding.
                form.SetField("80", ((Modelo111ForalDto)model).C_80.Redondear().ToString("0.00").Safe());
                form.SetField("81", ((Modelo111ForalDto)model).C_81.Redondear().ToString("0.00").Safe());
                form.SetField("82", ((Modelo111ForalDto)model).C_82.Redondear().ToString("0.00").Safe());
                form.SetField("83", ((Modelo111ForalDto)model).C_83.Redondear().ToString("0.00").Safe());
                form.SetField("87", ((Modelo111ForalDto)model).C_87.Redondear().ToString("0.00").Safe());
                // Unlike Vizcaya, only the short date in the current culture's format is written,
                // with no town name.
                form.SetField("Fecha", DateTime.Now.ToShortDateString());

                if (empresa.Empresa.Firma != null)
                 PdfHelper.AddImage(stamper, form, "Firma_af_image", empresa.Empresa.Firma.Data);

                stamper.FormFlattening = false;

            }
            
            // The temporary template is deleted only after the stamper has been disposed and the
            // reader closed. Deleting it earlier could fail while the file is still open.
            reader.Close();
            PdfHelper.DeleteFile(sourceFileName);

            return destFileName;
        }
        #endregion
    }
}
