/*
 * Re-links each worker's extra-pay entries to the extra pay with the same Codigo in the collective
 * agreement on that worker's record. Update only forwards to the private routine. That routine
 * loads every Ficha into memory, edits the tracked entries in place and commits everything with
 * one SaveChanges call.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class PagaExtraTrabajadorUpdater : IUpdater
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2019, 7, 8, 11, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            ActualizarPagasExtraTrabajador(context);
        }

        private static void ActualizarPagasExtraTrabajador<TContext>(TContext context) where TContext : DbContext
        {
            var fichas = context.Set<Ficha>().ToList();
            if (fichas != null && fichas.Count > 0)
            {
                foreach (var ficha in fichas)
                {
                    // Records without an agreement or without extra pays are skipped, so only
                    // workers with both are touched.
                    if (ficha != null && ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.ConvenioColectivo != null && ficha.PagasExtra != null && ficha.PagasExtra.Count > 0)
                    {
                        foreach (var pagaTrabajador in ficha.PagasExtra)
                        {
                            if (pagaTrabajador != null)
                            {
                                // The agreement must be a Convenio at runtime or the cast throws
                                // InvalidCastException; when several agreement pays share the
                                // Codigo, the first one wins.
                                var paga = ((Convenio)ficha.DatosIdentificacion.ConvenioColectivo).PagasExtra.Where(x => x.Codigo == pagaTrabajador.PagaExtraCentro.Codigo).FirstOrDefault();
                                // An equal Id means the entry already points at that pay; e.g.
                                // matching codes with Ids 5 and 9 re-link the entry to the pay
                                // with Id 9.
                                if (paga != null && paga.Id != pagaTrabajador.PagaExtraCentro.Id)
                                {
                                    pagaTrabajador.WithPagaExtraCentro(paga);
                                }
                            }
                        }
                    }
                }
                // Runs once for all edits, and only when at least one Ficha was loaded.
                context.SaveChanges();
            }
        }
    }
}
