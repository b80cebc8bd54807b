/*
 * Flat row for one worker measure, held in the string form that Register lists carry inside
 * HRInfinityData. The constructor turns typed input into fixed-format strings for the five header
 * fields. The ninety-nine Valor slots are left for callers to fill afterwards. Every field is a
 * string with a public setter, so the formatting applies only at construction; a later write
 * replaces a value without reformatting it, and the caller must supply the expected format.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    /// <summary>
    /// Representación de los datos de una medida del trabajador contra HR et5.
    /// </summary>
    public class InfoType
    {
        /// <summary>
        /// Primer parámetro
        /// </summary>
        /// <param name="idEmpleado">Identificador de la empresa/centro HR</param>
        /// <param name="infoTipo">Tipo medida HR</param>
        /// <param name="fechaIni">Fecha de inicio en caso de pago delegado o fecha de baja en caso de absentismo</param>
        /// <param name="subTipo">0.No asistida, 1 hospitalización, 2 ambulatoria</param>
        public InfoType(int idEmpleado,
            string infoTipo,
            DateTime fechaIni,
            SubTipoMedidaEnum? subTipo = null)
        {
            // The id is written as its plain decimal text with no padding, so 1234 becomes "1234".
            IdEmpleado = idEmpleado.ToString();
            InfoTipo = infoTipo;
            // FechaIni holds whatever string the ValorSiltra extension produces for the given
            // date, stored as returned.
            FechaIni = fechaIni.ValorSiltra();
            // FechaFin is always set to the same fixed literal whatever the input. A caller that
            // needs a different end value must overwrite it after construction.
            FechaFin = "99991231";
            // The subtype's integer value is left-padded with zeros to at least two characters, so
            // 1 gives "01" and 12 stays "12". With no subtype the field becomes an empty string,
            // not null.
            SubTipo = subTipo.HasValue ? subTipo.Value.GetIntValue().ToString().PadLeft(2, '0') : string.Empty;
        }

        /// <summary>
        /// These five header fields are the only ones the constructor assigns.
        /// </summary>
        public string IdEmpleado { get; set; }
        public string InfoTipo { get; set; }
        public string SubTipo { get; set; }
        public string FechaIni { get; set; }
        public string FechaFin { get; set; }

        /// <summary>
        /// Valor01 to Valor99 are independent optional slots; this class enforces no order or
        /// required subset, and any slot left unassigned stays null.
        /// </summary>
        public string Valor01 { get; set; }
        public string Valor02 { get; set; }
        public string Valor03 { get; set; }
        public string Valor04 { get; set; }
        public string Valor05 { get; set; }
        public string Valor06 { get; set; }
        public string Valor07 { get; set; }
        public string Valor08 { get; set; }
        public string Valor09 { get; set; }
        public string Valor10 { get; set; }
        public string Valor11 { get; set; }
        public string Valor12 { get; set; }
        public string Valor13 { get; set; }
        public string Valor14 { get; set; }
        public string Valor15 { get; set; }
        public string Valor16 { get; set; }
        public string Valor17 { get; set; }
        public string Valor18 { get; set; }
        public string Valor19 { get; set; }
        public string Valor20 { get; set; }
        public string Valor21 { get; set; }
        public string Valor22 { get; set; }
        public string Valor23 { get; set; }
        public string Valor24 { get; set; }
        public string Valor25 { get; set; }
        public string Valor26 { get; set; }
        public string Valor27 { get; set; }
        public string Valor28 { get; set; }
        public string Valor29 { get; set; }
        public string Valor30 { get; set; }
        public string Valor31 { get; set; }
        public string Valor32 { get; set; }
        public string Valor33 { get; set; }
        public string Valor34 { get; set; }
        public string Valor35 { get; set; }
        public string Valor36 { get; set; }
        public string Valor37 { get; set; }
        public string Valor38 { get; set; }
        public string Valor39 { get; set; }
        public string Valor40 { get; set; }
        public string Valor41 { get; set; }
        public string Valor42 { get; set; }
        public string Valor43 { get; set; }
        public string Valor44 { get; set; }
        public string Valor45 { get; set; }
        public string Valor46 { get; set; }
        public string Valor47 { get; set; }
        public string Valor48 { get; set; }
        public string Valor49 { get; set; }
        public string Valor50 { get; set; }
        public string Valor51 { get; set; }
        public string Valor52 { get; set; }
        public string Valor53 { get; set; }
        public string Valor54 { get; set; }
        public string Valor55 { get; set; }
        public string Valor56 { get; set; }
        public string Valor57 { get; set; }
        public string Valor58 { get; set; }
        public string Valor59 { get; set; }
        public string Valor60 { get; set; }
        public string Valor61 { get; set; }
        public string Valor62 { get; set; }
        public string Valor63 { get; set; }
        public string Valor64 { get; set; }
        public string Valor65 { get; set; }
        public string Valor66 { get; set; }
        public string Valor67 { get; set; }
        public string Valor68 { get; set; }
        public string Valor69 { get; set; }
        public string Valor70 { get; set; }
        public string Valor71 { get; set; }
        public string Valor72 { get; set; }
        public string Valor73 { get; set; }
        public string Valor74 { get; set; }
        public string Valor75 { get; set; }
        public string Valor76 { get; set; }
        public string Valor77 { get; set; }
        public string Valor78 { get; set; }
        public string Valor79 { get; set; }
        public string Valor80 { get; set; }
        public string Valor81 { get; set; }
        public string Valor82 { get; set; }
        public string Valor83 { get; set; }
        public string Valor84 { get; set; }
        public string Valor85 { get; set; }
        public string Valor86 { get; set; }
        public string Valor87 { get; set; }
        public string Valor88 { get; set; }
        public string Valor89 { get; set; }
        public string Valor90 { get; set; }
        public string Valor91 { get; set; }
        public string Valor92 { get; set; }
        public string Valor93 { get; set; }
        public string Valor94 { get; set; }
        public string Valor95 { get; set; }
        public string Valor96 { get; set; }
        public string Valor97 { get; set; }
        public string Valor98 { get; set; }
        public string Valor99 { get; set; }

    }
}
