/*
 * Six data-contract options with implicit values 0 to 5 in declaration order. ImporteFijoMes is 0,
 * so it is also the default for an unset field.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum FormaCalculoEmbargoEnum
    {
        [EnumMember]
        ImporteFijoMes,

        [EnumMember]
        AutomaticoMensual,

        [EnumMember]
        ImporteFijoDiario,

        [EnumMember]
        Porcentaje,

        [EnumMember]
        AutomaticoDiario,

        [EnumMember]
        SalarioBaseMasAntiguedad,
    }
}
