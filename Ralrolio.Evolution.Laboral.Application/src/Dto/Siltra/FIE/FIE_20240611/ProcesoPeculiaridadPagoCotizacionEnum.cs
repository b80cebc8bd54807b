/*
 * Lists three payment peculiarities of an IT process, each with a Spanish Description and a
 * two-digit Value code.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE.FIE_20240611
{
    /// <summary>
    /// Only codes "01", "02" and "04" have a member here; any other code has no match.
    /// </summary>
    [DataContract]
    public enum ProcesoPeculiaridadPagoCotizacionEnum
    {
        [EnumMember]
        [Description("El subsidio se abonará a cargo de la Seguridad Social desde el día de la baja en el trabajo. No existe posibilidad de recaída")]
        [Value("01")]
        SubsidioSSDesdeDiaDeBaja,
        [EnumMember]
        [Description("El subsidio se abonará a cargo de la Seguridad Social desde el día siguiente al de la baja en el trabajo, estando a cargo del empresario el salario íntegro correspondiente al día de la baja. Existe posibilidad de recaída")]
        [Value("02")]
        SubsidioSSDesdeDiaSiguienteDeBaja,
        /// <summary>
        /// Its implicit integer is 2 while its code is "04", and there is no "03" member, so the
        /// integer cannot stand in for the code.
        /// </summary>
        [EnumMember]
        [Description("Proceso de IT derivado de enfermedad común asimilado a AT para los efectos económicos. Existe posibilidad de recaída. No se exige carencia")]
        [Value("04")]
        ProcesoITDerivadoEnfermedadComún,
    }
}
