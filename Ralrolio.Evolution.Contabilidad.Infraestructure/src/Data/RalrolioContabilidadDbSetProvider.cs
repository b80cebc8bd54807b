using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System.Data.Entity;

namespace Ralrolio.Evolution.Contabilidad.Infraestructure.Data
{
    /// <summary>
    /// The accounting module's share of the model: journal types, postings, withholdings and the
    /// accounts of the payroll items (the ones the suite's provider does not register).
    /// </summary>
    public class RalrolioContabilidadDbSetProvider : IDbSetProvider
    {
        public void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<TipoDiario>();
            modelBuilder.Entity<ApunteContable>();
            modelBuilder.Entity<RegistroRetencion>();
            modelBuilder.Entity<CuentaContableLaboral>();
            modelBuilder.Entity<ConceptoSalarialCuentaContable>();
        }
    }
}
