/*
 * Send types for the RED system as a data contract, values 0 to 3: normal, replacing earlier
 * sends, test, and not replacing.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum TipoEnvioAutorizadoSistemaRedEnum
    {
        [EnumMember]
        Normal = 0,
        [EnumMember]
        SustituyeEnviosAnteriores = 1,
        [EnumMember]
        Pruebas = 2,
        [EnumMember]
        NoSustituye = 3
    }
}
