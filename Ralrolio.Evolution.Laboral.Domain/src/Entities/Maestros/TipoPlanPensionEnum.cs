using System.Runtime.Serialization;
using System.ComponentModel;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Enumerado para el valor de el tipo de plan de pensión
    /// </summary>
    [DataContract]
    public enum TipoPlanPensionEnum
    {
        /// <summary>
        /// PROMOTOR DE LOS PLANES DE PENSIONES del sistema EMPLEO
        /// </summary>
        [Description("PROMOTOR DE PLAN DE PENSIONES de empleo (clave C)")]
        [EnumMember]
        PromotorPlanPensionEmpleo = 1
    }
}
