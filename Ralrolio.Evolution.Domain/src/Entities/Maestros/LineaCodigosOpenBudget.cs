/*
 * Pairs an iEvolution company code and centre code with one OpenBudget code. No member here checks
 * that a code is present or unique.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class LineaCodigosOpenBudget : Entity
    {
        #region Public Properties
        public string CodigoEmpresaiEvolution { get; set; }
        public string CodigoCentroiEvolution { get; set; }
        public string CodigoOpenBudget { get; set; }

        #endregion

        public LineaCodigosOpenBudget():base() { }
    }
}
