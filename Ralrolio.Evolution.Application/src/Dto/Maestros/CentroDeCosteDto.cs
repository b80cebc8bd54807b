/*
 * Carries a Codigo, a Descripcion and an Empresa reference for the CentroDeCoste entity named in
 * its MapFrom attribute. Every property is a plain auto-property, so none of them raises a change
 * notification.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros 
{
    [MapFrom(typeof(CentroDeCoste))]
    public class CentroDeCosteDto : BaseDto
    {
        #region Fields
		#endregion

        #region Constructor

        public CentroDeCosteDto()
        {
        }

        #endregion

        #region Properties

        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        [ExplicitExpansion]
        public EmpresaDto Empresa { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Formats the code and then the description. For example, Codigo "01" and Descripcion
            // "Ventas" give "01 - Ventas". A null part prints as empty text.
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }

        #endregion
    }
}
