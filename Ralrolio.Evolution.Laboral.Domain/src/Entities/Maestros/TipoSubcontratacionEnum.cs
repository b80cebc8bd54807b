using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor del Tipo de Subcontratación
    /// </summary>
    [DataContract]
    public enum TipoSubcontratacionEnum
    {
        /// <summary>
        /// The numbers 0 to 2 are persisted and must stay fixed.
        /// </summary>
        [EnumMember]
        EnclaveLaboral=0,

        [EnumMember]
        ETT=1,

        [EnumMember]
        SubcontratacionObrasyServicios=2,
        PorSiMismaEmpresa = 3,
        MismaETTPorRotacion = 4,
    }
}
