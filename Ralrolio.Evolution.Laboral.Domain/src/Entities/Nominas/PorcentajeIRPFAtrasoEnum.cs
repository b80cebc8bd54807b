using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Enumerado para el valor de los porcentajes de IRPF que se puede aplicar en atrasos
    /// </summary>
    [DataContract]
    public enum PorcentajeIRPFAtrasoEnum
    {
        /// <summary>
        /// Which year's IRPF percentage is applied to arrears; the previous year is the default.
        /// </summary>
        [EnumMember]
        PorcentajeIRPFEjercicioAnterior =0,

        [EnumMember]
        PorcentajeIRPFEjercicioActual =1,
        [EnumMember]
        No = 2,
        [EnumMember]
        Si = 3,
    }
}
