/*
 * The integer values equal the percentages, so casting a member to int yields 50, 75 or 100
 * directly.
 */
using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoPorcentajeReduccionCuotasEnum
    {
        [EnumMember]
        TipoPorcentajeReduccionCuotasEnum_50 = 50,
        [EnumMember]
        TipoPorcentajeReduccionCuotasEnum_75 = 75,
        [EnumMember]
        TipoPorcentajeReduccionCuotasEnum_100 = 100,
    }
}
