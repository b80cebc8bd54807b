/*
 * Two subsidy kinds numbered 1 and 2. A default of 0 names neither of them.
 */
using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoOtrasLegislacionesEnum
    {
        [EnumMember]
        TipoOtrasLegislacionesEnum_SubencionRegimenEspecialAgrario = 1,
        [EnumMember]
        TipoOtrasLegislacionesEnum_SubencionResto = 2,
    }
}
