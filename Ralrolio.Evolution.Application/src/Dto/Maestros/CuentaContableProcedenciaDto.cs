/*
 * Maps CuentaContableProcedencia to a Codigo and Descripcion pair held in plain auto-properties,
 * with no change notification.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(CuentaContableProcedencia))]
    public class CuentaContableProcedenciaDto : BaseDto
    {
        #region Fields

        #endregion

        #region Constructor

        public CuentaContableProcedenciaDto()
        {
        }

        #endregion

        #region Properties

        public string Codigo { get; set; }
        public string Descripcion { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Unlike the sibling DTOs, this shows only Descripcion. Codigo never appears in the
            // text, and a null Descripcion makes ToString return null.
            return Descripcion;
        }

        #endregion
    }
}
