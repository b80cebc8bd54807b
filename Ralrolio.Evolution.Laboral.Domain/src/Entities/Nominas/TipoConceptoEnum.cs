/*
 * Five concept kinds numbered 0 to 4, each an EnumMember; PorcentajeBCC, being 0, is the default
 * of the type.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    [DataContract]
    public enum TipoConceptoEnum
    {
        [EnumMember]
        PorcentajeBCC=0,

        [EnumMember]
        PorcentajeBCP=1,

        [EnumMember]
        Remuneracion=2,

        [EnumMember]
        PorcentajeHorasExtra=3,

        [EnumMember]
        PorcentajeIRPF=4
    }
}
