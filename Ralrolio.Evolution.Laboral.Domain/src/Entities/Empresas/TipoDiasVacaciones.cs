/*
 * The same two choices as TipoDiaVacaciones, natural 0 and working 1, as a separate data-contract
 * enum with different member names.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum TipoDiasVacaciones
    {
        [EnumMember]
        DiasNaturales = 0,
        [EnumMember]
        DiasLaborables = 1,
    }
}
