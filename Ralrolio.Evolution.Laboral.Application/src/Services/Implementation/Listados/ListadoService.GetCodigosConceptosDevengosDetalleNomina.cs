/*
 * Builds the sorted, duplicate-free list of salary concept codes that carry a positive accrual
 * (Devengo > 0) for a set of workers over a whole-month period. For each worker, every payroll
 * source whose flag is set is queried through RepositoryFactory.GetAll, filtered by worker and
 * date window, flattened to its ConceptosSalariales and appended to a per-worker list. The
 * per-worker lists are merged, and only at the end are the codes ordered numerically and
 * deduplicated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using DevExpress.XtraReports.UI;
using System.Xml.Serialization;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using FileHelpers;
using DevExpress.Utils;
using System.ServiceModel;
using DevExpress.XtraPrinting;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;

// ReSharper disable CheckNamespace

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
// ReSharper restore CheckNamespace
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Each flag independently adds one source, and the paired arrears, bonus and settlement
        /// flags can be combined. An empty trabajadores list returns an empty array. When every
        /// flag is false, the result is also empty.
        /// </summary>
        public string[] GetCodigosConceptosDevengosDetalleNomina(List<TrabajadorListadoDto> trabajadores, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, DateTime periodoIni, DateTime periodoFin, bool incluirBonusCalculado, bool incluirBonusDevengado, bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada)
        {
            var conceptos = new List<ConceptoSalarialNomina>();
            // Widens the start to the first day of periodoIni's month, so any day in mid-month
            // selects the whole month. The value is then passed through StartOfDay.
            var fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
            // Moves to the first day of periodoFin's month, adds one month and subtracts one day,
            // which lands on that month's last day. For a February end in a leap year this gives
            // the 29th, and the value is then passed through EndOfDay.
            var fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();

            foreach (var trabajador in trabajadores)
            {
                // Concepts are collected per worker and appended to the overall list at the end of
                // the loop. Repeated codes are kept until the final Distinct.
                var conceptosTrabajador = new List<ConceptoSalarialNomina>();

                #region Nóminas

                if (incluirNomina)
                {
                    // A payslip is selected only by its FechaInicio falling inside the window, so
                    // one that starts before fechaFin and ends after it still counts. Only
                    // concepts with a positive Devengo are kept.
                    conceptosTrabajador.AddRange(
                        RepositoryFactory.GetAll<Nomina>()
                            .Where(x => x.Trabajador.Id == trabajador.Id 
                                && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                            .SelectMany(x => x.ConceptosSalariales)
                            .Where(x => x.Devengo > 0)
                            .ToList());
                }

                #endregion

                #region Pagas Extra

                // Extra-pay receipts use the same rule as payslips: worker match, FechaInicio
                // inside the window, and positive Devengo only.
                if (incluirPagaExtra)
                {
                    conceptosTrabajador.AddRange(
                        RepositoryFactory.GetAll<ReciboPagaExtra>()
                            .Where(x => x.Trabajador.Id == trabajador.Id
                                && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                            .SelectMany(x => x.ConceptosSalariales)
                            .Where(x => x.Devengo > 0)
                            .ToList());
                }

                #endregion

                #region Finiquito

                // Severance receipts follow the same start-date rule and positive-Devengo filter
                // as payslips.
                if (incluirFiniquito)
                {
                    conceptosTrabajador.AddRange(
                        RepositoryFactory.GetAll<ReciboFiniquito>()
                            .Where(x => x.Trabajador.Id == trabajador.Id
                                && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                            .SelectMany(x => x.ConceptosSalariales)
                            .Where(x => x.Devengo > 0)
                            .ToList());
                }

                #endregion

                #region Atraso

                // When both arrears flags are set, the calculated query below adds to the
                // accrued list instead of replacing it. Both sources reach the result.
                if (incluirAtrasoDevengado || incluirAtrasoCalculado)
                {
                    // Starts empty so the calculated branch can AddRange even when accrued arrears
                    // were not requested.
                    var atrasos = new List<Atraso>();

                    if (incluirAtrasoDevengado)
                    {
                        // Accrued arrears are chosen by the PeriodoDevengo of their DatosAtraso
                        // header, and the result is flattened to its Atrasos.
                        atrasos = RepositoryFactory.GetAll<DatosAtraso>()
                            .Where(x => x.Trabajador.Id == trabajador.Id
                                && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin)
                            .SelectMany(y => y.Atrasos)
                            .ToList();
                    }

                    if (incluirAtrasoCalculado)
                    {
                        // Calculated arrears are read directly as Atraso rows by FechaInicio. A
                        // row reached by both queries contributes its concepts twice, and only the
                        // final Distinct on codes collapses them.
                        atrasos.AddRange(RepositoryFactory.GetAll<Atraso>()
                            .Where(
                                x =>
                                    x.Trabajador.Id == trabajador.Id
                                        && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)
                            .ToList());
                    }

                    conceptosTrabajador.AddRange(
                        atrasos
                            .SelectMany(x => x.ConceptosSalariales)
                            .Where(x => x.Devengo > 0)
                            .ToList());

                }

                #endregion

                #region Bonus

                // The bonus lists are held as Atraso objects because they come from Bonus.Atrasos.
                // As with arrears, when both flags are set the accrued query adds to the
                // calculated one.
                if (incluirBonusCalculado || incluirBonusDevengado)
                {
                    // Starts empty so the accrued branch can append even when the calculated query
                    // did not run.
                    var atrasos = new List<Atraso>();

                    if (incluirBonusCalculado)
                    {
                        // The calculated bonus window requires the whole compensation range to lie
                        // inside [fechaInicio, fechaFin]. A Bonus whose FechaCompensacionHasta
                        // runs past the window's last day is excluded.
                        atrasos = RepositoryFactory.GetAll<Bonus>()
                            .Where(
                                x =>
                                    x.Trabajador.Id == trabajador.Id
                                        && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin)
                            .SelectMany(y => y.Atrasos)
                            .ToList();
                    }

                    if (incluirBonusDevengado)
                    {
                        // Accrued bonuses are chosen by PeriodoDevengo instead, so one Bonus can
                        // match both queries.
                        atrasos.AddRange(RepositoryFactory.GetAll<Bonus>()
                            .Where(x => x.Trabajador.Id == trabajador.Id
                                && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin)
                            .SelectMany(y => y.Atrasos)
                            .ToList());
                    }

                    // Both bonus lists are reduced to concept codes in the same way as arrears,
                    // keeping only positive Devengo.
                    conceptosTrabajador.AddRange(
                        atrasos
                            .SelectMany(x => x.ConceptosSalariales)
                            .Where(x => x.Devengo > 0)
                            .ToList());

                }

                #endregion

                #region Liquidación

                // As with bonuses, when both flags are set the accrued settlement list is added
                // to the calculated one.
                if (incluirLiquidacionCalculada || incluirLiquidacionDevengada)
                {
                    // Starts empty so the accrued settlement query can append even when the
                    // calculated one is skipped.
                    var liquidaciones = new List<Liquidacion>();

                    if (incluirLiquidacionCalculada)
                    {
                        // Calculated settlements, like bonuses, need FechaCompensacionDesde and
                        // FechaCompensacionHasta both inside the window.
                        liquidaciones = RepositoryFactory.GetAll<DatosLiquidacion>()
                            .Where(
                                x =>
                                    x.Trabajador.Id == trabajador.Id
                                        && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin)
                            .SelectMany(y => y.Liquidaciones)
                            .ToList();
                    }

                    if (incluirLiquidacionDevengada)
                    {
                        // Accrued settlements are matched by PeriodoDevengo on the same
                        // DatosLiquidacion entity, so one record can contribute twice.
                        liquidaciones.AddRange(RepositoryFactory.GetAll<DatosLiquidacion>()
                            .Where(x => x.Trabajador.Id == trabajador.Id
                                && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin)
                            .SelectMany(y => y.Liquidaciones)
                            .ToList());
                    }

                    // Only concepts with a positive Devengo reach the result, so deductions or
                    // zero lines never add a code.
                    conceptosTrabajador.AddRange(
                        liquidaciones
                            .SelectMany(x => x.ConceptosSalariales)
                            .Where(x => x.Devengo > 0)
                            .ToList());
                }

                #endregion

                // Merges this worker's concepts into the overall list before moving to the next
                // worker.
                conceptos.AddRange(conceptosTrabajador);
            }

            // Sorts by the numeric value of Codigo, so "10" comes after "9". Distinct keeps the
            // first occurrence in order, so the output stays sorted: "10","2","10" becomes
            // "2","10". A non-numeric code makes int.Parse throw FormatException, and a null code
            // makes it throw ArgumentNullException.
            return conceptos.OrderBy(x => int.Parse(x.Codigo)).Select(y => y.Codigo).Distinct().ToArray();
        }
    }
}
