/*
 * Builds the fixed-width text of electronic tax-return files for declarations, and checks a
 * written file with an external validator program. GetFicheroTelematico picks a builder from the
 * declaration's runtime type, projecting some entities to DTOs first, then upper-cases and strips
 * accents from any non-empty result. The 111 and 216 record builders join padded fields between
 * opening and closing tags, and fall back to the principal IRPF account's IBAN when the
 * declaration has none. ValidateFicheroTelematico runs AEATCom.exe from the application folder
 * and, on a non-zero exit code, returns the last line of its result file or log.
 */
#region Using Directives

using System;
using System.Linq;
using System.Data;
using System.ServiceModel;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using System.IO;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Core.Application.Helpers;

#endregion 

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService
    {
        /// <summary>
        /// The type checks run in the order written and the first match wins; a declaration
        /// matching none of them yields an empty string. Modelo111AEAT and Modelo216AEAT share
        /// GetFicheroTelematicoModelo111_216, and the Vizcaya, Alava and AEAT 190 variants share
        /// GetFicheroTelematicoModelo190, while Navarra and Guipuzcoa 190 have their own builders.
        /// </summary>
        private string GetFicheroTelematico(Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion declaracion)
        {
            string ret = string.Empty;

            if (declaracion is Modelo111Guipuzcoa)
            {
                ret = GetFicheroTelematicoModelo111Guipuzcoa(declaracion);
            }
            else if (declaracion is Modelo111Navarra)
            {
                ret = GetFicheroTelematicoModelo111Navarra(declaracion);
            }
            else if (declaracion is Modelo111Vizcaya)
            {
                ret = GetFicheroTelematicoModelo111Vizcaya(declaracion);
            }
            else if (declaracion is Modelo111Alava)
            {
                ret = GetFicheroTelematicoModelo111Alava(declaracion);
            }
            else if (declaracion is Modelo111AEAT)
            {
                ret = GetFicheroTelematicoModelo111_216(declaracion);
            }
            else if (declaracion is Modelo190Navarra)
            {
                // The 190 and 296 builders take DTOs, so the entity is projected with ProjectedAs
                // before the call.
                var dt =
                    ProjectionsExtensionMethods.ProjectedAs
                    <Modelo190NavarraDto>
                    (declaracion as Modelo190Navarra);
                ret = GetFicheroTelematicoModelo190Navarra(dt);
            }
            else if (declaracion is Modelo190Guipuzcoa)
            {
                var dt =
                  ProjectionsExtensionMethods.ProjectedAs
                  <Modelo190GuipuzcoaDto>
                  (declaracion as Modelo190Guipuzcoa);
                ret = GetFicheroTelematicoModelo190Guipuzcoa(dt);
            }
            else if (declaracion is Modelo190Vizcaya)
            {
                var dt =
                   ProjectionsExtensionMethods.ProjectedAs
                   <Modelo190VizcayaDto>
                   (declaracion as Modelo190Vizcaya);
                ret = GetFicheroTelematicoModelo190(dt);
            }
            else if (declaracion is Modelo190Alava)
            {
                var dt =
                   ProjectionsExtensionMethods.ProjectedAs
                   <Modelo190AlavaDto>
                   (declaracion as Modelo190Alava);
                ret = GetFicheroTelematicoModelo190(dt);
            }
            else if (declaracion is Modelo190AEAT)
            {
                var dt =
                  ProjectionsExtensionMethods.ProjectedAs
                  <Modelo190AEATDto>
                  (declaracion as Modelo190AEAT);
                ret = GetFicheroTelematicoModelo190(dt);
            }
            else if (declaracion is Modelo216AEAT)
            {
                ret = GetFicheroTelematicoModelo111_216(declaracion);
            }

            else if (declaracion is Modelo296AEAT)
            {
                var dt =
                  ProjectionsExtensionMethods.ProjectedAs
                  <Modelo296AEATDto>
                  (declaracion as Modelo296AEAT);
                ret = GetFicheroTelematicoModelo296(dt);
            }

            // Normalisation runs only on a non-empty result, so an unmatched declaration returns
            // the empty string untouched.
            if (!String.IsNullOrEmpty(ret))
                ret = ret.ToUpper().RemoveAccents();

            return ret;
        }

        /// <summary>
        /// Priority is Domiciliacion, then Negativa, then CuentaCorrienteTributaria, otherwise "I";
        /// a declaration flagged both Negativa and Domiciliacion yields "U".
        /// </summary>
        private string GetTipoDeclaracion(Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion m)
        {
            if (m.Domiciliacion)
                return "U";
            else if (m.Negativa)
                return "N";
            else if (m.CuentaCorrienteTributaria)
                return "G";
            else
                return "I";
        }

        /// <summary>
        /// Layout: tag, one blank, the type letter, a 9-character NIF left-padded with zeros, 60
        /// characters of surnames, 20 of name, exercise and period code, 30 boxes, blanks of 1, 13
        /// and 1, a 34-character IBAN, 402 blanks and the closing tag.
        /// </summary>
        private string GetContenidoFicheroTelematico111(Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo111AEAT m, string ejercicio)
        {
            string ret = "<T11101000>";
            ret += string.Empty.SubstringPadRightSafe(1);
            ret += GetTipoDeclaracion(m);
            ret += m.NifCif.SubstringPadLeftSafe(9, '0');
            string nombre = string.Empty;
            string apellidos = string.Empty;
            // Names are cut with SubstringSafe before padding, so a long surname keeps only its
            // first 60 characters and a short one is filled with trailing blanks.
            apellidos = m.Apellidos.SubstringSafe(0, 60).SubstringPadRightSafe(60);
            nombre = m.Nombre.SubstringSafe(0, 20).SubstringPadRightSafe(20);
            ret += apellidos;
            ret += nombre;
            // Exercise and period code are appended without padding, so their lengths set the
            // position of every field after them.
            ret += ejercicio;
            ret += m.Periodo.Codigo;

            // From C_01 to C_25 every third box (C_01, C_04 … C_25) is an integer field 8 wide and
            // the other two are decimals 17 wide; an integer rendered as "3" becomes "00000003".
            ret += StringExtensions.ObtenerValorDeEntero(m.C_01).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_02).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_03).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_04).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_05).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_06).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_07).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_08).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_09).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_10).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_11).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_12).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_13).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_14).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_15).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_16).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_17).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_18).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_19).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_20).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_21).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_22).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_23).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_24).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_25).SubstringPadLeftSafe(8, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_26).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_27).SubstringPadLeftSafe(17, '0');
            // C_28 to C_30 break that pattern: three decimal fields in a row with no integer field
            // between them.
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_28).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_29).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_30).SubstringPadLeftSafe(17, '0');
            ret += string.Empty.SubstringPadRightSafe(1);
            ret += string.Empty.SubstringPadRightSafe(13);
            ret += string.Empty.SubstringPadRightSafe(1);
            var iban = m.IBAN;
            // Without an IBAN on the declaration, the IRPF accounts for the same NIF are searched
            // for the first one flagged Principal; if there is none the IBAN stays empty and
            // becomes 34 blanks.
            if (String.IsNullOrEmpty(m.IBAN))
            {
                var cuentasIRPF = GetCuentasIRPF(m.NifCif);
                iban = cuentasIRPF.Where(c => c.Principal).FirstOrDefault() != null ? cuentasIRPF.Where(c => c.Principal).FirstOrDefault().IBAN : String.Empty;
            }
            iban = iban.SubstringPadRightSafe(34);
            ret += iban;

            // The 402 blanks fill the rest of the record before the closing tag.
            ret += string.Empty.SubstringPadRightSafe(402);
            ret += "</T11101000>";
            return ret;
        }

        /// <summary>
        /// Same header as the 111 record, but only seven boxes, each 17 wide, and the IBAN comes
        /// straight after the boxes rather than after the blank fields.
        /// </summary>
        private string GetContenidoFicheroTelematico216(Ralrolio.Evolution.Domain.Entities.Declaraciones.Modelo216 m, string ejercicio)
        {
            string ret = "<T21601000>";

            ret += string.Empty.SubstringPadRightSafe(1);
            ret += GetTipoDeclaracion(m);
            ret += m.NifCif.SubstringPadLeftSafe(9, '0');
            string nombre = string.Empty;
            string apellidos = string.Empty;
            apellidos = m.Apellidos.SubstringSafe(0, 60).SubstringPadRightSafe(60);
            nombre = m.Nombre.SubstringSafe(0, 20).SubstringPadRightSafe(20);
            ret += apellidos;
            ret += nombre;
            ret += ejercicio;
            ret += m.Periodo.Codigo;

            // C_01 and C_04 are integer values but take 17 characters here, against 8 in the 111
            // record.
            ret += StringExtensions.ObtenerValorDeEntero(m.C_01).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_02).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_03).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeEntero(m.C_04).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_05).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_06).SubstringPadLeftSafe(17, '0');
            ret += StringExtensions.ObtenerValorDeDecimal(m.C_07).SubstringPadLeftSafe(17, '0');

            // Same IBAN fallback as the 111 record: the first Principal IRPF account for the NIF,
            // or blanks if none is found.
            var iban = m.IBAN;
            if (String.IsNullOrEmpty(m.IBAN))
            {
                var cuentasIRPF = GetCuentasIRPF(m.NifCif);
                iban = cuentasIRPF.Where(c => c.Principal).FirstOrDefault() != null ? cuentasIRPF.Where(c => c.Principal).FirstOrDefault().IBAN : String.Empty;
            }
            iban = iban.SubstringPadRightSafe(34);
            ret += iban;

            // Blanks of 1, 13 and 113 characters close the record after the IBAN.
            ret += string.Empty.SubstringPadRightSafe(1);
            ret += string.Empty.SubstringPadRightSafe(13);
            ret += string.Empty.SubstringPadRightSafe(113);
            ret += "</T21601000>";
            return ret;
        }

        #region MetodosExtension

        /// <summary>
        /// Same priority as the Declaracion overload; C# overload resolution on the argument's
        /// static type decides which of the two a call uses.
        /// </summary>
        private string GetTipoDeclaracion(Modelo111 m111)
        {
            if (m111.Domiciliacion)
                return "U";
            else if (m111.Negativa)
                return "N";
            else if (m111.CuentaCorrienteTributaria)
                return "G";
            else
                return "I";
        }
        #endregion

        /// <summary>
        /// Returns null when the validator exits with code 0, and otherwise a message taken from
        /// its output files.
        /// </summary>
        public string ValidateFicheroTelematico(string path, DeclaracionDto declarado)
        {
            string ret = null;
            // The validator is looked up in the application's base directory, not on the system
            // path.
            System.Diagnostics.ProcessStartInfo proc = new System.Diagnostics.ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AEATCom.exe"));
            proc.UseShellExecute = false;
            string comilla = '"'.ToString();
            // The extension without its dot names the model, e.g. "C:\tmp\m.111" gives "111".
            string extension = Path.GetExtension(path).Replace(".", "");
            // With no period the command is VALINF with exercise, path and extension as three
            // quoted arguments; with a period it becomes "VAL" plus the extension, e.g. VAL111,
            // with exercise and path only.
            if (declarado.Periodo == null)
                proc.Arguments = "VALINF " + comilla + declarado.Ejercicio + comilla + " " + comilla + path + comilla + " " + comilla + extension + comilla;
            else
                proc.Arguments = "VAL" + extension + " " + comilla + declarado.Ejercicio + comilla + " " + comilla + path + comilla;
            var process = System.Diagnostics.Process.Start(proc);
            // Blocks until the validator ends, with no timeout.
            process.WaitForExit();
            var exitCode = process.ExitCode;
            if (exitCode != 0)
            {
                // The validator's result file is expected beside the input with a .txt extension,
                // e.g. "m.111" gives "m.txt".
                string resultado = path.Replace("." + extension, ".txt");
                if (File.Exists(resultado))
                {
                    ret = FileHelper.Read(resultado).Safe().Trim();
                    // Only the last line of the result is returned; the file is then deleted, and
                    // a failed delete is ignored.
                    ret = ret.Safe().Trim().Split('\n').LastOrDefault();
                    try
                    {
                        File.Delete(resultado);
                    }
                    catch { }

                }
                else
                {
                    // Without a result file, the message is read from AEATCom.log in the TEMP
                    // directory.
                    string logPath = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "AEATCom.log");

                    // If the log is missing too, a fixed unknown-error message is returned; when
                    // present, its last line is used and the log is deleted, ignoring failures.
                    if (File.Exists(logPath))
                    {
                        ret = FileHelper.Read(logPath);
                        ret = ret.Safe().Trim().Split('\n').LastOrDefault();
                        try
                        {
                            File.Delete(logPath);

                        }
                        catch { }
                    }
                    else
                        ret = "Error desconocido";
                }


            }

            return ret;
        }
    }
}
