using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// An equivalence surcharge that goes with the VAT rate coded CodigoIVA.
    /// </summary>
    public class RecargoIVA : Entity
    {
        protected internal RecargoIVA()
        {
        }

        public string CodigoIVA { get; set; }

        public decimal Porcentaje { get; set; }
    }
}
