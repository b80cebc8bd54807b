using System;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Ralrolio.Evolution.Domain.Entities.Declaraciones.Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region FileName Processor Methods

        /// <summary>
        /// Obtiene el código del periodo a partir del nombre del fichero
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetCodigoPeriodo(string fileName)
        {
            var result = string.Empty;

            // A null fileName throws here. With the name "A_1T_2024" the segments are "A", "1T"
            // and "2024", so the code read is "1T".
            var splittedFileName = fileName.Split('_').ToList();

            // At least two underscores are needed. With fewer, the period code stays empty.
            if (splittedFileName.Count > 2)
            {
                result = splittedFileName[1].Replace("-", ""); //En el caso de los mensuales, el fichero generado contiene el valor '00-', por lo que es necesario eliminar el guión
            }

            return result;
        }


        /// <summary>
        /// Obtiene el ejercicio a partir del nombre del fichero
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private int GetEjercicio(string fileName)
        {
            var result = string.Empty;
            // Split always returns at least one segment, so the last one is never null. A name
            // with no underscore is parsed as a whole.
            var splittedFileName = fileName.Split('_').ToList();
            var ejercicio = splittedFileName.LastOrDefault();

            // A segment that is not a whole number makes this throw a FormatException instead of
            // returning a default. "A_1T_2024" gives 2024.
            return Convert.ToInt32(ejercicio);
        }


        /// <summary>
        /// Obtiene el nombre del periodo según su código, siendo alguna de estas posibilidades:
        /// 1T
        /// 2T
        /// 3T
        /// 4T
        /// enumeración de meses
        /// </summary>
        /// <param name="codigoPeriodo"></param>
        /// <returns></returns>
        private string GetPeriodo(string codigoPeriodo)
        {
            var result = string.Empty;

            // Null or empty codes return early and never reach the month conversion.
            if (string.IsNullOrEmpty(codigoPeriodo))
                return result;

            var periodo = string.Empty;

            // Matching is exact and case-sensitive. Any code not listed returns an empty string.
            switch (codigoPeriodo)
            {
                case "1T":
                    periodo = "1º Trimestre"; break;
                case "2T":
                    periodo = "2º Trimestre"; break;
                case "3T":
                    periodo = "3º Trimestre"; break;
                case "4T":
                    periodo = "4º Trimestre"; break;
                case "01":
                case "02":
                case "03":
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                case "10":
                case "11":
                case "12":
                    // Only the listed codes get here, so the conversion cannot fail. "03" becomes
                    // 3 before its month name is looked up.
                    periodo = Convert.ToInt32(codigoPeriodo).GetMonthName(); break;
            }

            result = periodo;

            return result;
        }


        /// <summary>
        /// Obtiene el CIF de la empresa a partir del nombre del fichero
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetCifEmpresa(string fileName)
        {
            var splittedFileName = fileName.Split('_').ToList();

            // The tax id is taken from the first segment. Without an underscore the whole name is
            // returned.
            return splittedFileName.FirstOrDefault();
        }

        /// <summary>
        /// Obtiene el nombre de la declaración según su extensión
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        private string GetNombreDeclaracion(string extension)
        {
            // Matching is exact and case-sensitive. Null or unknown variants fall to the default
            // and give an empty name.
            switch (extension)
            {
                case "111":
                    return "Modelo 111 de AEAT";
                case "111Guipuzcoa":
                    return "111 de Guipuzcoa";
                case "111Navarra":
                    return "111 de Navarra";
                case "111Vizcaya":
                    return "111 de Vizcaya";
                case "111Alava":
                    return "111 de Alava";
                case "216":
                    return "Modelo 216 de AEAT";
                case "190":
                    return "Modelo 190 de AEAT";
                case "190Navarra":
                    return "190 de Navarra";
                case "296":
                    return "Modelo 296 de AEAT";
                default:
                    return string.Empty;
            }
        }

        #endregion
    }
}
