/*
 * Holds the input for a NetContrata call (certificate serial, option, XML payload, company tax id
 * and two flags) and the shapes of its response. DATOS adds a key and an array of OPERACION
 * results to RespuestaNetContrata. Each OPERACION carries a result, two PDF strings, error and
 * warning arrays and an optional extra section. It also offers checks and text renderings of its
 * errors and warnings, and passes table and registration summaries on to extra when that section
 * is present.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Authentication.XML;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata
{
    public class NetContrata
    {
        public NetContrata() { }
        /// <summary>
        /// This constructor sets VALIDAR and TRADUCIR to true and takes CIF_EMPRESA from
        /// VariablesAccesibles.NifAsesoria rather than from a parameter; the parameterless one
        /// leaves every property at its default.
        /// </summary>
        public NetContrata(string serialCertificado, OpcionesNetContrataEnum opcion, string xml)
        {
            this.CERTIFICADO = serialCertificado;
            // OPCION stores whatever GetIntValue returns for the option as a decimal string, so an
            // option giving 3 is stored as "3".
            this.OPCION = opcion.GetIntValue().ToString();
            this.datos = xml;
            this.CIF_EMPRESA = VariablesAccesibles.NifAsesoria;
            this.VALIDAR = true;
            this.TRADUCIR = true;
        }

        public string CERTIFICADO { get; set; }
        public string OPCION { get; set; }
        public string datos { get; set; }
        public string CIF_EMPRESA { get; set; }
        public bool VALIDAR { get; set; }
        public bool TRADUCIR { get; set; }

    }
    public class DATOS : RespuestaNetContrata
    {
        public string pk { get; set; }
        public OPERACION[] operaciones { get; set; }
    }

    public class OPERACION
    {
        public string resultado { get; set; }
        public string pdf1 { get; set; }
        public string pdf2 { get; set; }
        public error[] errors { get; set; }
        public warning[] warnings { get; set; }

        public extra extra { get; set; }
        public string usolibre { get; set; }
        public string mensaje { get; set; }

        #region Métodos
        /// <summary>
        /// True only when errors is non-null and holds at least one item, so a null array and an
        /// empty array both count as no errors.
        /// </summary>
        public bool HasErrors()
        {
            return (errors != null && Enumerable.Count(errors) > 0);
        }
        public bool HasWarnings()
        {
            return (warnings != null && Enumerable.Count(warnings) > 0);
        }
        /// <summary>
        /// Builds one "code-message" line per error, each ended by Environment.NewLine. For
        /// example, code "E1" with message "Falta" gives "E1-Falta" plus a newline. Returns an
        /// empty string when errors is null or empty.
        /// </summary>
        public string GetErrors()
        {
            string result = string.Empty;
            if (errors != null)
            {
                foreach (var errorItem in Enumerable.ToList(errors))
                {
                    result += errorItem.code + "-" + errorItem.message + System.Environment.NewLine;
                }
            }
            return result;
        }
        public string GetWarnings()
        {
            string result = string.Empty;
            if (warnings != null)
            {
                foreach (var warningItem in Enumerable.ToList(warnings))
                {
                    result += warningItem.code + "-" + warningItem.message + System.Environment.NewLine;
                }
            }
            return result;
        }
        /// <summary>
        /// When extra is null, returns a fixed Spanish message instead of null; otherwise the text
        /// comes from extra.
        /// </summary>
        public string GetRegistrosTabla()
        {
            if (this.extra == null)
                return "No hay registros para la consulta";
            else
                return this.extra.GetRegistrosTabla();
        }
        /// <summary>
        /// Follows the same pattern as GetRegistrosTabla, with its own fixed message for a missing
        /// extra section.
        /// </summary>
        public string GetDatosAlta()
        {
            if (this.extra == null)
                return "No hay datos para la consulta";
            else
                return this.extra.GetDatosAlta();
        }
        #endregion
    }
    public class error
    {
        public string code { get; set; }
        public string message { get; set; }
    }
    public class warning
    {
        public string code { get; set; }
        public string message { get; set; }
    }
}
