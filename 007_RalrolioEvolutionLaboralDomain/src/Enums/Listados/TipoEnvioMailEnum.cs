using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    /// <summary>
    /// Selects which contact receives the mail: company, workplace or worker.
    /// </summary>
    [DataContract]
    public enum TipoEnvioMailEnum
    {
        [EnumMember]
        TipoEnvioMailEnum_Empresa = 0,

        [EnumMember]
        TipoEnvioMailEnum_Centro = 1,
        [EnumMember]
        TipoEnvioMailEnum_Trabajador = 2,
    }
}
