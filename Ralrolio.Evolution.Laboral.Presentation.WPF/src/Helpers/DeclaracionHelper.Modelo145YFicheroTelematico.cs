/*
 * Fills a worker's form 145 PDF from a template, and runs the external AEATCom.exe tool to
 * validate and submit telematic declaration files. For upload, the declaration file's name and
 * extension are parsed into company CIF, period code and fiscal year. GetDeclaracionPdf then
 * prints the matching form through DeclaracionService when the company has automatic upload
 * enabled, and the resulting PDF is passed to AsesorDeskHelper. Validation and submission both
 * start AEATCom.exe, wait for it to exit and check its exit code. Error text comes from the last
 * line of a .txt file beside the declaration or, failing that, from AEATCom.log. Submission also
 * writes an .ini file before the run and reads an .out file after a successful one.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using iTextSharp.text.pdf;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class DeclaracionHelper
    {
        /// <summary>
        /// Stamps one copy of the form from the template at pathTemp into a new temporary PDF and
        /// returns that new path. Every field name gets the suffix indice, so copies made with
        /// different indice values never share a field name. The date fields use selectedFecha when
        /// given and the current date otherwise. fileTemp and directorio are not read here.
        /// </summary>
        private string CrearModelo145(TrabajadorListadoDto trabajador, string fileTemp, string directorio, string pathTemp, int indice, DateTime? selectedFecha = null)
        {
            // The output name comes from the worker's GetFileName with the current time and the
            // suffix "145.pdf", placed under PdfHelper's temporary path.
            string path = PdfHelper.GetTempFilePath(trabajador.GetFileName(DateTime.Now, "145.pdf"));

            var reader = new PdfReader(pathTemp);

            // Disposing the stamper writes and closes the output file. The reader must stay open
            // until then, which is why reader.Close follows the using block.
            using (PdfStamper stamper = new PdfStamper(reader, new FileStream(path, FileMode.Create)))
            {
                // The output is written as PDF version 1.7, whatever version the template
                // declares.
                stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                //Renombre de campos en base a su numeración para poder asignar los valores.
                AcroFields acroFields = stamper.AcroFields;
                // Each rename must run before the SetField calls below, because those calls
                // address the fields only by their suffixed names. With indice 2, "NifCif" becomes
                // "NifCif2".
                acroFields.RenameField("NifCif", "NifCif" + indice);
                acroFields.RenameField("NifConyuge", "NifConyuge" + indice);
                acroFields.RenameField("ApellidoSegundoApellidoNombre", "ApellidoSegundoApellidoNombre" + indice);
                acroFields.RenameField("FechaNacimiento", "FechaNacimiento" + indice);
                acroFields.RenameField("SituacionFamiliarOpcion1", "SituacionFamiliarOpcion1" + indice);
                acroFields.RenameField("SituacionFamiliarOpcion2", "SituacionFamiliarOpcion2" + indice);
                acroFields.RenameField("NombreENifConyugempresa", "NifConyuge" + indice);
                acroFields.RenameField("SituacionFamiliarOpcion3", "SituacionFamiliarOpcion3" + indice);
                acroFields.RenameField("DiscapacidadOpcion1", "DiscapacidadOpcion1" + indice);
                acroFields.RenameField("DiscapacidadOpcion2", "DiscapacidadOpcion2" + indice);
                acroFields.RenameField("NecesidadAyudaMovilidadReducida", "NecesidadAyudaMovilidadReducida" + indice);
                acroFields.RenameField("FechaMovilidadGeografica", "FechaMovilidadGeografica" + indice);
                acroFields.RenameField("ObtencionRendimientos>2años", "ObtencionRendimientos>2años" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente1", "AnyoNacimientoDescendiente1" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente2", "AnyoNacimientoDescendiente2" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente3", "AnyoNacimientoDescendiente3" + indice);
                acroFields.RenameField("AnyoNacimientoDescendiente4", "AnyoNacimientoDescendiente4" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente1", "AnyoAdopcionAcogimientoDescendiente1" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente2", "AnyoAdopcionAcogimientoDescendiente2" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente3", "AnyoAdopcionAcogimientoDescendiente3" + indice);
                acroFields.RenameField("AnyoAdopcionAcogimientoDescendiente4", "AnyoAdopcionAcogimientoDescendiente4" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente1", "DiscapacidadOpcion1Descendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente2", "DiscapacidadOpcion1Descendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente3", "DiscapacidadOpcion1Descendiente3" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Descendiente4", "DiscapacidadOpcion1Descendiente4" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente1", "DiscapacidadOpcion2Descendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente2", "DiscapacidadOpcion2Descendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente3", "DiscapacidadOpcion2Descendiente3" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Descendiente4", "DiscapacidadOpcion2Descendiente4" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente1", "DiscapacidadOpcion3Descendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente2", "DiscapacidadOpcion3Descendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente3", "DiscapacidadOpcion3Descendiente3" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Descendiente4", "DiscapacidadOpcion3Descendiente4" + indice);
                acroFields.RenameField("ComputoHijosDescendiente1", "ComputoHijosDescendiente1" + indice);
                acroFields.RenameField("ComputoHijosDescendiente2", "ComputoHijosDescendiente2" + indice);
                acroFields.RenameField("ComputoHijosDescendiente3", "ComputoHijosDescendiente3" + indice);
                acroFields.RenameField("ComputoHijosDescendiente4", "ComputoHijosDescendiente4" + indice);
                acroFields.RenameField("AnyoNacimientoAscendiente1", "AnyoNacimientoAscendiente1" + indice);
                acroFields.RenameField("AnyoNacimientoAscendiente2", "AnyoNacimientoAscendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Ascendiente1", "DiscapacidadOpcion1Ascendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion1Ascendiente2", "DiscapacidadOpcion1Ascendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Ascendiente1", "DiscapacidadOpcion2Ascendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion2Ascendiente2", "DiscapacidadOpcion2Ascendiente2" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Ascendiente1", "DiscapacidadOpcion3Ascendiente1" + indice);
                acroFields.RenameField("DiscapacidadOpcion3Ascendiente2", "DiscapacidadOpcion3Ascendiente2" + indice);
                acroFields.RenameField("ConvivenciaDescencientesAscendiente1", "ConvivenciaDescencientesAscendiente1" + indice);
                acroFields.RenameField("ConvivenciaDescencientesAscendiente2", "ConvivenciaDescencientesAscendiente2" + indice);
                acroFields.RenameField("PensionCompensatoriaConyuge", "PensionCompensatoriaConyuge" + indice);
                acroFields.RenameField("AnualidadesAlimentosHijos", "AnualidadesAlimentosHijos" + indice);
                acroFields.RenameField("NombreEmpresa", "NombreEmpresa" + indice);
                acroFields.RenameField("PoblacionTrabajador", "PoblacionTrabajador" + indice);
                acroFields.RenameField("DiaComunicacion", "DiaComunicacion" + indice);
                acroFields.RenameField("MesComunicacion", "MesComunicacion" + indice);
                acroFields.RenameField("AnyoComunicacion", "AnyoComunicacion" + indice);
                acroFields.RenameField("NombreApellidos", "NombreApellidos" + indice);
                acroFields.RenameField("PoblacionCentro", "PoblacionCentro" + indice);
                acroFields.RenameField("DiaRecibo", "DiaRecibo" + indice);
                acroFields.RenameField("MesRecibo", "MesRecibo" + indice);
                acroFields.RenameField("AnyoRecibo", "AnyoRecibo" + indice);
                acroFields.RenameField("RepresentanteCentro", "RepresentanteCentro" + indice);
                acroFields.RenameField("AdquisicionRehabilitacionVivienda", "AdquisicionRehabilitacionVivienda" + indice);
                acroFields.RenameField("Firma_af_image", "Firma_af_image" + indice);

                // Only the fields below receive values. Every other renamed field stays as it was
                // in the template, ready to be filled by hand.
                acroFields.SetField("NifCif" + indice, trabajador.NifCif);
                acroFields.SetField("PoblacionTrabajador" + indice, trabajador.PoblacionTrabajador);
                // Only the year of the birth date is written. A worker with no birth date gets an
                // empty field rather than an exception.
                acroFields.SetField("FechaNacimiento" + indice, trabajador.FechaNacimiento.HasValue ? trabajador.FechaNacimiento.Value.Year.ToString() : string.Empty);
                acroFields.SetField("PoblacionTrabajador" + indice, trabajador.PoblacionTrabajador);
                acroFields.SetField("PoblacionCentro" + indice, trabajador.PoblacionCentro);
                acroFields.SetField("NombreEmpresa" + indice, trabajador.NombreEmpresa);
                acroFields.SetField("RepresentanteCentro" + indice, trabajador.RepresentanteCentro);
                acroFields.SetField("NombreApellidos" + indice, trabajador.NombreCompleto);
                acroFields.SetField("ApellidoSegundoApellidoNombre" + indice, trabajador.ApellidosNombre);
                // The day, month and year are taken separately from the same source. Given day 5
                // of month 3, the fields get "5", the full month name and the year.
                acroFields.SetField("DiaComunicacion" + indice, selectedFecha.HasValue ? selectedFecha.Value.Day.ToString() : DateTime.Now.Day.ToString());
                // The "MMMM" format produces the full month name in the current culture, so the
                // language of the printed month follows the machine's settings.
                acroFields.SetField("MesComunicacion" + indice, selectedFecha.HasValue ? selectedFecha.Value.ToString("MMMM") : DateTime.Now.ToString("MMMM"));
                acroFields.SetField("AnyoComunicacion" + indice, selectedFecha.HasValue ? selectedFecha.Value.Year.ToString() : DateTime.Now.Year.ToString());
                // The receipt date fields repeat the communication date, so both parts of the form
                // always show the same date.
                acroFields.SetField("DiaRecibo" + indice, selectedFecha.HasValue ? selectedFecha.Value.Day.ToString() : DateTime.Now.Day.ToString());
                acroFields.SetField("MesRecibo" + indice, selectedFecha.HasValue ? selectedFecha.Value.ToString("MMMM") : DateTime.Now.ToString("MMMM"));
                acroFields.SetField("AnyoRecibo" + indice, selectedFecha.HasValue ? selectedFecha.Value.Year.ToString() : DateTime.Now.Year.ToString());

                // The company signature is looked up by the worker's company CIF. When no file is
                // returned, the signature field is left empty and the PDF is still produced.
                FileDto modelFile = this.EmpresaLaboralService.GetFirmaEmpresa(trabajador.CifEmpresa);
                if (modelFile != null)
                {
                    // The image bytes are placed on the suffixed signature field, which the rename
                    // list above must therefore include.
                    PdfHelper.AddImage(stamper, acroFields, "Firma_af_image" + indice, modelFile.Data);
                }
            }

            // The reader is closed only after the stamper has finished writing, since the stamper
            // reads the template pages through it while closing.
            reader.Close();

            return path;
        }

        /// <summary>
        /// The file name must follow &lt;CIF&gt;_&lt;period&gt;_&lt;year&gt;.&lt;form&gt;, with the
        /// form code as the extension. The return printed for that form beside the file is what is
        /// uploaded, and nothing is when it cannot be printed.
        /// </summary>
        public void UpDocumentoLaboralDeclaracionAsesorDesk(string filePath)
        {
            // A path that does not exist is silently ignored, with nothing uploaded and no error
            // raised.
            if (File.Exists(filePath))
            {
                string fileName = Path.GetFileNameWithoutExtension(filePath);
                // The extension without its dot is the form code, such as "111" or "190Navarra".
                // It selects both the display name and the print routine.
                string extension = Path.GetExtension(filePath).Replace(".", "");
                string nombreDeclaracion = GetNombreDeclaracion(extension);
                string cifEmpresa = GetCifEmpresa(fileName);
                int ejercicio = GetEjercicio(fileName);
                string codigoPeriodo = GetCodigoPeriodo(fileName);
                // A period code that is empty or unrecognised gives an empty periodo. The upload
                // is then labelled with the fiscal year and the period "Anual".
                string periodo = GetPeriodo(codigoPeriodo);

                // The display name uses the readable period when there is one and the bare fiscal
                // year otherwise. A form code with no display name leaves the text starting with "
                // del periodo".
                string nombre = string.Format("{0} del periodo {1} con NIF/CIF {2}", nombreDeclaracion, string.IsNullOrEmpty(periodo) ? ejercicio.ToString() : periodo, cifEmpresa);
                // The PDF is printed into the same folder as the declaration file. An empty path
                // means nothing was printed.
                string newPath = GetDeclaracionPdf(extension, cifEmpresa, ejercicio, codigoPeriodo, Path.GetDirectoryName(filePath));
                if (!String.IsNullOrEmpty(newPath) && File.Exists(newPath))
                {
                    var helper = new AsesorDeskHelper(AsesorDeskService);
                    // The document date is always the first of January of the fiscal year. A year
                    // outside 1 to 9999 makes this DateTime constructor throw.
                    helper.UpDocumentoLaboral(cifEmpresa, nombre, new DateTime(ejercicio, 1, 1), newPath, TipoDocumentoAsesorDeskEnum.ModeloIRPF, string.IsNullOrEmpty(periodo) ? "Anual" : periodo, null, null, null, true);
                }
            }
        }

        /// <summary>
        /// Returns an empty string unless several conditions all hold. The company must exist for
        /// that year, have an AsesorDesk configuration with UpModelosAutomatico set, use a listed
        /// form code, and receive a non-null DTO from DeclaracionService. When all hold, it returns
        /// the path produced by the matching Imprimir method.
        /// </summary>
        private string GetDeclaracionPdf(string tipoModelo, string cifEmpresa, int ejercicio, string codigoPeriodo, string pathDirectory)
        {
            string path = string.Empty;
            EmpresaLaboralDto empresaLaboral = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(cifEmpresa, ejercicio);
            if (empresaLaboral != null && empresaLaboral.Empresa.ParametrizacionAsesorDesk != null && empresaLaboral.Empresa.ParametrizacionAsesorDesk.UpModelosAutomatico)
            {
                // The code passed to DeclaracionService is the full extension, so regional
                // variants such as "111Vizcaya" reach the same print routine as "111" but are
                // loaded by their own code. Only "296" has no regional variants here.
                switch (tipoModelo)
                {
                    case "111":
                    case "111Guipuzcoa":
                    case "111Navarra":
                    case "111Vizcaya":
                    case "111Alava":
                        Modelo111Dto modelo111 = DeclaracionService.GetModelo111Dto(tipoModelo, cifEmpresa,
                                    ejercicio, codigoPeriodo);
                        if (modelo111 != null)
                        {
                            path = ImprimirModelo111(modelo111, pathDirectory);
                        }
                        break;
                    case "216":
                    case "216Guipuzcoa":
                    case "216Navarra":
                    case "216Vizcaya":
                    case "216Alava":
                        Modelo216Dto modelo216 = DeclaracionService.GetModelo216Dto(tipoModelo, cifEmpresa,
                                    ejercicio, codigoPeriodo);
                        if (modelo216 != null)
                        {
                            path = ImprimirModelo216(modelo216, pathDirectory);
                        }
                        break;
                    case "190":
                    case "190Guipuzcoa":
                    case "190Navarra":
                    case "190Vizcaya":
                    case "190Alava":
                        Modelo190Dto modelo190 = DeclaracionService.GetModelo190Dto(tipoModelo, cifEmpresa,
                                    ejercicio, codigoPeriodo);
                        if (modelo190 != null)
                        {
                            path = ImprimirModelo190(modelo190, pathDirectory);
                        }
                        break;
                    case "296":
                        Modelo296AEATDto modelo296 = DeclaracionService.GetModelo296Dto(tipoModelo, cifEmpresa,
                                    ejercicio, codigoPeriodo);
                        if (modelo296 != null)
                        {
                            path = ImprimirModelo296(modelo296, pathDirectory);
                        }
                        break;
                    // Any unlisted code leaves path empty, so the caller uploads nothing.
                    default:
                        break;
                }
            }
            return path;
        }

        /// <summary>
        /// Takes the second underscore-separated part of the file name and removes hyphens. It does
        /// this only when the name has more than two parts. For "X_0-1_5" the parts are X, 0-1 and
        /// 5, giving "01". For "X_5" it returns an empty string.
        /// </summary>
        private string GetCodigoPeriodo(string fileName)
        {
            string codigoPeriodo = string.Empty;
            var datos = fileName.Split('_').ToList();
            if (datos.Count > 2)
            {
                codigoPeriodo = datos[1].Replace("-", "");
            }
            return codigoPeriodo;
        }

        /// <summary>
        /// The fiscal year is the last underscore-separated part, or the whole name when it has no
        /// underscore. Convert.ToInt32 throws FormatException when that text is not a whole number,
        /// so a malformed name stops the upload here.
        /// </summary>
        private int GetEjercicio(string fileName)
        {
            string ejercicio = string.Empty;
            var datos = fileName.Split('_').ToList();
            ejercicio = datos.LastOrDefault();
            return Convert.ToInt32(ejercicio);
        }

        /// <summary>
        /// Maps a period code to the text used in the upload name and period. "1T" to "4T" become
        /// numbered quarters. "01" to "04" are converted to the numbers 1 to 4 and passed to
        /// GetMonthName. Any other code, including an empty one, gives an empty string.
        /// </summary>
        private string GetPeriodo(string codigoPeriodo)
        {
            string periodo = string.Empty;
            if (!string.IsNullOrEmpty(codigoPeriodo))
            {
                switch (codigoPeriodo)
                {
                    case "1T":
                        periodo = "1º Trimestre";
                        break;
                    case "2T":
                        periodo = "2º Trimestre";
                        break;
                    case "3T":
                        periodo = "3º Trimestre";
                        break;
                    case "4T":
                        periodo = "4º Trimestre";
                        break;
                    case "01":
                    case "02":
                    case "03":
                    case "04":
                        periodo = Convert.ToInt32(codigoPeriodo).GetMonthName();
                        break;
                    default:
                        break;
                }
            }
            return periodo;
        }

        /// <summary>
        /// The CIF is the text before the first underscore. A name with no underscore returns the
        /// whole name.
        /// </summary>
        private string GetCifEmpresa(string fileName)
        {
            string cifEmpresa = string.Empty;
            var datos = fileName.Split('_').ToList();
            cifEmpresa = datos.FirstOrDefault();
            return cifEmpresa;
        }

        /// <summary>
        /// Any form code not listed below gives an empty display name instead of an error.
        /// </summary>
        private string GetNombreDeclaracion(string extension)
        {
            switch (extension)
            {
                case "111": return "Modelo 111 de AEAT";
                case "111Guipuzcoa": return "111 de Guipuzcoa";
                case "111Navarra": return "111 de Navarra";
                case "111Vizcaya": return "111 de Vizcaya";
                case "111Alava": return "111 de Alava";
                case "216": return "Modelo 216 de AEAT";
                case "190": return "Modelo 190 de AEAT";
                case "190Navarra": return "190 de Navarra";
                case "296": return "Modelo 296 de AEAT";
            }
            return string.Empty;
        }

        /// <summary>
        /// Runs AEATCom.exe in validation mode on the file at path. It returns null when the tool
        /// exits with 0, and otherwise an error message. Each argument is wrapped in double quotes
        /// so paths with spaces reach the tool as single arguments.
        /// </summary>
        public string ValidateFicheroTelematico(string path, DeclaracionDto declarado)
        {
            string result = null;
            // The tool is expected in the application's base directory. Process.Start throws if it
            // is not there.
            var oProcess = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AEATCom.exe"));
            oProcess.UseShellExecute = false;
            string comilla = '"'.ToString();
            // The file extension without its dot is the form code. It is part of the command name
            // for periodic returns and a separate argument for annual ones.
            string extension = Path.GetExtension(path).Replace(".", "");

            // A declaration with no period is validated with the VALINF command, which takes year,
            // file and form code. With a period, the command is VAL plus the form code; for "111"
            // that is VAL111, followed by year, period code and file.
            if (declarado.Periodo == null)
                oProcess.Arguments = "VALINF " + comilla + declarado.Ejercicio.ToString() + comilla + " " + comilla + path + comilla + " " + comilla + extension + comilla + " " + comilla + "TRUE" + comilla;
            else
                oProcess.Arguments = "VAL" + extension + " " + comilla + declarado.Ejercicio.ToString() + comilla + " " + comilla + declarado.Periodo.Codigo + comilla + " " + comilla + path + comilla + " " + comilla + "TRUE" + comilla;

            // WaitForExit blocks the calling thread until the tool finishes, so ExitCode can be
            // read next.
            var p = Process.Start(oProcess);
            p.WaitForExit();
            var error = p.ExitCode;
            if (error != 0)
            {
                // Exit code -9 skips the sibling .txt file and goes straight to the tool's log.
                // Other non-zero codes try the .txt file first.
                if (error != -9)
                {
                    // The error file shares the declaration's path with the extension swapped for
                    // .txt. For "D:\f\X.111" that is "D:\f\X.txt".
                    string exceptionPath = path.Replace("." + extension, ".txt");
                    if (File.Exists(exceptionPath))
                    {
                        result = FileHelper.Read(exceptionPath).Safe().Trim();
                        // Only the last line of the trimmed file content is returned as the
                        // message.
                        result = result.Safe().Trim().Split('\n').LastOrDefault();
                        // The error file is deleted after reading so a later run does not report
                        // it again. A failed delete is ignored and the message is still returned.
                        try { File.Delete(exceptionPath); }
                        catch { }
                    }
                    else
                    {
                        result = ErrorCriticoAeatCom();
                    }
                }
                else
                {
                    result = ErrorCriticoAeatCom();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads AEATCom.log from an AEAT folder at the root of the system drive and returns its
        /// last trimmed line. It deletes the log afterwards and ignores any failure to delete. When
        /// the log is missing it returns "Error desconocido".
        /// </summary>
        private static string ErrorCriticoAeatCom()
        {
            string result;
            var aeatCom = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "AEAT", "AEATCom.log");
            if (File.Exists(aeatCom))
            {
                result = FileHelper.Read(aeatCom);
                result = result.Safe().Trim().Split('\n').LastOrDefault();
                try { File.Delete(aeatCom); }
                catch { }
            }
            else
            {
                result = "Error desconocido";
            }

            return result;
        }

        /// <summary>
        /// Submits the file at path through AEATCom.exe. On failure it throws
        /// InvalidOperationException with the tool's message. On success it stores the last field
        /// of the .out file in declarado.UrlPdf and renames any PRE_ PDF the tool left beside the
        /// file.
        /// </summary>
        public void PresentationFicheroTelematico(string path, DeclaracionDto declarado, bool isTesting)
        {
            // Either the current user's domain matching the fixed name or isTesting selects a TEST
            // submission. Otherwise the submission is REAL.
            var tipoPresentacion = (Environment.UserDomainName == "RALROLIO" | isTesting) ? "TEST" : "REAL";

            var oProcess = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AEATCom.exe"));
            oProcess.UseShellExecute = false;
            string comilla = '"'.ToString();
            string extension = Path.GetExtension(path).Replace(".", "");
            // The .ini file is named after the declarant's NIF/CIF and sits in the declaration's
            // folder. It is overwritten on each submission for that NIF/CIF.
            string pathIni = Path.Combine(Path.GetDirectoryName(path), declarado.NifCif + ".ini");
            // The last line of the .ini is always empty, because otrosDatos is never filled in
            // here.
            string otrosDatos = string.Empty;
            if (declarado.Periodo == null)
            {
                // The .ini lines, in order, are form code, year, period, presenter CIF, declarant
                // NIF/CIF, full name and the empty extra line. For annual returns the period line
                // is the fixed text "0A".
                var content = extension + Environment.NewLine +
                declarado.Ejercicio.ToString() + Environment.NewLine +
                "0A" + Environment.NewLine +
                declarado.CifPresentador + Environment.NewLine +
                declarado.NifCif + Environment.NewLine +
                declarado.GetNombreCompleto().Safe() + Environment.NewLine +
                otrosDatos + Environment.NewLine;
                FileHelper.WriteAllLines(pathIni, content);
                // Annual returns use the PRETGVI command with the quoted .ini path, file path and
                // submission type.
                oProcess.Arguments = "PRETGVI " + comilla + pathIni + comilla + " " + comilla + path + comilla + " " + comilla + tipoPresentacion + comilla;
            }
            else
            {
                // This has the same line order as the annual case, but the period line carries the
                // declaration's own period code.
                var content = extension + Environment.NewLine +
                declarado.Ejercicio.ToString() + Environment.NewLine +
                declarado.Periodo.Codigo + Environment.NewLine +
                declarado.CifPresentador + Environment.NewLine +
                declarado.NifCif + Environment.NewLine +
                declarado.GetNombreCompleto().Safe() + Environment.NewLine +
                otrosDatos + Environment.NewLine;
                FileHelper.WriteAllLines(pathIni, content);
                // Periodic returns use PRE plus the form code. The year is passed unquoted,
                // followed by the quoted .ini path, file path and submission type.
                oProcess.Arguments = "PRE" + extension + " " + declarado.Ejercicio.ToString() + " " + comilla + pathIni + comilla + " " + comilla + path + comilla + " " + comilla + tipoPresentacion + comilla;
            }

            var p = Process.Start(oProcess);
            p.WaitForExit();
            var error = p.ExitCode;
            if (error != 0)
            {
                string messageError = string.Empty;
                string exceptionPath = path.Replace("." + extension, ".txt");
                // As in validation, the sibling .txt file is preferred. The log under the system
                // drive's AEAT folder is used only when that file is missing.
                if (File.Exists(exceptionPath))
                {
                    messageError = FileHelper.Read(exceptionPath);
                    messageError = messageError.Safe().Trim().Split('\n').LastOrDefault();
                    try { File.Delete(exceptionPath); }
                    catch { }
                }
                else
                {
                    var aeatCom = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), "AEAT", "AEATCom.log");
                    if (File.Exists(aeatCom))
                    {
                        messageError = FileHelper.Read(aeatCom);
                        messageError = messageError.Safe().Trim().Split('\n').LastOrDefault();
                        try { File.Delete(aeatCom); }
                        catch { }
                        // An empty last line in the log is replaced by the generic message, so
                        // this branch always ends with some text to throw.
                        if (string.IsNullOrEmpty(messageError))
                            messageError = "Error desconocido";
                    }
                    else
                    {
                        messageError = "Error desconocido";
                    }
                }
                // The exception is thrown only for a non-empty message. An empty message read from
                // the .txt file lets the method return without an error.
                if (!string.IsNullOrEmpty(messageError))
                    throw new InvalidOperationException(messageError);
            }
            else
            if (error == 0)
            {
                try
                {
                    // The .out file sits beside the declaration. Its content is split on "|", and
                    // the last piece is taken as the PDF location. A missing .out file raises an
                    // exception.
                    string[] resultadoOut = FileHelper.Read(path.Replace("." + extension, ".out")).Safe().Split('|');
                    string pathPdf = resultadoOut.LastOrDefault();
                    declarado.UrlPdf = pathPdf;
                    // The tool's PDF is looked for as "PRE_" plus the file's base name in the same
                    // folder. For "D:\f\X.111" that is "D:\f\PRE_X.pdf".
                    string pathPdfResult = Path.Combine(Path.GetDirectoryName(path), "PRE_" + Path.GetFileNameWithoutExtension(path) + ".pdf");
                    if (File.Exists(pathPdfResult))
                    {
                        // Replacing ".111" with "111.pdf" turns "D:\f\X.111" into "D:\f\X111.pdf".
                        // Because that path is rooted, Path.Combine returns it unchanged as the
                        // move target.
                        string newPathPdf = path.Replace("." + extension, extension + ".pdf");
                        // File.Move throws if the target file already exists, so a second
                        // successful submission of the same file fails at this step.
                        File.Move(pathPdfResult, Path.Combine(Path.GetDirectoryName(path), newPathPdf));
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}
