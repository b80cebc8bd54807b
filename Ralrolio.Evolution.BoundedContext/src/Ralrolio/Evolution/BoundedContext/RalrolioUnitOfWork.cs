/*
 * Entity Framework unit of work for the Ralrolio database that builds one model from four module
 * providers and gives every decimal column a shared precision.
 */
#region Using
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Contabilidad.Infraestructure.Data;
using Ralrolio.Evolution.Facturacion.Infraestructure.Data;
using Ralrolio.Evolution.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Infraestructure.Data;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Configuration; 
#endregion

namespace Ralrolio.Evolution.BoundedContext
{
    public class RalrolioUnitOfWork : EFUnitWork
    {
        public RalrolioUnitOfWork()
            : base("Ralrolio")
        {
        }

        protected override void OnModelCreating ( DbModelBuilder modelBuilder )
        {
            // Every decimal property maps to precision 18 and scale 4: 14 digits before the point
            // and 4 after, so a value with five decimals loses its last one.
            modelBuilder.Properties<decimal> ().Configure ( c => c.HasPrecision ( 18 , 4 ) );
            LoadUnitOfWorks ( modelBuilder );
            base.OnModelCreating ( modelBuilder );
        }


        /// <summary>
        /// Each provider adds its module's configuration to the same builder in list order; a new
        /// module joins the model only if its provider is added here.
        /// </summary>
        private static void LoadUnitOfWorks ( DbModelBuilder modelBuilder )
        {
            IList<IDbSetProvider> dbSetProviders = new List<IDbSetProvider> ();
            dbSetProviders.Add ( new RalrolioEvolutionDbSetProvider () );
            dbSetProviders.Add ( new RalrolioLaboralDbSetProvider () );
            dbSetProviders.Add ( new RalrolioFacturacionDbSetProvider () );
            dbSetProviders.Add ( new RalrolioContabilidadDbSetProvider () );
            foreach ( IDbSetProvider dbSetProvider in dbSetProviders )
            {
                dbSetProvider.OnModelCreating ( modelBuilder );
            }
        }
    }
}
