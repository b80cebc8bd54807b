/*
 * Lists four special IT situations, each with a Spanish Description label and a two-digit Value
 * code.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto;
using System.ComponentModel;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    [DataContract]
    public enum SituacionesEspecialesITEnum
    {
        /// <summary>
        /// Implicit integers run 0–3 while codes run "01"–"04", so each code is the integer plus
        /// one with a leading zero; for example, COVID is 3 and "04".
        /// </summary>
        [Description("Menstruación incapacitante")]
        [Value("01")]
        [EnumMember]
        MenstruacionIncapacitante,
        [Description("Interrupción del embarazo")]
        [Value("02")]
        [EnumMember]
        InterrupcionEmbarazo,
        [Description("Gestación semana 39")]
        [Value("03")]
        [EnumMember]
        GestacionSemana39,
        [Description("COVID")]
        [Value("04")]
        [EnumMember]
        COVID
    }
}
