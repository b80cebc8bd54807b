/*
 * Four end-of-contract actions numbered from 0, so an unset value reads as
 * TipoProrrogaFinContratoEnum_Prorroga. Each is serialized by member name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoProrrogaFinContratoEnum
    {
        [EnumMember]
        TipoProrrogaFinContratoEnum_Prorroga = 0,
        [EnumMember]
        TipoProrrogaFinContratoEnum_Fin = 1,
        [EnumMember]
        TipoProrrogaFinContratoEnum_NotificacionCeseYPropuestaLiquidacion = 2,
        [EnumMember]
        TipoProrrogaFinContratoEnum_AmpliacionODisminucionDeJornada = 3,
    }
}
