/*
 * Plain data holder with no behaviour: a code and a name, a total amount and a prorated amount,
 * plus the prorating and distribution types. All of these are freely settable and nothing checks
 * them.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosCalculoPagaExtra : Entity 
    {
        public string Codigo { get; set; }

        public string Nombre { get; set; }

        public decimal ImporteTotal { get; set; }

        public decimal ImporteProrrateado { get; set; }

        public TipoProrarrateo TipoProrrateo { get; set; }

        public DistribucionPagasExtra TipoDistribucion { get; set; }
    }
}
