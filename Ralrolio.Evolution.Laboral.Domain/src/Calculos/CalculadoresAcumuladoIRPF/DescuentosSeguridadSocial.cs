/*
 * Adds up social security amounts from a payroll record's salary concepts. It sums the Deduccion
 * of a fixed set of codes, adds the Devengo of code 111, and, when a settlement receipt is
 * present, adds the Deduccion of a separate set of codes from that receipt. A zero total gives
 * null, and any other total is rounded with Redondear.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Domain;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using System.Linq;

    public class DescuentosSeguridadSocial : BaseCalculoAcumuladoIRPFValor
    {
        public DescuentosSeguridadSocial(IRepositoryFactory repositoryFactory)
        {
            this.RepositoryFactory = repositoryFactory;
        }

        private IRepositoryFactory RepositoryFactory { get; set; }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? totalRetenciones = null;

            // Each Codigo is converted with int.Parse, so every concept code must be an integer
            // string or the call throws. Only the Deduccion of matching concepts is counted.
            totalRetenciones = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 400 || int.Parse(c.Codigo) == 401 || int.Parse(c.Codigo) == 402 || int.Parse(c.Codigo) == 403 || int.Parse(c.Codigo) == 404 || int.Parse(c.Codigo) == 409 || int.Parse(c.Codigo) == 430 || int.Parse(c.Codigo) == 432 || int.Parse(c.Codigo) == 433 || int.Parse(c.Codigo) == 434 || int.Parse(c.Codigo) == 492 || int.Parse(c.Codigo) == 493 || int.Parse(c.Codigo) == 494 || int.Parse(c.Codigo) == 495).Sum(c => c.Deduccion);
            // For code 111, the Devengo column is added instead of Deduccion.
            totalRetenciones += nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 111).Sum(c => c.Devengo);

            // The settlement receipt's concepts are read only when both checks pass. Its codes
            // form their own list, separate from the payroll's.
            if (nomina.HasFiniquito && nomina.ReciboFiniquito != null)
                totalRetenciones += nomina.ReciboFiniquito.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == 410 || int.Parse(c.Codigo) == 411 || int.Parse(c.Codigo) == 412 || int.Parse(c.Codigo) == 431 || int.Parse(c.Codigo) == 435 || int.Parse(c.Codigo) == 436 || int.Parse(c.Codigo) == 437).Sum(c => c.Deduccion);

            // With no matching concepts the sum is 0, which returns null.
            if (totalRetenciones == null || totalRetenciones == 0)
                return null;

            return totalRetenciones.Value.Redondear();
        }
    }
}
