/*
 * Adds up the loan repayments deducted on a payroll record, on its settlement receipt when
 * HasFiniquito is set, and on each of its extra-pay receipts. Every Prestamo is read through the
 * repository factory. Its Descuentos are filtered to those whose Sueldo id is one of these
 * receipts, and their Importe values are summed. A zero total is returned as null, and any other
 * total is rounded with Redondear.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Domain;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
    using System.Collections.Generic;
    using System.Linq;

    public class DescuentosPrestamos : BaseCalculoAcumuladoIRPFValor
    {
        public DescuentosPrestamos(IRepositoryFactory repositoryFactory)
        {
            this.RepositoryFactory = repositoryFactory;
        }

        private IRepositoryFactory RepositoryFactory { get; set; }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? prestamos = null;

            // Only the deductions on this receipt are flattened, not every deduction of a matching
            // loan; a loan repaid on receipts 7 and 8 adds only its receipt-7 amount for nomina 7.
            var recibos = this.RepositoryFactory.GetAll<Prestamo>().Where(p => p.Descuentos.Any(d => d.Sueldo.Id == nomina.Id))
                .Select(p => p.Descuentos.Where(d => d.Sueldo.Id == nomina.Id)).SelectMany(p => p).ToList();

            // When HasFiniquito is true, ReciboFiniquito must be non-null because its Id is read
            // here. Without a settlement, the empty list adds zero.
            var recibosHayFiniquito = nomina.HasFiniquito ? this.RepositoryFactory.GetAll<Prestamo>().Where(p => p.Descuentos.Any(d => d.Sueldo.Id == nomina.ReciboFiniquito.Id))
                .Select(p => p.Descuentos.Where(d => d.Sueldo.Id == nomina.ReciboFiniquito.Id)).SelectMany(p => p).ToList() : new List<DescuentoDeuda>();

            IList<DescuentoDeuda> recibosPagaExtra = null;

            // ids collects the extra-pay receipt ids, or is null when the list is null or empty.
            IList<int> ids = nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0 ? nomina.RecibosPagaExtra.Select(r => r.Id).ToList() : null;
            if (ids != null && ids.Count > 0)
            {
                // One loan may have deductions on several extra-pay receipts; each matching
                // deduction is kept, so ids {20, 21} collect both.
                recibosPagaExtra = nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0 ? this.RepositoryFactory.GetAll<Prestamo>().Where(p => p.Descuentos.Any(d => ids.Contains(d.Sueldo.Id))).Select(p => p.Descuentos.Where(d => ids.Contains(d.Sueldo.Id))).SelectMany(p => p).ToList() : new List<DescuentoDeuda>();
            }
            else
            {
                recibosPagaExtra = new List<DescuentoDeuda>();
            }

            // Empty lists add 0; for example, 30 + 0 + 10 gives 40.
            prestamos = (recibos.Count > 0 ? recibos.Sum(d => d.Importe) : 0) +
                        (recibosHayFiniquito.Count > 0 ? recibosHayFiniquito.Sum(d => d.Importe) : 0) +
                        (recibosPagaExtra.Count > 0 ? recibosPagaExtra.Sum(d => d.Importe) : 0);

            // A zero total becomes null, and a non-zero total is rounded.
            if (prestamos == null || prestamos == 0)
                return null;
            return prestamos.Value.Redondear();
        }
    }
}
