/*
 * Employer type enum valued 1 to 4 with no zero member, so an unset field of this type holds a
 * value outside the list.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum ETipoEmpresario
    {
        [EnumMember]
        Individual = 1,
        [EnumMember]
        Colectivo = 2,
        [EnumMember]
        SinPersonaJuridica = 3,
        [EnumMember]
        AdministracionPublica = 4,
    }
}
