/*
 * Seeds SubClavePercepcionIrpf from the CSV resource named by ResourceName, using Id as the key.
 * The CodigoClaveCalculo column links each row to the ClavePercepcionIrpf with that Codigo.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class SubClavePercepcionIrpfPopulater : CsvPopulater<SubClavePercepcionIrpf>
    {
        public override void Populate<TContext>(TContext context)
        {
            // Saving first flushes pending changes, so the clave lookup in CustomMappings can find
            // them in the database.
            context.SaveChanges();
            Seeder.SeedFromResource<SubClavePercepcionIrpf>(context, this.ResourceName, x => x.Id, this.CustomMappings(context));
            context.SaveChanges();
        }

        /// <summary>
        /// A code with no matching clave passes null to WithClavePercepcionIrpf.
        /// </summary>
        public override CsvColumnMapping<SubClavePercepcionIrpf>[] CustomMappings<TContext>(TContext context)
        {
            return new[]
            {
                new CsvColumnMapping<SubClavePercepcionIrpf>
                (
                    "CodigoClaveCalculo",
                    (irpf, o) => irpf.WithClavePercepcionIrpf(context.Set<ClavePercepcionIrpf>().FirstOrDefault(x => x.Codigo == o.ToString()))
                )
            };
        }
    }
}
