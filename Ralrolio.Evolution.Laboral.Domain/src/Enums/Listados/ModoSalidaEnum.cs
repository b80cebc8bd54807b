/*
 * Output layout choice numbered from 0; the default is TrabajadoresEnColumna.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    [DataContract]
    public enum ModoSalidaEnum
    {
        [EnumMember]
        TrabajadoresEnColumna = 0,

        [EnumMember]
        TrabajadoresEnFila = 1,
    }
}
