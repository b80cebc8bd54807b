namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// Actualizador para la eliminación de porcentajes CNAE
    /// </summary>
    public class EliminarPorcentajeCNAEUpdater : IUpdater
    {
        /// <summary>        
        /// Ultima fecha en que se actualizo
        /// </summary>
        public DateTime UltimaActualizacion
        {
            // Used as this step's update date.
            get { return new DateTime(2025, 12, 19, 10, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // All CodigoCNAE rows are loaded into memory with their lines and percentages, so the
            // year lookups below run in memory.
            List<CodigoCNAE> codigosCnae = context.Set<CodigoCNAE>().Include(x => x.LineasCodigoCnae.Select(l => l.PorcentajesCNAE)).ToList();

            // FirstOrDefault takes one code set per year; if several share the year, only the
            // first one's percentages are removed.
            CodigoCNAE codigoCnae2025 = codigosCnae.FirstOrDefault(x => x.Anyo == 2025);
            
            if (codigoCnae2025 != null)
            {
                // Every percentage under the 2025 code set goes, whatever its own year.
                IList<PorcentajeCNAE> porcentajesAEliminar = codigoCnae2025.LineasCodigoCnae.SelectMany(x => x.PorcentajesCNAE).ToList();

                context.Set<PorcentajeCNAE>().RemoveRange(porcentajesAEliminar);
            }

            CodigoCNAE codigoCnae2009 = codigosCnae.FirstOrDefault(x => x.Anyo == 2009);

            if (codigoCnae2009 != null)
            {
                // Under the 2009 code set only the percentages with Anyo 2026 go; the rest are
                // kept.
                IList<PorcentajeCNAE> porcentajesIncorrectos = codigoCnae2009.LineasCodigoCnae.SelectMany(x => x.PorcentajesCNAE).Where(X => X.Anyo == 2026).ToList();

                context.Set<PorcentajeCNAE>().RemoveRange(porcentajesIncorrectos);

            }
        }
    }
}
