/*
 * Bonus types numbered 0 to 6 without gaps, all marked EnumMember; Formacion is 0 and so the
 * default.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Enumerado para el valor del tipo de bonificación
    /// </summary>
    [DataContract]
    public enum TipoBonificacionEnum
    {
        [EnumMember]
        Formacion= 0,

        [EnumMember]
        FormacionDistancia=1,

        [EnumMember]
        Tutoria= 2,

        [EnumMember]
        Trabajador= 3,

        [EnumMember]
        FormacionContinua= 4,

        [EnumMember]
        Otra= 5,

        /// <summary>
        /// GarantiaJuvenil, at 6, is the last and highest value.
        /// </summary>
        [EnumMember]
        GarantiaJuvenil= 6
    }
}
