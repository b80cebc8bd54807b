/*
 * Two research-worker kinds numbered 1 and 2. A default of 0 names neither, and each is serialized
 * by member name.
 */
using System.Runtime.Serialization;
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoTrabajadorContratoInvestigacionEnum
    {
        [EnumMember]
        TipoTrabajadorContratoInvestigacionEnum_Investigador = 1, //(Investigador)
        [EnumMember]
        TipoTrabajadorContratoInvestigacionEnum_Cientifico = 2, //(Técnico de I+D y Científico)
    }
}
