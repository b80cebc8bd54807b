using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Age group of the trainee of a training contract (code 421): the contract file carries its
    /// number as the two-digit COLECTIVO_EDAD. No code names a group, so it lists none.
    /// </summary>
    [DataContract]
    public enum TipoColectivoEdadFormacionEnum
    {
    }
}
