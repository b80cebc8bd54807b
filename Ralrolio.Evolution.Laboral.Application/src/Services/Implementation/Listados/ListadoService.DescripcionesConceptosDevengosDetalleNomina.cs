/*
 * Returns the descriptions of salary concepts with a positive Devengo for the given workers, taken
 * from whichever document kinds the flags switch on. For each worker, every enabled source is
 * queried through RepositoryFactory, and the matching concepts go into a per-worker list. That
 * list is then merged into one general list. At the end, the general list is reduced to one
 * description per concept code, ordered by the code's numeric value.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// Each enabled flag runs its own repository query for every worker, so the cost grows with
        /// workers times flags. An empty worker list, or all flags off, yields an empty array.
        /// </summary>
        private string[] DescripcionesConceptosDevengosDetalleNomina(List<TrabajadorListadoDto> trabajadores,
            bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito,
            bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado,
            DateTime periodoIni, DateTime periodoFin,
            bool incluirBonusCalculado, bool incluirBonusDevengado,
            bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada)
        {
            List<ConceptoSalarialNomina> general = new List<ConceptoSalarialNomina>();

            // The period is widened to whole months. A periodoIni on the 15th of March starts from
            // the 1st of March.
            var fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
            // The 1st of periodoFin's month, plus one month, minus one day, gives that month's
            // last day. Any day in February therefore ends on the 28th or 29th.
            var fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();

            foreach (var trabajador in trabajadores)
            {
                List<ConceptoSalarialNomina> reportLine = new List<ConceptoSalarialNomina>();

                if (IncluirNomina)
                {

                    // Payslips are selected by their FechaInicio falling inside the widened range.
                    // Only concepts with Devengo above zero are kept. ToList runs the query now,
                    // for this worker.
                    reportLine.AddRange(RepositoryFactory.GetAll<Nomina>()
                        .Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                        .SelectMany(x => x.ConceptosSalariales)
                        .Where(x => x.Devengo > 0).ToList());
                }

                  if (IncluirPagaExtra)
                    {
                       reportLine.AddRange(RepositoryFactory.GetAll<ReciboPagaExtra>()
                        .Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                        .SelectMany(x => x.ConceptosSalariales)
                        .Where(x => x.Devengo > 0).ToList());
                    }

                    if (IncluirFiniquito)
                    {
                        reportLine.AddRange(RepositoryFactory.GetAll<ReciboFiniquito>()
                        .Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                        .SelectMany(x => x.ConceptosSalariales)
                        .Where(x => x.Devengo > 0).ToList());
                    }

                    // Accrued arrears are picked by the PeriodoDevengo of their DatosAtraso, while
                    // calculated arrears are picked by the Atraso's own FechaInicio. An Atraso
                    // matching both filters is added twice, but the grouping at the end collapses
                    // repeated codes.
                    if (IncluirAtrasoDevengado || IncluirAtrasoCalculado)
                    {
                        var datosAtrasos = new List<Atraso>();

                        if (IncluirAtrasoDevengado)
                        {
                            // This assignment must come before the AddRange below, because it
                            // replaces the list rather than appending to it.
                            datosAtrasos = RepositoryFactory.GetAll<DatosAtraso>()
                                .Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin)
                                .SelectMany(y => y.Atrasos)
                                .ToList();
                        }

                        if (IncluirAtrasoCalculado)
                        {
                            datosAtrasos.AddRange(RepositoryFactory.GetAll<Atraso>()
                                .Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                                .ToList());
                        }

                        reportLine.AddRange(datosAtrasos
                            .SelectMany(x => x.ConceptosSalariales)
                            .Where(x => x.Devengo > 0).ToList());
                    }
                
                    if (incluirBonusCalculado || incluirBonusDevengado)
                    {
                        var datosBonos = new List<Atraso>();

                        if (incluirBonusCalculado)
                        {
                            // Calculated bonuses need their whole compensation window inside the
                            // range. FechaCompensacionDesde must be on or after the start, and
                            // FechaCompensacionHasta on or before the end. A window that straddles
                            // the range is left out.
                            datosBonos = RepositoryFactory.GetAll<Bonus>()
                            .Where(x => x.Trabajador.Id == trabajador.Id && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin)
                            .SelectMany(y => y.Atrasos)
                            .ToList();
                        }

                        // Accrued bonuses are instead matched on PeriodoDevengo alone. Their
                        // Atrasos are appended after the calculated ones.
                        if (incluirBonusDevengado)
                        {
                            datosBonos.AddRange(RepositoryFactory.GetAll<Bonus>()
                             .Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin)
                            .SelectMany(y => y.Atrasos)
                            .ToList());
                        }

                        reportLine.AddRange(datosBonos
                        .SelectMany(x => x.ConceptosSalariales)
                        .Where(x => x.Devengo > 0).ToList());
                    }

                    if (incluirLiquidacionCalculada || incluirLiquidacionDevengada)
                    {
                        var datosLiquidacion = new List<Liquidacion>();

                        if (incluirLiquidacionCalculada )
                        {
                            // As with bonuses, calculated liquidations need the whole compensation
                            // window inside the range, and the list is assigned here before the
                            // accrued ones are appended.
                            datosLiquidacion = RepositoryFactory.GetAll<DatosLiquidacion>()
                            .Where(x => x.Trabajador.Id == trabajador.Id && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin)
                            .SelectMany(y => y.Liquidaciones)
                            .ToList();
                        }

                        if (incluirLiquidacionDevengada)
                        {
                            datosLiquidacion.AddRange(RepositoryFactory.GetAll<DatosLiquidacion>()
                             .Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin)
                            .SelectMany(y => y.Liquidaciones)
                            .ToList());
                        }

                        reportLine.AddRange(datosLiquidacion
                        .SelectMany(x => x.ConceptosSalariales)
                        .Where(x => x.Devengo > 0).ToList());

                    
                }

                // Each worker's concepts are pooled, so the same code from several workers or
                // sources yields one description in the end.
                general.AddRange(reportLine);
            }

            // Codes are sorted as integers, so "10" follows "9" rather than "1". A Codigo that is
            // not a valid integer makes int.Parse throw and aborts the whole listing. GroupBy
            // keeps keys in first-seen order, so the groups stay numerically sorted. Grouping is
            // by the raw string, so "07" and "7" produce two entries. Each entry takes the
            // Descripcion of the first concept in its group.
            string[] conceptos = general.OrderBy(x => int.Parse(x.Codigo)).GroupBy(y => y.Codigo).Distinct().Select(
                z => z.FirstOrDefault() != null ? z.FirstOrDefault().Descripcion : string.Empty).ToArray();

            return conceptos;
        }

    }
}
