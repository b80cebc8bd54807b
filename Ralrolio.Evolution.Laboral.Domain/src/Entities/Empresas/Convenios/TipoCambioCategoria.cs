/*
 * Two-member data-contract enum valued 0 and 1 whose single-letter member names are also what the
 * serializer writes.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    [DataContract]
    public enum TipoCambioCategoria
    {
        /// <summary>
        /// Ascenso
        /// </summary>
        [EnumMember]
        A = 0,

        /// <summary>
        /// Salto
        /// </summary>
        [EnumMember]
        S = 1
    }
}
