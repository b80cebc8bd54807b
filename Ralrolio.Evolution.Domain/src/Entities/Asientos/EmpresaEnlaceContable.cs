/*
 * Stores how a company's payroll is linked to accounting. It holds the chosen template, the
 * subaccount length, flags for grouping entries by company, centre or worker (or with detail per
 * worker), a flag for model 190, and whether transfers to accounting or to tax management apply,
 * along with the accounting company code.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class EmpresaEnlaceContable : Entity
    {
        public EmpresaEnlaceContable()
        {
        }

        public int IdEmpresa { get; set; }

        public virtual PlantillaEnlaceContable PlantillaElegida { get; set; }

        public int LongitudSubcuentas { get; set; }

        public bool AsientoPorEmpresa { get; set; }

        public bool AsientoConDetallePorTrabajador { get; set; }

        public bool AsientoPorCentro { get; set; }

        public bool AsientoPorTrabajador { get; set; }

        public bool Modelo190 { get; set; }

        public bool TraspasoAContabilidad { get; set; }

        public string CodigoEmpresaContable { get; set; }

        public bool TraspasoAGestionFiscal { get; set; }

    }
}
