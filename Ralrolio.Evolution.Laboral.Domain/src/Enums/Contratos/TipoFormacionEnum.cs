/*
 * Two training categories numbered 1 and 2, so a default value of 0 matches neither.
 */
using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoFormacionEnum
    {
        [EnumMember]
        TipoFormacionEnum_AcreditableOficial = 1, //(Acreditable u Oficial)
        [EnumMember]
        TipoFormacionEnum_IdiomasTic = 2, //(Idiomas y TIC)
    }
}
