/*
 * Produces and files Modelo 111 withholding returns. PresentationFicheroTelematico writes a small
 * .ini beside the declaration file and runs AEATCom.exe with both files. It then waits for the
 * tool to exit and turns a failing exit into an exception carrying the last line of the tool's
 * log. On success it stores the PDF location the tool wrote into the matching .out file in
 * declarado.UrlPdf. ImprimirModelo111 picks a printer by the runtime type of the DTO. The AEAT
 * printer reuses that stored UrlPdf by downloading it, and otherwise fills an embedded PDF form
 * template with iTextSharp, as the Guipuzcoa printer also does with its own box numbering.
 */
#region Using

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using FileHelpers;
using iTextSharp.text.pdf;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
	public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
	{
        #region Methods

        /// <summary>
        /// Blocks until AEATCom.exe exits. If Process.Start returns null, the method returns
        /// without error and without touching declarado. A non-zero exit always ends in an
        /// InvalidOperationException. A zero exit reads the .out file and may rename the generated
        /// PDF.
        /// </summary>
        public void PresentationFicheroTelematico(string path, DeclaracionDto declarado)
        {

            // This is the default mode, and it is only ever replaced by TEST.
            string modalidad = "REAL";

            // Submissions from machines on the RALROLIO domain, or with test configuration on, are
            // sent in TEST mode so they never reach the real filing channel.
            if (Environment.UserDomainName == "RALROLIO" || ConfigManager.IsTesting()) modalidad = "TEST";

            // Ejecutar el aplicativo AEAT
            ProcessStartInfo pi = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AEATCom.exe"))
            {
                UseShellExecute = false
            };

            // Both paths are wrapped in quotes so that spaces in folder names do not split them
            // into extra arguments.
            const string quote = "\"";

            // The extension is taken without its dot, e.g. "C:\dec\B1.111" gives "111". It is used
            // as the first .ini line, in the PRE command, and to derive the .txt, .out and .pdf
            // names.
            string extension = Path.GetExtension(path).Replace(".", "");

            // The .ini is named after the declarant's NifCif, not after the declaration file, and
            // is placed in that file's folder.
            string file = Path.Combine(Path.GetDirectoryName(path), declarado.NifCif + ".ini");

            string empresa = string.Empty;

            // The empty initial value is always replaced by the advisory's CIF, which becomes an
            // .ini line in both branches.
            empresa = AsesorDeskService.CIFAsesoria;

            string info;
            // The two branches differ in .ini layout and command line. With no Periodo, there are
            // five lines, the fixed command PRETGVI, and an unquoted mode. With a Periodo, there
            // are three lines, the command PRE plus the extension, and a quoted mode.
            if (declarado.Periodo == null)
            {
                info = extension + Environment.NewLine +
                        declarado.Ejercicio + Environment.NewLine +
                        empresa + Environment.NewLine +
                        declarado.NifCif + Environment.NewLine +
                        declarado.GetNombreCompleto().Safe();

                FileHelper.WriteAllLines(file, info);

                // For example: PRETGVI "C:\dec\B1.ini" "C:\dec\B1.111" TEST.
                pi.Arguments = "PRETGVI " + quote + file + quote + " " + quote + path + quote + " " + modalidad;
            }
            else
            {
                info = empresa + Environment.NewLine +
                        declarado.NifCif + Environment.NewLine +
                        declarado.GetNombreCompleto().Safe();

                FileHelper.WriteAllLines(file, info);

                // For extension "111" this gives: PRE111 "C:\dec\B1.ini" "C:\dec\B1.111" "REAL".
                pi.Arguments = "PRE" + extension + " " + quote + file + quote + " " + quote + path + quote + " " + quote + modalidad + quote;
            }

            Process process = Process.Start(pi);

            if (process != null)
            {
                // There is no timeout, so the calling thread waits as long as the tool runs.
                // ExitCode is only valid after the wait.
                process.WaitForExit();

                int processExitCode = process.ExitCode;

                if (processExitCode != 0)
                {
                    string error = string.Empty;

                    // The per-file log sits next to the declaration, e.g. "C:\dec\B1.111" gives
                    // "C:\dec\B1.txt". string.Replace changes every occurrence of ".111" in the
                    // path, not only the ending.
                    string logErrorFile = path.Replace("." + extension, ".txt");

                    if (File.Exists(logErrorFile))
                    {
                        error = FileHelper.Read(logErrorFile);

                        // Only the last line of the trimmed log becomes the message, e.g.
                        // "aviso\nerror final" gives "error final".
                        error = error.Safe().Trim().Split('\n').LastOrDefault();

                        // A failed delete is swallowed so that it cannot replace the tool's error
                        // message.
                        try
                        {
                            File.Delete(logErrorFile);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // If there is no per-file log, the tool's general log in %TEMP% is used.
                        // If neither exists, a generic message is thrown, so a failing exit code
                        // always raises an exception.
                        string tempFolder = Environment.GetEnvironmentVariable("TEMP");

                        string logErrorTempFile = Path.Combine(tempFolder, "AEATCom.log");

                        if (File.Exists(logErrorTempFile))
                        {
                            error = FileHelper.Read(logErrorTempFile);

                            error = error.Safe().Trim().Split('\n').LastOrDefault();

                            try
                            {
                                File.Delete(logErrorTempFile);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            error = "Error desconocido";
                        }
                    }

                    // A log whose last line is empty gives an empty error. In that case the
                    // generic message is thrown instead.
                    if (string.IsNullOrEmpty(error))
                        error = "Error desconocido";

                    // The caller receives the tool's own last log line, or the generic text.
                    throw new InvalidOperationException(error);
                }
                else if (processExitCode == 0)
                {
                    // Recuperamos la ruta del PDF que nos devuelve el aplicativo AEATCom.exe en el fichero .OUT
                    string outFile = path.Replace("." + extension, ".out");

                    // Leemos el fichero con el codigo PDF
                    string outContent = FileHelper.Read(outFile);

                    // Recuperamos la ruta del fichero con PDF
                    string pdfFile = outContent.Safe().Split('|').LastOrDefault();

                    // The value is whatever follows the last '|' in the .out content, e.g. "A|B|C"
                    // gives "C". Content without '|' is used whole. ImprimirModelo111AEAT later
                    // downloads from this value when it is not empty.
                    declarado.UrlPdf = pdfFile;

                    // Renombramos el fichero con el nombre de la declaración
                    string filePdf = Path.Combine(Path.GetDirectoryName(path), "PRE_" + Path.GetFileNameWithoutExtension(path) + ".pdf");
                    // The tool's PDF is expected as "PRE_" plus the declaration's base name, e.g.
                    // "C:\dec\PRE_B1.pdf".
                    if (File.Exists(filePdf))
                    {
                        // For a rooted path, name is already a full path, e.g. "C:\dec\B1.111"
                        // gives "C:\dec\B1111.pdf", and Path.Combine then returns it unchanged.
                        // File.Move throws if that target already exists.
                        string name = path.Replace("." + extension, extension + ".pdf");

                        File.Move(filePdf, Path.Combine(Path.GetDirectoryName(path), name));
                    }
                }
            }
        }

        /// <summary>
        /// The runtime type of the DTO selects the printer. Any Modelo111Dto that is none of the
        /// four territorial subtypes, including the base type itself, is printed by the AEAT
        /// version. The full path of the written PDF is returned.
        /// </summary>
        public string ImprimirModelo111(Modelo111Dto modelo, string directorio)
        {
            string archivo = string.Empty;

            if (modelo is Modelo111GuipuzcoaDto)
                archivo = ImprimirModelo111Guipuzcoa(modelo, directorio);
            else if (modelo is Modelo111NavarraDto)
                archivo = ImprimirModelo111Navarra(modelo, directorio);
            else if (modelo is Modelo111VizcayaDto)
                archivo = ImprimirModelo111Vizcaya(modelo, directorio);
            else if (modelo is Modelo111AlavaDto)
                archivo = ImprimirModelo111Alava(modelo, directorio);
            else
                archivo = ImprimirModelo111AEAT(modelo, directorio);

            return archivo;
        }

        /// <summary>
        /// The output is "&lt;NifCif&gt;_&lt;Periodo.Codigo&gt;_&lt;Ejercicio&gt;.111.pdf" in
        /// directorio. Periodo must not be null, because it is read when the name is built.
        /// </summary>
        private string ImprimirModelo111AEAT(Modelo111Dto modelo, string directorio)
        {
            string archivo = string.Format("{0}_{1}_{2}.{3}",
                                            modelo.NifCif,
                                            modelo.Periodo.Codigo,
                                            modelo.Ejercicio,
                                            "111.pdf");
            archivo = Path.Combine(directorio, archivo);

            // A UrlPdf left by a successful PresentationFicheroTelematico run is downloaded with
            // the advisory's certificate instead of filling the template.
            if (!string.IsNullOrEmpty(modelo.UrlPdf))
            {
                FileHelper.DownloadFileWithCert(modelo.UrlPdf, AsesorDeskService.CIFAsesoria, archivo);

                return archivo;
            }
            else
            {

                string template = "Modelo111.pdf";

                // The template is copied from embedded resources to a temporary file. That file is
                // deleted after the stamper and reader are closed.
                string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", template);

                // This is a static iTextSharp switch, so it affects every PdfReader in the
                // process. It allows templates that carry an owner password to be stamped.
                PdfReader.AllowOpenWithFullPermissions = true;

                PdfReader pdfReader = new PdfReader(pdfTemplate);

                // Disposing the stamper writes the output and closes the FileStream. The reader is
                // closed only after that.
                using (PdfStamper pdfStamper = new PdfStamper(pdfReader, new FileStream(archivo, FileMode.Create)))
                {
                    pdfStamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                    AcroFields pdfFormFields = pdfStamper.AcroFields;

                    pdfFormFields.SetField("Ejercicio", modelo.Ejercicio.ToString());
                    pdfFormFields.SetField("Periodo", modelo.Periodo.Codigo.Safe().ToString());
                    pdfFormFields.SetField("NIF", modelo.NifCif.Safe());
                    pdfFormFields.SetField("Apellidos v nombre o razón social", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());
                    // Count boxes are printed as integers. Amount boxes are passed through
                    // Redondear and printed with two decimals in the current culture. For example,
                    // 1234.5 left unchanged by Redondear prints as "1234,50" under a Spanish
                    // culture.
                    pdfFormFields.SetField("C_01", modelo.C_01.ToString("0").Safe());
                    pdfFormFields.SetField("C_02", modelo.C_02.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_03", modelo.C_03.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_04", modelo.C_04.ToString("0").Safe());
                    pdfFormFields.SetField("C_05", modelo.C_05.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_06", modelo.C_06.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_07", modelo.C_07.ToString("0").Safe());
                    pdfFormFields.SetField("C_08", modelo.C_08.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_09", modelo.C_09.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_10", modelo.C_10.ToString("0").Safe());
                    pdfFormFields.SetField("C_11", modelo.C_11.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_12", modelo.C_12.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_13", modelo.C_13.ToString("0").Safe());
                    pdfFormFields.SetField("C_14", modelo.C_14.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_15", modelo.C_15.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_16", modelo.C_16.ToString("0").Safe());
                    pdfFormFields.SetField("C_17", modelo.C_17.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_18", modelo.C_18.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_19", modelo.C_19.ToString("0").Safe());
                    pdfFormFields.SetField("C_20", modelo.C_20.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_21", modelo.C_21.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_22", modelo.C_22.ToString("0").Safe());
                    pdfFormFields.SetField("C_23", modelo.C_23.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_24", modelo.C_24.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_25", modelo.C_25.ToString("0").Safe());
                    pdfFormFields.SetField("C_26", modelo.C_26.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_27", modelo.C_27.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_28", modelo.C_28.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_29", modelo.C_29.Redondear().ToString("0.00").Safe());
                    pdfFormFields.SetField("C_30", modelo.C_30.Redondear().ToString("0.00").Safe());
                    // The payment field repeats box C_30.
                    pdfFormFields.SetField("Ingreso", modelo.C_30.Redondear().ToString("0.00").Safe());

                    // Nullable flags count only when exactly true. Domiciliacion is applied
                    // second, so if both flags are true the field ends as DOMICILIACIÓN.
                    if (modelo.Ingreso == true)
                    {
                        pdfFormFields.SetField("Forma de pago", "INGRESO");
                    }

                    if (modelo.Domiciliacion == true)
                    {
                        pdfFormFields.SetField("Forma de pago", "DOMICILIACIÓN");
                    }

                    pdfFormFields.SetField("CCC", modelo.IBAN.Safe());

                    if (modelo.Negativa == true)
                    {
                        pdfFormFields.SetField("Negativa", "1");
                    }

                    // The form is always printed as non-complementary.
                    pdfFormFields.SetField("Complementaria", "0");
                    pdfFormFields.SetField("Justificante", modelo.Justificante.Safe());

                    // The company is loaded by NifCif and exercise. Its Empresa and
                    // DomicilioFiscal are dereferenced below without null checks.
                    var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                    pdfFormFields.SetField("Población", empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe());
                    // Day, month and year come from the current clock at print time, not from the
                    // declaration period. The month name follows the current culture, and the year
                    // has two digits.
                    pdfFormFields.SetField("Día", DateTime.Now.ToString("dd"));
                    pdfFormFields.SetField("Mes", DateTime.Now.ToString("MMMM"));
                    pdfFormFields.SetField("Año", DateTime.Now.ToString("yy"));
                    // The signer's name is left empty when there is no main-centre representative.
                    pdfFormFields.SetField("Firma", empresa.Representante_MainCentro != null ? empresa.Representante_MainCentro.NombreCompleto.Safe() : string.Empty);

                    // The signature image goes into the Firma_af_image field only when the company
                    // has one stored.
                    if (empresa.Empresa.Firma != null)
                        PdfHelper.AddImage(pdfStamper, pdfFormFields, "Firma_af_image", empresa.Empresa.Firma.Data);

                    // Fields stay editable in the resulting PDF.
                    pdfStamper.FormFlattening = false;
                }

                pdfReader.Close();

                PdfHelper.DeleteFile(pdfTemplate);


                return archivo;
            }
        }

        /// <summary>
        /// Fills the Gipuzkoa form from the same C_ boxes as the AEAT layout, but reordered and
        /// partly summed into that form's numbering. A quarterly period uses the 110 template and
        /// any other period the 111 template. No download path exists here. Periodo is read while
        /// building the file name, so a null Periodo throws before the later check.
        /// </summary>
        private string ImprimirModelo111Guipuzcoa(Modelo111Dto modelo, string directorio)
        {
            string archivo = string.Format("{0}_{1}_{2}.{3}",
                                            modelo.NifCif,
                                            modelo.Periodo.Codigo,
                                            modelo.Ejercicio,
                                            "111Guipuzcoa.pdf");
            archivo = Path.Combine(directorio, archivo);

            string miTemplate = string.Empty;

            if (modelo.Periodo != null)
            {
                if (modelo.Periodo.EsTrimestral)
                    miTemplate = "Modelo110Guipuzcoa.pdf";
                else
                    miTemplate = "Modelo111Guipuzcoa.pdf";
            }

            string pdfTemplate = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", miTemplate);

            PdfReader.AllowOpenWithFullPermissions = true;

            PdfReader pdfReader = new PdfReader(pdfTemplate);

            using (PdfStamper pdfStamper = new PdfStamper(pdfReader, new FileStream(archivo, FileMode.Create)))
            {
                pdfStamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                AcroFields pdfFormFields = pdfStamper.AcroFields;

                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);

                pdfFormFields.SetField("Ejercicio", modelo.Ejercicio.ToString());
                // A quarterly code keeps only its first character, padded to two digits, e.g. a
                // code starting with "3" gives "03". Other codes are padded whole, e.g. "5" gives
                // "05" and "12" stays "12".
                pdfFormFields.SetField("Periodo", modelo.Periodo != null ? (modelo.Periodo.EsTrimestral ? modelo.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2 , '0') : modelo.Periodo.Codigo.PadLeft(2, '0')) : string.Empty);
                pdfFormFields.SetField("NifCif", modelo.NifCif.Safe());
                pdfFormFields.SetField("ApellidosNombreRazonSocial", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());

                pdfFormFields.SetField("01", modelo.C_01.ToString("0").Safe());
                pdfFormFields.SetField("02", modelo.C_02.Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("03", modelo.C_03.Redondear().ToString("0.00").Safe());

                // Boxes 04 to 06 merge two AEAT groups, e.g. C_07 = 2 and C_25 = 1 print "3" in
                // box 04.
                pdfFormFields.SetField("04", (modelo.C_07 + modelo.C_25).ToString("0").Safe());
                pdfFormFields.SetField("05", (modelo.C_08 + modelo.C_26).Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("06", (modelo.C_09 + modelo.C_27).Redondear().ToString("0.00").Safe());

                pdfFormFields.SetField("07", modelo.C_19.ToString("0").Safe());
                pdfFormFields.SetField("08", modelo.C_20.Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("09", modelo.C_21.Redondear().ToString("0.00").Safe());

                pdfFormFields.SetField("10", modelo.C_13.ToString("0").Safe());
                pdfFormFields.SetField("11", modelo.C_14.Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("12", modelo.C_15.Redondear().ToString("0.00").Safe());

                // Boxes 13 and 14 total the bases and withholdings of boxes 02, 05, 08 and 11 and
                // of 03, 06, 09 and 12. They are summed before rounding, so they can differ by a
                // cent from the sum of the printed boxes.
                pdfFormFields.SetField("13", (modelo.C_02 + modelo.C_08 + modelo.C_26 + modelo.C_14 + modelo.C_20).Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("14", (modelo.C_03 + modelo.C_09 + modelo.C_27 + modelo.C_15 + modelo.C_21).Redondear().ToString("0.00").Safe());

                pdfFormFields.SetField("15", modelo.C_04.ToString("0").Safe());
                pdfFormFields.SetField("16", modelo.C_05.Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("17", modelo.C_06.Redondear().ToString("0.00").Safe());

                pdfFormFields.SetField("18", modelo.C_10.ToString("0").Safe());
                pdfFormFields.SetField("19", modelo.C_11.Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("20", modelo.C_12.Redondear().ToString("0.00").Safe());

                pdfFormFields.SetField("21", modelo.C_22.ToString("0").Safe());
                pdfFormFields.SetField("22", modelo.C_23.Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("23", modelo.C_24.Redondear().ToString("0.00").Safe());

                pdfFormFields.SetField("24", modelo.C_16.ToString("0").Safe());
                pdfFormFields.SetField("25", modelo.C_17.Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("26", modelo.C_18.Redondear().ToString("0.00").Safe());

                // Boxes 27 and 28 likewise total boxes 16, 19, 22 and 25 and boxes 17, 20, 23 and
                // 26, rounded after summing.
                pdfFormFields.SetField("27", (modelo.C_05 + modelo.C_11 + modelo.C_23 + modelo.C_17).Redondear().ToString("0.00").Safe());
                pdfFormFields.SetField("28", (modelo.C_06 + modelo.C_12 + modelo.C_24 + modelo.C_18).Redondear().ToString("0.00").Safe());

                // Box 29 carries the AEAT total C_30 unchanged.
                pdfFormFields.SetField("29", modelo.C_30.Redondear().ToString("0.00").Safe());

                // The line reads "<town> a dd de <month> de yyyy", using today's date and the
                // current culture's month name.
                pdfFormFields.SetField("LugarFecha", empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe() + " a " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy"));

                if (empresa.Empresa.Firma != null)
                    PdfHelper.AddImage(pdfStamper, pdfFormFields, "Firma_af_image", empresa.Empresa.Firma.Data);

                // Fields stay editable in the resulting PDF.
                pdfStamper.FormFlattening = false;
            }

            // The reader is closed after the stamper's disposal has written the output file.
            pdfReader.Close();

            // The temporary template copy is removed once the output exists. Only the file in
            // directorio remains.
            PdfHelper.DeleteFile(pdfTemplate);

            return archivo;
        }
        #endregion
    }
}
