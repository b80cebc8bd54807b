/*
 * A two-way choice numbered 0 and 1; SoloPendientes, at 0, is the default when nothing is set.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos
{
    [DataContract]
    public enum EstadoFicherosRespuestaMostrar
    {
        [EnumMember]
        SoloPendientes = 0,

        [EnumMember]
        Todos = 1
    }
}
