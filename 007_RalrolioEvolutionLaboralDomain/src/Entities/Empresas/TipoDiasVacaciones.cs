using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Day-counting mode for holidays; 0 means calendar days.
    /// </summary>
    [DataContract]
    public enum TipoDiasVacaciones
    {
        [EnumMember]
        DiasNaturales = 0,
        [System.ComponentModel.Description("DiasNaturales")]
        Naturales = DiasNaturales,
        [EnumMember]
        DiasLaborables = 1,
        [System.ComponentModel.Description("DiasLaborables")]
        Laborables = DiasLaborables,
    }
}
