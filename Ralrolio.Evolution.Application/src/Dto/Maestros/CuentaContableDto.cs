/*
 * Represents a CuentaContable by its Cuenta code and Descripcion, plus the PlanContable_Id as a
 * raw int key rather than a nested DTO. All members are plain auto-properties with no change
 * notification.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros 
{
    [MapFrom(typeof(CuentaContable))]
    public class CuentaContableDto : BaseDto
    {
        #region Fields
		#endregion

        #region Constructor

        public CuentaContableDto()
        {
        }

        #endregion

        #region Properties

        public int PlanContable_Id { get; set; }
        public string Cuenta { get; set; }
        public string Descripcion { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Leads with Cuenta, never with PlanContable_Id. For example, Cuenta "570" and
            // Descripcion "Caja" give "570 - Caja".
            return string.Format("{0} - {1}", Cuenta, Descripcion);
        }

        #endregion
    }
}
