/*
 * Settlement kinds serialized by member name. Their numbers are set by hand, so they neither
 * follow the codes in the L-names nor run without gaps.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Tramos
{
    [DataContract]
    public enum TipoLiquidacionEnum
    {
        [EnumMember]
        L00 = 0,
        /// <summary>
        /// L02 is 1, not 2: the digits after L do not give the numeric value.
        /// </summary>
        [EnumMember]
        L02 = 1,
        [EnumMember]
        L03 = 2,
        [EnumMember]
        L13 = 3,
        [EnumMember]
        L90 = 4,
        [EnumMember]
        L91 = 5,
        /// <summary>
        /// L01 is 6 and is declared after L91, so sorting by value does not follow the L-code
        /// order.
        /// </summary>
        [EnumMember]
        L01 = 6,
        /// <summary>
        /// 7 is unused; numbering resumes at 8.
        /// </summary>
        [EnumMember]
        No = 8,
        [EnumMember]
        Standard = 9,
        [EnumMember]
        APagar = 10,
        [EnumMember]
        RegularizacionDefinitiva = 11,
        [EnumMember]
        EntregaACuenta = 12,
        [EnumMember]
        Atrasos = 13,
        [EnumMember]
        HorasExtra = 14,
        [EnumMember]
        HorasExtraEstructurales = 15,
        [EnumMember]
        Positiva = 16,
        [EnumMember]
        Complementaria = 17,
        /// <summary>
        /// 18 and 19 are unused before this 20.
        /// </summary>
        [EnumMember]
        InicioSuspensionTemporalEmpresa = 20,
    }
}
