using DevExpress.Data.Filtering;
using Ralrolio.Core.Presentation.Listeners.Criteria;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Criteria
{
    /// <summary>
    /// Narrows the account-kind lookup of a centre's bank accounts (translated enum values, keyed
    /// by kind) to the kinds payroll uses: the ones up to Todas. The kinds after it belong to other
    /// modules.
    /// </summary>
    public class TipoCuentaCriteriaBuilder : CustomCriteriaBuilder
    {
        public TipoCuentaCriteriaBuilder()
            : base("TipoCuenta", "TipoCuenta")
        {
        }

        public override CriteriaOperator BuildCriteria(object changed)
        {
            return new BinaryOperator("Key", TipoCuentaBanco.Todas, BinaryOperatorType.LessOrEqual);
        }
    }
}
