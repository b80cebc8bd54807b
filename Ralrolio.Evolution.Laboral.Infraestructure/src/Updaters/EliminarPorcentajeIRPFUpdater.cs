/*
 * Deletes every IRPF percentage whose Anyo is 2025 or later, together with the rows that hang from
 * it. Update calls a single private method, which loads the matching PorcentajeIRPF rows and
 * collects their ids. Those ids are used to find the dependent disability minorations and IRPF
 * lines. Their child rows are marked for removal first, then the parents. RemoveRange only marks
 * entities as deleted in the context, so the caller's save is what commits the removal.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
    using Ralrolio.Core.Infraestructure.Data.Populaters;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// Actualizador para la eliminación de los porcentajes de IRPF
    /// </summary>
    internal class EliminarPorcentajeIRPFUpdater : IUpdater
    {
        /// <summary>        
        /// Ultima fecha en que se actualizo
        /// </summary>
        public DateTime UltimaActualizacion
        {
            // Fixed timestamp, built anew on each read.
            get { return new DateTime(2025, 12, 18, 13, 0, 0); }
        }

        /// <summary>
        /// Inclusive lower bound: a percentage with Anyo 2025 or 2026 is removed, while 2024 is
        /// kept.
        /// </summary>
        private int anyo = 2025;

        /// <summary>
        /// Elimina los porcentajes de IRPF a partir del año indicado
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            EliminarPorcentajeIRPFForal(context);

        }

        /// <summary>
        /// Eliminamos los porcentajes de IRPF y sus datos dependientes
        /// </summary>
        /// <param name="context"></param>
        private void EliminarPorcentajeIRPFForal(DbContext context)
        {
            
            // ToList runs the query at once; with no matching rows the list is empty and the
            // removals below change nothing.
            IList<PorcentajeIRPF> porcentajesIRPFForal = context.Set<PorcentajeIRPF>().Where(x => x.Anyo >= anyo).ToList();

            if (porcentajesIRPFForal != null)
            {
                // The ids are kept as plain integers so the next two queries filter related rows
                // by percentage id.
                IList<int> porcentajesIRPFForalIds = porcentajesIRPFForal.Select(x=>x.Id).ToList();
                IList<MinoracionDiscapacitados> minoracionDiscapacitados = context.Set<MinoracionDiscapacitados>().Where(x => porcentajesIRPFForalIds.Any(y => y == x.PorcentajeIrpf.Id)).ToList();

                if (minoracionDiscapacitados != null)
                {

                    // Gathers the points of every minoration found, so they are deleted along with
                    // their parent minorations.
                    IList<PuntosMinoracionPorDiscapacidad> puntosMinoracionPorDiscapacidad = minoracionDiscapacitados.SelectMany(x => x.PuntosMinoracionPorPorcentajeDiscapacidad).ToList();

                    // Points are marked before their minorations, so no point is left referencing
                    // a removed minoration.
                    context.Set<PuntosMinoracionPorDiscapacidad>().RemoveRange(puntosMinoracionPorDiscapacidad);
                    context.Set<MinoracionDiscapacitados>().RemoveRange(minoracionDiscapacitados);
                }

                IList<LineaPorcentajeIRPF> lineaPorcentajes = context.Set<LineaPorcentajeIRPF>().Where(x =>  porcentajesIRPFForalIds.Any( y => y == x.PorcentajeIrpf.Id)).ToList();

                if(lineaPorcentajes != null)
                {
                    // Per-number-of-children percentages belong to the lines and are removed with
                    // them.
                    IList<PorcentajeIRPFPorNumeroHijos> porcentajesPorNumeroHijos = lineaPorcentajes.SelectMany(x => x.PorcentajePorNumeroHijos).ToList();
                    context.Set<PorcentajeIRPFPorNumeroHijos>().RemoveRange(porcentajesPorNumeroHijos);
                    context.Set<LineaPorcentajeIRPF>().RemoveRange(lineaPorcentajes);
                }

                // The percentages themselves go last, after everything that referenced them.
                context.Set<PorcentajeIRPF>().RemoveRange(porcentajesIRPFForal);
            }
        }
    }
}
