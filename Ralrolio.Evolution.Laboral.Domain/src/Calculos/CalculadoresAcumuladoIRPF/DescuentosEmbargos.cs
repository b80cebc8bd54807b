/*
 * Adds up the embargo deductions tied to a payroll record, to its settlement receipt when it has
 * one, and to its extra-pay receipts. For each of the three, every Embargo is loaded through the
 * repository factory. Only embargos with at least one DescuentoDeuda whose Sueldo matches a
 * receipt id are kept, and just those matching deductions are flattened into a list. The three
 * sums are added together; a zero total comes back as null, and any other total is rounded with
 * Redondear.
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

    public class DescuentosEmbargos : BaseCalculoAcumuladoIRPFValor
    {
        public DescuentosEmbargos(IRepositoryFactory repositoryFactory)
        {
            this.RepositoryFactory = repositoryFactory;
        }

        private IRepositoryFactory RepositoryFactory { get; set; }

        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            decimal? embargos = null;

            // The outer Where keeps embargos that have a deduction on this receipt, and the inner
            // Where drops their deductions on other receipts. For example, for nomina 7, an
            // embargo with deductions on receipts 7 and 9 contributes only the first.
            IList<DescuentoDeuda> embs = this.RepositoryFactory.GetAll<Embargo>().Where(p => p.Descuentos.Any(d => d.Sueldo.Id == nomina.Id))
                .Select(p => p.Descuentos.Where(d => d.Sueldo.Id == nomina.Id)).SelectMany(p => p).ToList();

            // ReciboFiniquito.Id is read only when HasFiniquito is true, so ReciboFiniquito must
            // be non-null in that case. Otherwise the empty list adds zero.
            var recibosHayFiniquito = nomina.HasFiniquito ? this.RepositoryFactory.GetAll<Embargo>().Where(p => p.Descuentos.Any(d => d.Sueldo.Id == nomina.ReciboFiniquito.Id))
                .Select(p => p.Descuentos.Where(d => d.Sueldo.Id == nomina.ReciboFiniquito.Id)).SelectMany(p => p).ToList() : new List<DescuentoDeuda>();

            IList<DescuentoDeuda> recibosPagaExtra = null;

            // ids stays null when there are no extra-pay receipts, which sends the code to the
            // empty list below.
            IList<int> ids = nomina.RecibosPagaExtra != null && nomina.RecibosPagaExtra.Count > 0 ? nomina.RecibosPagaExtra.Select(r => r.Id).ToList() : null;
                
            if (ids != null && ids.Count > 0)
            {
                // ids.Contains matches a deduction on any of the extra-pay receipts; with ids {12,
                // 13}, deductions on either receipt are picked.
                recibosPagaExtra = nomina.RecibosPagaExtra == null || nomina.RecibosPagaExtra.Count == 0 ? new List<DescuentoDeuda>() : this.RepositoryFactory.GetAll<Embargo>().Where(p => p.Descuentos.Any(d => ids.Contains(d.Sueldo.Id))).Select(p => p.Descuentos.Where(d => ids.Contains(d.Sueldo.Id))).SelectMany(p => p).ToList();
            }
            else
            {
                recibosPagaExtra = new List<DescuentoDeuda>();
            }

            // An empty list adds 0, so the parts 50, 0 and 25.5 give 75.5.
            embargos = (embs.Count > 0 ? embs.Sum(d => d.Importe) : 0) +
                       (recibosHayFiniquito.Count > 0 ? recibosHayFiniquito.Sum(d => d.Importe) : 0) +
                       (recibosPagaExtra.Count > 0 ? recibosPagaExtra.Sum(d => d.Importe) : 0);

            // A zero total returns null instead of 0.
            if (embargos == null || embargos == 0)
                return null;
            return embargos.Value.Redondear();
        }
    }
}
