/*
 * Gathers the distinct codes of salary concept lines with a positive deduction from a set of
 * workers' pay documents in a month-aligned period, returned as a sorted string array. For each
 * worker it queries, through RepositoryFactory, each document kind whose flag is set: payrolls,
 * extra-pay receipts, settlement receipts, arrears, bonuses and liquidations. It filters each
 * kind's concept lines to those with Deduccion above zero and collects them in one list. The codes
 * are then ordered by numeric value and de-duplicated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using DevExpress.XtraReports.UI;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Each incluir flag switches one document source on, and with every flag false the result
        /// is an empty array.
        /// </summary>
        public string[] GetCodigosConceptosDescuentosDetalleNomina(
            List<TrabajadorListadoDto> trabajadores,
            bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito,
            bool incluirAtrasoDevengado, bool incluirAtrasoCalculado,
            DateTime periodoIni, DateTime periodoFin,
            bool incluirBonusCalculado, bool incluirBonusDevengado,
            bool incluirLiquidacionCalculada, bool incluirLiquidacionDevengada
        ) {
            var lst = new List<ConceptoSalarialNomina>();
            // Both bounds are snapped to whole months, so a periodoIni on the 15th of a month
            // starts the range on the 1st of that month.
            var fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
            // The 1st of periodoFin's month plus one month minus one day is that month's last day,
            // for example the 30th in a 30-day month.
            var fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();

            foreach (var trabajador in trabajadores) {
                // Lines for one worker are staged here and appended to lst only after every source
                // has been read.
                var lstTemp = new List<ConceptoSalarialNomina>();

                // Payrolls, extra-pay receipts and settlement receipts all match on the worker's
                // Id and on a FechaInicio inside the range.
                if (incluirNomina) {
                    lstTemp.AddRange(
                        RepositoryFactory.GetAll<Nomina>().Where(
                            x => x.Trabajador.Id == trabajador.Id
                            && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin
                        ).SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList()
                    );
                }

                if (incluirPagaExtra) {
                    lstTemp.AddRange(
                        RepositoryFactory.GetAll<ReciboPagaExtra>().Where(
                            x => x.Trabajador.Id == trabajador.Id
                            && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin
                        ).SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList()
                    );
                }

                if (incluirFiniquito) {
                    lstTemp.AddRange(
                        RepositoryFactory.GetAll<ReciboFiniquito>().Where(
                            x => x.Trabajador.Id == trabajador.Id
                            && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin
                        ).SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList()
                    );
                }

                // Devengado arrears are matched by the PeriodoDevengo of their DatosAtraso, and
                // calculated arrears by their own FechaInicio. A line reached through both paths
                // is kept twice, and the final Distinct removes the repeat.
                if (incluirAtrasoDevengado || incluirAtrasoCalculado) {
                    var atrasos = new List<Atraso>();

                    if (incluirAtrasoDevengado) {
                        // This assignment replaces the empty list, which is safe because it runs
                        // before the AddRange below.
                        atrasos = RepositoryFactory.GetAll<DatosAtraso>().Where(
                            x => x.Trabajador.Id == trabajador.Id
                            && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin
                        ).SelectMany(y => y.Atrasos).ToList();
                    }

                    if (incluirAtrasoCalculado) {
                        atrasos.AddRange(RepositoryFactory.GetAll<Atraso>().Where(
                            x => x.Trabajador.Id == trabajador.Id
                            && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin
                        ).ToList());
                    }

                    // Of the arrears gathered above, only the positive deduction lines
                    // are kept.
                    lstTemp.AddRange(atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }

                // A Bonus also exposes its lines through Atrasos, so the same Atraso list and
                // deduction filter are reused here.
                if (incluirBonusCalculado || incluirBonusDevengado) {
                    var atrasos = new List<Atraso>();

                    if (incluirBonusCalculado) {
                        // The calculated case needs the whole compensation window, from
                        // FechaCompensacionDesde to FechaCompensacionHasta, to lie inside the
                        // range. A window that crosses either bound is skipped.
                        atrasos = RepositoryFactory.GetAll<Bonus>().Where(
                                x => x.Trabajador.Id == trabajador.Id
                                && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin
                            ).SelectMany(y => y.Atrasos).ToList();
                    }

                    if (incluirBonusDevengado) {
                        atrasos.AddRange(RepositoryFactory.GetAll<Bonus>().Where(
                                x => x.Trabajador.Id == trabajador.Id
                                && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin
                            ).SelectMany(y => y.Atrasos).ToList());
                    }

                    lstTemp.AddRange(atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }

                // Liquidations follow the same pattern: calculated ones by compensation window and
                // devengadas by PeriodoDevengo, both read from DatosLiquidacion.
                if (incluirLiquidacionCalculada || incluirLiquidacionDevengada) {
                    var lst1 = new List<Liquidacion>();

                    if (incluirLiquidacionCalculada) {
                        lst1 = RepositoryFactory.GetAll<DatosLiquidacion>().Where(
                            x => x.Trabajador.Id == trabajador.Id
                            && x.FechaCompensacionDesde >= fechaInicio && x.FechaCompensacionHasta <= fechaFin
                        ).SelectMany(y => y.Liquidaciones).ToList();
                    }

                    if (incluirLiquidacionDevengada) {
                        lst1.AddRange(RepositoryFactory.GetAll<DatosLiquidacion>().Where(
                            x => x.Trabajador.Id == trabajador.Id
                            && x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin
                        ).SelectMany(y => y.Liquidaciones).ToList());
                    }

                    lstTemp.AddRange(lst1.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0).ToList());
                }

                // Codes can repeat across workers and sources at this point.
                lst.AddRange(lstTemp);

            }

            // Sorting uses int.Parse, so every Codigo must be numeric or a FormatException is
            // thrown. The sort runs before Distinct, and Distinct keeps the first occurrence, so
            // the output stays in numeric order. Codes such as "7" and "07" parse to the same
            // number but stay separate entries because Distinct compares the strings.
            return lst.OrderBy(x => int.Parse(x.Codigo)).Select(y => y.Codigo).Distinct().ToArray<string>();
        }
    }
}
