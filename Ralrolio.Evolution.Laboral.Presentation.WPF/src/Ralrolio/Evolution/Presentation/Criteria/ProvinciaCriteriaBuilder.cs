using DevExpress.Data.Filtering;
using Ralrolio.Core.Presentation.Listeners.Criteria;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Presentation.Criteria
{
    /// <summary>
    /// Narrows the province lookup of an address to the province of its postal code: the first two
    /// digits of a Spanish postal code are the province code.
    /// </summary>
    public class ProvinciaCriteriaBuilder : CustomCriteriaBuilder
    {
        public ProvinciaCriteriaBuilder()
            : base("CodigoPostal", "Provincia")
        {
        }

        /// <summary>
        /// Null (no filter) for anything that is not an address or whose postal code is too short.
        /// </summary>
        public override CriteriaOperator BuildCriteria(object changed)
        {
            var located = changed as BaseLocatedDto;
            if (located == null || located.CodigoPostal == null || located.CodigoPostal.Length < 2)
            {
                return null;
            }
            return new BinaryOperator("Codigo", located.CodigoPostal.Substring(0, 2));
        }
    }
}
