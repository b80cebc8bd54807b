/*
 * Two contract modalities, Fijo and Eventual, coded 1 and 2 and serialized by member name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum ModalidadContratoDRCEnum
    {
        [EnumMember]
        Fijo = 1,
        [EnumMember]
        Eventual = 2
    }
}
