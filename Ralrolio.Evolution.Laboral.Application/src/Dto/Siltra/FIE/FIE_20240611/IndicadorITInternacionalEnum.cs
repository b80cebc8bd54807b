/*
 * Gives four choices for an international IT indicator, each with a Spanish Description label and
 * a Value code string.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611
{
    public enum IndicadorITInternacionalEnum
    {
        /// <summary>
        /// The implicit integers 0–3 match the codes "0"–"3" only by position; reordering changes
        /// the integers but not the codes.
        /// </summary>
        [EnumMember] 
        [Description("No")]
        [Value("0")]
        No,
        [EnumMember] 
        [Description("UE/EEE/Suiza/Reino Unido")]
        [Value("1")]
        UE_EEE_Suiza_ReinoUnido,
        [EnumMember] 
        [Description("Convenio bilateral")]
        [Value("2")]
        ConvenioBilateral,
        [EnumMember] 
        [Description("Sin convenio")]
        [Value("3")]
        SinConvenio
    }
}
