using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// 0 is the default, meaning the extra pay is paid in its own period.
    /// </summary>
    [DataContract]
    public enum DistribucionPagasExtra : int
    {
        /// <summary>
        /// "Paga extra se abona en su periodo de devengo"
        /// </summary>
        [EnumMember]
        AbonarEnSuPeriodo = 0,
        /// <summary>
        /// "Paga extra se abona prorrateada mes a mes"
        /// </summary>
        [EnumMember]
        AbonarMesAMes = 1,
        Todos = 2,
    }
}
