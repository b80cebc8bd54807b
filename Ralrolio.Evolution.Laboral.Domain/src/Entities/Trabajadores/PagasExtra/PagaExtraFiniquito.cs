/*
 * Entity that pairs an extra pay with a decimal day count and a decimal amount; it holds only
 * data, with a public empty constructor and settable properties.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra
{
    public class PagaExtraFiniquito : Entity
    {
        public PagaExtraFiniquito()
        {
        }

        public virtual PagaExtra PagaExtra { get; set; }
        public decimal Dias { get; set; }
        public decimal Importe { get; set; }
    }
}
