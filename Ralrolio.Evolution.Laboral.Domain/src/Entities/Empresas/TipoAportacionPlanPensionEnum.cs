/*
 * Pension plan contributor, company 0 or worker 1, with a Description attribute holding display
 * text next to each EnumMember.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    [DataContract]
    public enum TipoAportacionPlanPensionEnum
    {
        [Description("Empresa")]
        [EnumMember]
        Empresa = 0,

        [Description("Trabajador")]
        [EnumMember]
        Trabajador = 1,
    }
}
