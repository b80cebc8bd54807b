/*
 * Gathers, for a list of workers and a period widened to whole months, every salary concept with a
 * positive deduction from the payroll document kinds the caller enables, and returns one
 * description per concept code, ordered by numeric code. A single private method does the work. It
 * queries the repository once for each enabled flag and worker, pools the concepts across all
 * workers, then groups them. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Each flag adds its source on its own. When both the calculated and accrued flags of a
        /// pair are set, a document matching both filters contributes its concepts twice; the final
        /// grouping by code absorbs such repeats.
        /// </summary>
        private string[] DescripcionConceptosDescuentosDetalleNomina(List<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, DateTime periodoIni, DateTime periodoFin, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada)
        {
            var conceptosLista = new List<ConceptoSalarialNomina>();
            // Snaps the start to the first day of periodoIni's month, so 15 March becomes 1 March
            // at start of day.
            var fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
            // Snaps the end to the last day of periodoFin's month: 10 February 2024 gives 1
            // February, then 1 March, then 29 February at end of day.
            var fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();
            foreach (var trabajador in trabajadores)
            {
                var lista = new List<ConceptoSalarialNomina>();
                if (IncluirNomina)
                {
                    // Only the document's start date is tested against the range. Only concepts
                    // whose Deduccion is above zero are kept.
                    lista.AddRange(RepositoryFactory.GetAll<Nomina>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin).SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }
                if (IncluirPagaExtra)
                {
                    lista.AddRange(RepositoryFactory.GetAll<ReciboPagaExtra>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin).SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }
                if (IncluirFiniquito)
                {
                    lista.AddRange(RepositoryFactory.GetAll<ReciboFiniquito>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin).SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }
                // The accrued variant selects DatosAtraso by PeriodoDevengo and flattens their
                // Atrasos. The calculated variant takes Atraso rows directly by FechaInicio.
                if (IncluirAtrasoDevengado || IncluirAtrasoCalculado)
                {
                    var atrasos = new List<Atraso>();
                    if (IncluirAtrasoDevengado)
                    {
                        // Assignment replaces the empty list, and the calculated branch below
                        // appends to it, so both flags can combine.
                        atrasos = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin).SelectMany(y => y.Atrasos).ToList();
                    }
                    if (IncluirAtrasoCalculado)
                    {
                        atrasos.AddRange(RepositoryFactory.GetAll<Atraso>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin).ToList());
                    }
                    lista.AddRange(atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }
                if (incluirBonusCalculado || incluirBonusDevengado)
                {
                    var atrasos = new List<Atraso>();
                    if (incluirBonusCalculado)
                    {
                        // A calculated bonus counts only if its whole compensation window, from
                        // Desde through Hasta, lies inside the range. Bonus.Atrasos yields Atraso
                        // items, so they share the list type used above.
                        atrasos = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin).SelectMany(y => y.Atrasos).ToList();
                    }
                    if (incluirBonusDevengado)
                    {
                        atrasos.AddRange(RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin).SelectMany(y => y.Atrasos).ToList());
                    }
                    lista.AddRange(atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }
                if (incluirLiquidacionCalculada || incluirLiquidacionDevengada)
                {
                    var atrasos = new List<Liquidacion>();
                    if (incluirLiquidacionCalculada)
                    {
                        // Holds Liquidacion items despite the variable name. It applies the same
                        // window rule as calculated bonuses.
                        atrasos = RepositoryFactory.GetAll<DatosLiquidacion>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin).SelectMany(y => y.Liquidaciones).ToList();
                    }
                    if (incluirLiquidacionDevengada)
                    {
                        atrasos.AddRange(RepositoryFactory.GetAll<DatosLiquidacion>().Where(x => x.Trabajador.Id == trabajador.Id && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin).SelectMany(y => y.Liquidaciones).ToList());
                    }
                    lista.AddRange(atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }
                conceptosLista.AddRange(lista);
            }
            // int.Parse throws on any code that is not an integer. GroupBy keeps first-occurrence
            // order, so groups come out in ascending numeric order, each giving its first
            // concept's description. Codes "07" and "7" sort together but form separate groups.
            return conceptosLista.OrderBy(x => int.Parse(x.Codigo)).GroupBy(y => y.Codigo).Distinct().Select(z => z.FirstOrDefault() != null ? z.FirstOrDefault().Descripcion : string.Empty).ToArray();
        }

    }
}
