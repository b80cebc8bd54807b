/*
 * Seeds yearly income-tax withholding tables by copying a previous year's table for a given
 * diputación into a new year. Update runs the three steps in a fixed order against one shared
 * DbContext. AgregarPorcentajesIRPF2016 and ActualizacionNavarra20170124 both build their copies
 * through CopiarPorcentajeIRPF, which copies the bracket lines, the per-child percentages and the
 * disability reductions into a new, unsaved table. Only the Navarra step calls SaveChanges, which
 * also persists any 2016 tables still pending in the context.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Data.Entity.Migrations;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Data.Entity.Core.Objects;
using System;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal partial class PorcentajeIRPF2016Updater : IUpdater
    {
        /// <summary>
        /// Returns a fixed date and time rather than computing one.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get
            {
                return new DateTime(2017, 3, 24, 10, 0, 0);
            }
        }

        /// <summary>
        /// The order matters because the earlier steps leave unsaved additions that a later
        /// SaveChanges on the same context persists.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            AgregarPorcentajesIRPF2016(context);
            ActualizacionNavarra20170124(context);
            ActualizarAlavaRepetidos20170323(context);
        }

        private void AgregarPorcentajesIRPF2016<TContext>(TContext context) where TContext : DbContext
        {
            // Skips all three copies if any 2016 row exists, for any diputación, so a rerun adds
            // no duplicates.
            if (context.Set<PorcentajeIRPF>().Where(c => c.Anyo == 2016).Count() == 0)
            {
                var porcentajeAraba = CopiarPorcentajeIRPF(context, 2015, 2016, DiputacionEnum.VI);
                var porcentajeBizkaia = CopiarPorcentajeIRPF(context, 2015, 2016, DiputacionEnum.Bizkaia);
                var porcentajeGipuzkoa = CopiarPorcentajeIRPF(context, 2015, 2016, DiputacionEnum.Gipuzkoa);

                // Nothing is saved here, so the new tables stay pending in the context.
                context.Set<PorcentajeIRPF>().AddOrUpdate(porcentajeAraba);
                context.Set<PorcentajeIRPF>().AddOrUpdate(porcentajeBizkaia);
                context.Set<PorcentajeIRPF>().AddOrUpdate(porcentajeGipuzkoa);
            }
        }

        /// <summary>
        /// Navarre's 2017 table starts as a copy of its 2016 one, when there is one and 2017 has none yet.
        /// </summary>
        private void ActualizacionNavarra20170124<TContext>(TContext context) where TContext : DbContext
        {
            // These database queries do not see the still-unsaved 2016 additions, so only a stored
            // 2016 Navarra table passes the first check.
            if (context.Set<PorcentajeIRPF>().Any(c => c.Anyo == 2016 && c.Diputacion == DiputacionEnum.NA)
                && !context.Set<PorcentajeIRPF>().Any(c => c.Anyo == 2017 && c.Diputacion == DiputacionEnum.NA))
            {
                context.Set<PorcentajeIRPF>().AddOrUpdate(CopiarPorcentajeIRPF(context, 2016, 2017, DiputacionEnum.NA));
                context.SaveChanges();
            }
        }

        private PorcentajeIRPF CopiarPorcentajeIRPF<TContext>(TContext context, int anyoDesde, int anyoHasta, DiputacionEnum diputacion) where TContext : DbContext
        {
            PorcentajeIRPF porcentajeDesdeCopiar = context.Set<PorcentajeIRPF>().Where(c => c.Anyo == anyoDesde && c.Diputacion == diputacion).FirstOrDefault();
            // A new table is built even when no source exists, so copying a missing 2015 Bizkaia
            // table to 2016 yields an empty 2016 Bizkaia table with only its year and diputación
            // set.
            PorcentajeIRPF result = PorcentajeIRPFFactory.CreatePorcentajeIRPF(anyoHasta, 1);
            result.SetDiputacion(diputacion);
            if (porcentajeDesdeCopiar != default(PorcentajeIRPF))
            {
                foreach (LineaPorcentajeIRPF lineaPorcentajeDesdeCopiar in porcentajeDesdeCopiar.Lineas)
                {
                    LineaPorcentajeIRPF lineaPorcentajeResult = PorcentajeIRPFFactory.CreateLineaPorcentajeIRPF();
                    lineaPorcentajeResult.DesdeRetribucionBrutaAnual = lineaPorcentajeDesdeCopiar.DesdeRetribucionBrutaAnual;
                    lineaPorcentajeResult.HastaRetribucionBrutaAnual = lineaPorcentajeDesdeCopiar.HastaRetribucionBrutaAnual;
                    lineaPorcentajeResult.PorcentajeIrpf = result;

                    foreach (PorcentajeIRPFPorNumeroHijos porcentajeDesdeCopiarPorNumeroHijos in lineaPorcentajeDesdeCopiar.PorcentajePorNumeroHijos)
                    {
                        // The new line's entry with the same number of children is looked up
                        // rather than added, so it must already exist; a missing one leaves null
                        // here and the next line throws.
                        var porcentajeResult = lineaPorcentajeResult.PorcentajePorNumeroHijos
                            .Where(p => p.NumeroHijos == porcentajeDesdeCopiarPorNumeroHijos.NumeroHijos).FirstOrDefault();
                        porcentajeResult.Porcentaje = porcentajeDesdeCopiarPorNumeroHijos.Porcentaje;
                        porcentajeResult.LineaPorcentajeIrpf = lineaPorcentajeResult;
                    }
                 
                    result.AddLineaPorcentaje(lineaPorcentajeResult);
                }

                foreach(MinoracionDiscapacitados minoracionDesdeCopiar in porcentajeDesdeCopiar.MinoracionDiscapacitados)
                {
                    MinoracionDiscapacitados minoracionResult = PorcentajeIRPFFactory.CreateMinoracionDiscapacitados();
                    minoracionResult.DesdeRendimientoAnual = minoracionDesdeCopiar.DesdeRendimientoAnual;
                    minoracionResult.HastaRendimientoAnual = minoracionDesdeCopiar.HastaRendimientoAnual;
                    minoracionResult.PorcentajeIrpf = result;

                    // The same lookup pattern applies here: each disability percentage must
                    // already have an entry in the new reduction.
                    foreach (var puntosDesdeCopiar in minoracionDesdeCopiar.PuntosMinoracionPorPorcentajeDiscapacidad)
                    {
                        var puntosResult = minoracionResult.PuntosMinoracionPorPorcentajeDiscapacidad
                            .Where(p => p.PorcentajeDiscapacidad == puntosDesdeCopiar.PorcentajeDiscapacidad).FirstOrDefault();
                        puntosResult.MinoracionDiscapacitados = minoracionResult;
                        puntosResult.Puntos = puntosDesdeCopiar.Puntos;
                    }

                    result.AddMinoracionDiscapacitados(minoracionResult);
                }

            }
            // The returned table is never saved here; callers add it to the set.
            return result;
        }
    }
}
