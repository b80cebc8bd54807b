/*
 * Makes sure a CodigoCNAE row exists for the year the code checks, and creates one with month 1
 * and a fixed name when it is missing.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class CrearCodigoCNAEUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 05, 21, 12, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {

            // Only Anyo is compared, so an existing row for that year with any month counts as
            // present.
            CodigoCNAE codigoCNAE = context.Set<CodigoCNAE>().FirstOrDefault(x => x.Anyo == 2025);
            if (codigoCNAE == null)
            {
                codigoCNAE = CodigoCNAEFactory.CreateCodigoCNAE();
                codigoCNAE.Anyo = 2025;
                codigoCNAE.Mes = 1;
                codigoCNAE.Nombre = "Código CNAE 2025";
                // The new row is only added to the context; nothing is saved inside this method.
                context.Set<CodigoCNAE>().Add(codigoCNAE);
            }
        }
    }
}
