/*
 * Two cotización modalities, Mensual and JoranadasReales, coded 1 and 2 and serialized by member
 * name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum ModalidadCotizacionOMPEnum
    {
        [EnumMember]
        Mensual = 1,
        [EnumMember]
        JoranadasReales = 2,
    }
}
