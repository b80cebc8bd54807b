/*
 * Two advance kinds numbered from 0, so the default is TipoAnticipoEnum_Nomina.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum TipoAnticipoEnum
    {
        [EnumMember]
        TipoAnticipoEnum_Nomina = 0,

        [EnumMember]
        TipoAnticipoEnum_PagaExtra = 1,
    }
}
