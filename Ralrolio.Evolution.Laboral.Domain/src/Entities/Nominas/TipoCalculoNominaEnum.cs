using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Enumerado para el valor de si el cálculo por el que se presenta es mensual o por horas ó por jornadas
    /// </summary>
    [DataContract]
    public enum TipoCalculoNominaEnum
    {
        /// <summary>
        /// Payroll calculation basis; Mensual is 0 and so the default.
        /// </summary>
        [EnumMember]
        Mensual=0,

        [EnumMember]
        Diario=1,

        [EnumMember]
        PorHoras=2,
        [EnumMember]
        Contrato365 = 3,
    }
}
