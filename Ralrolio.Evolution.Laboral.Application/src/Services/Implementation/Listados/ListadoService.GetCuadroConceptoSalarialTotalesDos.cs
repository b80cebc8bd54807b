/*
 * Builds the annual salary concepts table for a list of workers from up to six payroll sources:
 * regular payslips, settlements, extra payments, arrears, liquidations and bonus arrears. Each
 * source is enabled by its own flag, read from its repository for the year, and grouped by company
 * and then by worker, or by worker file when file mode is on. Each group is passed to a
 * section-specific helper that adds rows to one shared dictionary keyed by a company-and-worker or
 * company-and-file string. The rows are then sorted by company and the chosen sequence and handed
 * to the company-totals step, and each row has its empty lines removed. A local flag records
 * whether any section found data, and the method throws a report-empty exception when none did.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using DevExpress.XtraPrinting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region listado cuadro conceptos salariales nomina
        /// <summary>
        /// Returns one row per worker, or per worker file when TrabajadoresPorFichas is true, with
        /// sections added in a fixed order: payslips, settlements, extra payments, arrears,
        /// liquidations, bonus. The periodo parameter is compared against calendar years of dates,
        /// so a value such as 2023 selects records dated in 2023. If every include flag is false,
        /// no section runs, tieneDatos stays false and the method throws instead of returning an
        /// empty list.
        /// </summary>
        public IList<ListadoCuadroConceptosSalarialesNominaDto> GetCuadroConceptoSalarialTotalesDos(IList<TrabajadorListadoDto> trabajadores, int periodo, TipoImportesDiasEnum importeDiasHoras, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, TipoSecuencia1Enum tipoSecuencia, bool TrabajadoresPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionDevengado, bool IncluirLiquidacionCalculado, bool incluirBonusCalculado, bool incluirBonusDevengado)
        {
            // Set to true by any section whose grouped query returned at least one company. It is
            // only read at the end, so sections run in full even when earlier ones found nothing.
            bool tieneDatos = false;
            // Shared accumulator for every section. The payslip section adds to it directly, while
            // the other sections pass it to their helpers together with the key, so a later
            // section can reach a row built by an earlier one through the same key.
            Dictionary<string, ListadoCuadroConceptosSalarialesNominaDto> diccionarioDevuelto = new();

            if (incluirNomina)
            {
                // Worker ids used to restrict every query to the requested workers. Each section
                // rebuilds this list from the same input.
                var trabajadoresId = trabajadores.Select(x => x.Id).ToList();

                // Keeps payslips whose start date falls in the requested year. Because the
                // sequence is ordered by FechaInicio before grouping, each company's list stays in
                // start-date order.
                var diccionarioNominaAnyo = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>().Where(x => x.FechaInicio.Year == periodo && trabajadoresId.Any(y => y == x.Trabajador.Id)).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                // True as soon as one company group exists. An empty dictionary leaves the flag
                // unchanged.
                if (diccionarioNominaAnyo != null && diccionarioNominaAnyo.Values != null && diccionarioNominaAnyo.Values.ToList().Count > 0)
                {
                    tieneDatos = true;
                }
                foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Nomina>> keyValueEmpresa in diccionarioNominaAnyo)
                {
                    // Payslip groups are keyed by worker id within each company. Unlike the other
                    // sections, this grouping is not sorted by worker id, so rows come out in the
                    // order the groups were first seen.
                    Dictionary<int, List<Domain.Entities.Nominas.Nomina>> diccionarioTrabajador = keyValueEmpresa.Value.GroupBy(x => x.Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());
                    foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Nomina>> keyValueTrabajador in diccionarioTrabajador)
                    {
                        if (TrabajadoresPorFichas)
                        {
                            // In file mode a worker's payslips are split again by Ficha id, sorted
                            // ascending, and each file becomes its own row.
                            var diccionarioTrabajadorFichas = keyValueTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());

                            foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Nomina>> keyValueFicha in diccionarioTrabajadorFichas)
                            {
                                ListadoCuadroConceptosSalarialesNominaDto cuadro = null;

                                string Clave = string.Empty;
                                // The helper creates the row and writes the key back through the
                                // ref parameters. Cuadro and Clave start as null and empty, so
                                // whatever is added below depends entirely on what the helper
                                // assigns.
                                AddTrabajadorCuadroConceptosNomina(trabajadores, periodo, importeDiasHoras, tipoSecuencia, keyValueEmpresa, keyValueFicha, ref cuadro, ref Clave, TrabajadoresPorFichas);

                                // Dictionary.Add throws an ArgumentException if the key is already
                                // present. The payslip section therefore relies on the helper
                                // producing a distinct key for each company and worker or file
                                // group.
                                diccionarioDevuelto.Add(Clave, cuadro);
                            }
                        }
                        else
                        {
                            ListadoCuadroConceptosSalarialesNominaDto cuadro = null;

                            string Clave = string.Empty;
                            // Same helper as in file mode, but it receives the whole worker group,
                            // so all of the worker's payslips for the year feed one row.
                            AddTrabajadorCuadroConceptosNomina(trabajadores, periodo, importeDiasHoras, tipoSecuencia, keyValueEmpresa, keyValueTrabajador, ref cuadro, ref Clave, TrabajadoresPorFichas);

                            diccionarioDevuelto.Add(Clave, cuadro);
                        }

                    }
                }
            }

            // Settlements follow the same year, company and worker grouping as payslips. Here the
            // key is built locally and the helper receives the shared dictionary instead of a
            // fresh row.
            if (incluirFiniquito)
            {
                var trabajadoresId = trabajadores.Select(x => x.Id).ToList(); ;
                // Filters settlements by start year and requested workers, orders them by start
                // date and groups them by company id.
                var diccionarioFiniquitoAnyo = RepositoryFactory.GetAll<Domain.Entities.Nominas.ReciboFiniquito>().Where(x => x.FechaInicio.Year == periodo && trabajadoresId.Any(y => y == x.Trabajador.Id)).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                if (diccionarioFiniquitoAnyo != null && diccionarioFiniquitoAnyo.Values != null && diccionarioFiniquitoAnyo.Values.ToList().Count > 0)
                {
                    tieneDatos = true;
                }
                foreach (KeyValuePair<int, List<Domain.Entities.Nominas.ReciboFiniquito>> keyValueEmpresa in diccionarioFiniquitoAnyo)
                {
                    // Worker groups are ordered by worker id before being turned into a
                    // dictionary, so helpers are called in ascending worker order.
                    Dictionary<int, List<Domain.Entities.Nominas.ReciboFiniquito>> diccionarioTrabajador = keyValueEmpresa.Value.GroupBy(x => x.Trabajador.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());
                    foreach (KeyValuePair<int, List<Domain.Entities.Nominas.ReciboFiniquito>> keyValueTrabajador in diccionarioTrabajador)
                    {
                        // The key joins company id and worker id with an underscore, for example
                        // company 3 and worker 15 give "3_15". This matches the key shape other
                        // sections use for the same worker.
                        string Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueTrabajador.Key.ToString();
                        if (TrabajadoresPorFichas)
                        {
                            var diccionarioTrabajadorFichas = keyValueTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());

                            foreach (KeyValuePair<int, List<Domain.Entities.Nominas.ReciboFiniquito>> keyValueFicha in diccionarioTrabajadorFichas)
                            {
                                // In file mode the key uses the file id in place of the worker id,
                                // for example company 3 and file 42 give "3_42".
                                Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueFicha.Key.ToString();
                                // The key is passed by ref, so the helper may change it. The next
                                // iteration overwrites it before use.
                                AddTrabajadorCuadroFiniquito(trabajadores, periodo, importeDiasHoras, tipoSecuencia, TrabajadoresPorFichas, diccionarioDevuelto, keyValueFicha, ref Clave);
                            }
                        }
                        else
                        {
                            AddTrabajadorCuadroFiniquito(trabajadores, periodo, importeDiasHoras, tipoSecuencia, TrabajadoresPorFichas, diccionarioDevuelto, keyValueTrabajador, ref Clave);
                        }

                    }
                }
            }

            // Extra payments reuse the settlement pattern: the year filter, company and worker
            // grouping and key format are the same.
            if (incluirPagaExtra)
            {
                var trabajadoresId = trabajadores.Select(x => x.Id).ToList(); ;

                // Extra payment receipts whose start date falls in the period, for the requested
                // workers, grouped by company in start-date order.
                var diccionarioPagaExtraAnyo = RepositoryFactory.GetAll<Domain.Entities.Nominas.ReciboPagaExtra>().Where(x => x.FechaInicio.Year == periodo && trabajadoresId.Any(y => y == x.Trabajador.Id)).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (diccionarioPagaExtraAnyo != null && diccionarioPagaExtraAnyo.Values != null && diccionarioPagaExtraAnyo.Values.ToList().Count > 0)
                {
                    tieneDatos = true;
                }

                foreach (KeyValuePair<int, List<Domain.Entities.Nominas.ReciboPagaExtra>> keyValueEmpresa in diccionarioPagaExtraAnyo)
                {
                    Dictionary<int, List<Domain.Entities.Nominas.ReciboPagaExtra>> diccionarioTrabajador = keyValueEmpresa.Value.GroupBy(x => x.Trabajador.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());

                    foreach (KeyValuePair<int, List<Domain.Entities.Nominas.ReciboPagaExtra>> keyValueTrabajador in diccionarioTrabajador)
                    {
                        string Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueTrabajador.Key.ToString();

                        if (TrabajadoresPorFichas)
                        {
                            var diccionarioTrabajadorFichas = keyValueTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());

                            foreach (KeyValuePair<int, List<Domain.Entities.Nominas.ReciboPagaExtra>> keyValueFicha in diccionarioTrabajadorFichas)
                            {
                                Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueFicha.Key.ToString();
                                // The helper gets the shared dictionary and the company-and-file
                                // key. Any row already stored under that key by an earlier section
                                // is reachable here.
                                AddTrabajadorCuadroConceptosPagaExtra(trabajadores, periodo, importeDiasHoras, tipoSecuencia, diccionarioDevuelto, keyValueFicha, ref Clave, TrabajadoresPorFichas);
                            }
                        }
                        else
                        {
                            AddTrabajadorCuadroConceptosPagaExtra(trabajadores, periodo, importeDiasHoras, tipoSecuencia, diccionarioDevuelto, keyValueTrabajador, ref Clave, TrabajadoresPorFichas);
                        }

                    }
                }
            }

            // One arrears block serves both modes. When both flags are true, the calculated branch
            // is used for loading, while incluirAtrasoDevengado is still passed to the helper as
            // true.
            if (incluirAtrasoCalculado || incluirAtrasoDevengado)
            {
                var trabajadoresId = trabajadores.Select(x => x.Id).ToList();

                // Kept outside the branches because the loaded arrears data is also passed to the
                // helper for every group.
                IList<Domain.Entities.Nominas.DatosAtraso> datoAtraso = new List<Domain.Entities.Nominas.DatosAtraso>();

                Dictionary<int, List<Atraso>> diccionarioAtrasoAnyo = new();

                if (incluirAtrasoCalculado)
                {
                    // Calculated mode loads arrears data that has at least one arrear starting and
                    // ending within the year. Start year at least periodo and end year at most
                    // periodo together mean both years equal periodo when the start precedes the
                    // end.
                    datoAtraso = RepositoryFactory.GetAll<Domain.Entities.Nominas.DatosAtraso>().Where(x => x.Atrasos.Any(y => y.FechaInicio.Year >= periodo && y.FechaFin.Year <= periodo) && trabajadoresId.Any(y => y == x.Trabajador.Id)).ToList();

                    // Only arrears from the matched data are flattened here. Individual arrears
                    // are filtered again by year.
                    diccionarioAtrasoAnyo = datoAtraso.SelectMany(x => x.Atrasos).Where(x => x.FechaInicio.Year >= periodo && x.FechaFin.Year <= periodo).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                }
                else
                {
                    // Accrued mode selects by PeriodoDevengo instead. The two bounds together only
                    // accept an accrual year equal to periodo.
                    datoAtraso = RepositoryFactory.GetAll<Domain.Entities.Nominas.DatosAtraso>().Where(x => x.PeriodoDevengo.Year >= periodo && x.PeriodoDevengo.Year <= periodo && trabajadoresId.Any(y => y == x.Trabajador.Id)).ToList();

                    // In accrued mode every arrear under the matched data is kept, with no
                    // per-arrear date filter, and ordering is by creation date rather than start
                    // date.
                    diccionarioAtrasoAnyo = datoAtraso.SelectMany(x => x.Atrasos).OrderBy(x => x.FechaCreacion).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                }
                if (diccionarioAtrasoAnyo != null && diccionarioAtrasoAnyo.Values != null && diccionarioAtrasoAnyo.Values.ToList().Count > 0)
                {
                    tieneDatos = true;
                }
                foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Atraso>> keyValueEmpresa in diccionarioAtrasoAnyo)
                {
                    // Worker grouping and ordering happen inline here, producing the same
                    // ascending worker-id order as the other sections.
                    foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Atraso>> keyValueTrabajador in keyValueEmpresa.Value.GroupBy(x => x.Trabajador.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        string Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueTrabajador.Key.ToString();

                        if (TrabajadoresPorFichas)
                        {
                            var diccionarioTrabajadorFichas = keyValueTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());

                            foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Atraso>> keyValueFicha in diccionarioTrabajadorFichas)
                            {
                                Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueFicha.Key.ToString();
                                // Unlike the bonus section further down, this call passes the
                                // loaded arrears data, so the helper receives the source records
                                // along with the grouped arrears.
                                AddTrabajadorCuadroConceptosAtrasos(trabajadores, periodo, importeDiasHoras, incluirAtrasoDevengado, tipoSecuencia, diccionarioDevuelto, keyValueFicha, ref Clave, TrabajadoresPorFichas, datoAtraso);
                            }
                        }
                        else
                        {
                            AddTrabajadorCuadroConceptosAtrasos(trabajadores, periodo, importeDiasHoras, incluirAtrasoDevengado, tipoSecuencia, diccionarioDevuelto, keyValueTrabajador, ref Clave, TrabajadoresPorFichas, datoAtraso);
                        }
                    }
                }
            }

            // Liquidations mirror the arrears block. If both flags are set, the calculated query
            // wins for loading.
            if (IncluirLiquidacionCalculado || IncluirLiquidacionDevengado)
            {
                // Starts as null so that the null-coalescing assignment below creates the
                // predicate on first use and stores it in this variable.
                Func<Domain.Entities.Nominas.Liquidacion, bool> funcCalculado = null;

                var trabajadoresId = trabajadores.Select(x => x.Id).ToList();

                IList<Domain.Entities.Nominas.DatosLiquidacion> datoLiquidacion = new List<Domain.Entities.Nominas.DatosLiquidacion>();

                Dictionary<int, List<Domain.Entities.Nominas.Liquidacion>> diccionarioLiquidacionAnyo = new();

                if (IncluirLiquidacionCalculado)
                {
                    // In calculated mode the parent liquidation data is filtered only by
                    // compensation-date years, not by worker. The worker restriction is applied to
                    // the individual liquidations instead.
                    datoLiquidacion = RepositoryFactory.GetAll<Domain.Entities.Nominas.DatosLiquidacion>().Where(d => d.FechaCompensacionDesde.Year >= periodo && d.FechaCompensacionHasta.Year <= periodo).ToList();

                    // Each liquidation must start and end within the year and belong to a
                    // requested worker. The resulting groups are in start-date order.
                    diccionarioLiquidacionAnyo = datoLiquidacion.SelectMany(x => x.Liquidaciones).Where(funcCalculado ?? (funcCalculado = x => x.FechaInicio.Year >= periodo && x.FechaFin.Year <= periodo && trabajadoresId.Any(y => y == x.Trabajador.Id))).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                }
                else
                {
                    // In accrued mode the worker filter is applied to the parent record, and the
                    // accrual year must equal periodo.
                    datoLiquidacion = RepositoryFactory.GetAll<Domain.Entities.Nominas.DatosLiquidacion>().Where(x => x.PeriodoDevengo.Year >= periodo && x.PeriodoDevengo.Year <= periodo && trabajadoresId.Any(y => y == x.Trabajador.Id)).ToList();

                    // All liquidations of the matched parents are kept and ordered by creation
                    // date.
                    diccionarioLiquidacionAnyo = datoLiquidacion.SelectMany(x => x.Liquidaciones).OrderBy(x => x.FechaCreacion).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                }
                if (diccionarioLiquidacionAnyo != null && diccionarioLiquidacionAnyo.Values != null && diccionarioLiquidacionAnyo.Values.ToList().Count > 0)
                {
                    tieneDatos = true;
                }
                foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Liquidacion>> keyValueEmpresa in diccionarioLiquidacionAnyo)
                {
                    foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Liquidacion>> keyValueTrabajador in keyValueEmpresa.Value.GroupBy(x => x.Trabajador.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        string Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueTrabajador.Key.ToString();

                        if (TrabajadoresPorFichas)
                        {
                            var diccionarioTrabajadorFichas = keyValueTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());

                            foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Liquidacion>> keyValueFicha in diccionarioTrabajadorFichas)
                            {
                                Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueFicha.Key.ToString();
                                // The full loaded liquidation data is passed with every group. In
                                // calculated mode this list can include parents of workers outside
                                // the requested set.
                                AddTrabajadorCuadroConceptosLiquidaciones(trabajadores, periodo, importeDiasHoras, IncluirLiquidacionDevengado, tipoSecuencia, diccionarioDevuelto, keyValueFicha, ref Clave, TrabajadoresPorFichas, datoLiquidacion);
                            }
                        }
                        else
                        {
                            AddTrabajadorCuadroConceptosLiquidaciones(trabajadores, periodo, importeDiasHoras, IncluirLiquidacionDevengado, tipoSecuencia, diccionarioDevuelto, keyValueTrabajador, ref Clave, TrabajadoresPorFichas, datoLiquidacion);
                        }
                    }
                }
            }

            // Bonus arrears use the same arrears helper as the arrears section, with the bonus
            // accrual flag passed in place of the arrears flag.
            if (incluirBonusCalculado || incluirBonusDevengado)
            {
                var trabajadoresId = trabajadores.Select(x => x.Id).ToList();

                // The query stays an IQueryable until ToDictionary runs, so filtering, flattening
                // and grouping are only executed at that point.
                IQueryable<Atraso>? atrasos = null!;

                Dictionary<int, List<Atraso>> diccionarioBonusAtrasoAnyo = new();

                if (incluirBonusCalculado)
                {
                    // Calculated mode keeps bonuses whose compensation dates fall in the year,
                    // flattens them into their arrears and keeps arrears in the year for the
                    // requested workers.
                    atrasos = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Bonus>().Where(d => d.FechaCompensacionDesde.Year >= periodo && d.FechaCompensacionHasta.Year <= periodo).SelectMany(d => d.Atrasos).Where(x => x.FechaInicio.Year >= periodo && x.FechaFin.Year <= periodo && trabajadoresId.Any(y => y == x.Trabajador.Id));

                    diccionarioBonusAtrasoAnyo = atrasos.OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                }
                else
                {
                    // Accrued mode filters bonuses by accrual year and worker, then takes all of
                    // their arrears without a per-arrear date check.
                    atrasos = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Bonus>().Where(d => d.PeriodoDevengo.Year >= periodo && d.PeriodoDevengo.Year <= periodo && trabajadoresId.Any(y => y == d.Trabajador.Id)).SelectMany(d => d.Atrasos);

                    diccionarioBonusAtrasoAnyo = atrasos.OrderBy(x => x.FechaCreacion).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                }
                if (diccionarioBonusAtrasoAnyo != null && diccionarioBonusAtrasoAnyo.Values != null && diccionarioBonusAtrasoAnyo.Values.ToList().Count > 0)
                {
                    tieneDatos = true;
                }
                foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Atraso>> keyValueEmpresa in diccionarioBonusAtrasoAnyo)
                {
                    foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Atraso>> keyValueTrabajador in keyValueEmpresa.Value.GroupBy(x => x.Trabajador.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        string Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueTrabajador.Key.ToString();

                        if (TrabajadoresPorFichas)
                        {
                            var diccionarioTrabajadorFichas = keyValueTrabajador.Value.GroupBy(x => x.Ficha.Id).OrderBy(z => z.Key).ToDictionary(x => x.Key, x => x.ToList());

                            foreach (KeyValuePair<int, List<Domain.Entities.Nominas.Atraso>> keyValueFicha in diccionarioTrabajadorFichas)
                            {
                                Clave = keyValueEmpresa.Key.ToString() + "_" + keyValueFicha.Key.ToString();
                                // Null is passed instead of a source-data list, so the helper
                                // receives no parent records for bonus arrears.
                                AddTrabajadorCuadroConceptosAtrasos(trabajadores, periodo, importeDiasHoras, incluirBonusDevengado, tipoSecuencia, diccionarioDevuelto, keyValueFicha, ref Clave, TrabajadoresPorFichas, null);
                            }
                        }
                        else
                        {
                            AddTrabajadorCuadroConceptosAtrasos(trabajadores, periodo, importeDiasHoras, incluirBonusDevengado, tipoSecuencia, diccionarioDevuelto, keyValueTrabajador, ref Clave, TrabajadoresPorFichas, null);
                        }
                    }
                }
            }

            IList<ListadoCuadroConceptosSalarialesNominaDto> cuadroListado = new List<ListadoCuadroConceptosSalarialesNominaDto>();
            // Rows are always sorted first by company code using CustomSort, then by the selected
            // sequence. Any sequence value not listed falls through to the final branch, which
            // sorts by company only.
            if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NIF)
                cuadroListado = diccionarioDevuelto.Values.OrderBy(x => x.CodigoEmpresa, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ThenBy(y => y.NifTrabajador).ToList();
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
                cuadroListado = diccionarioDevuelto.Values.OrderBy(x => x.CodigoEmpresa, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ThenBy(y => y.CodigoTrabajador, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ToList();
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                cuadroListado = diccionarioDevuelto.Values.OrderBy(x => x.CodigoEmpresa, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ThenBy(y => y.CodigoTrabajador, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ThenBy(z => z.NifTrabajador).ToList();
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_Apellidos)
                cuadroListado = diccionarioDevuelto.Values.OrderBy(x => x.CodigoEmpresa, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ThenBy(y => y.Apellido).ThenBy(z => z.SegundoApellido).ThenBy(y => y.NombreTrabajador).ToList();
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador)
                cuadroListado = diccionarioDevuelto.Values.OrderBy(x => x.CodigoEmpresa, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ThenBy(y => y.NombreTrabajador).ToList();
            else
                cuadroListado = diccionarioDevuelto.Values.OrderBy(x => x.CodigoEmpresa, new Ralrolio.Core.Infraestructure.Utils.CustomSort()).ToList();



            // The sorted rows are passed as a new list. The returned list, not cuadroListado, is
            // what gets cleaned and returned.
            IList<ListadoCuadroConceptosSalarialesNominaDto> nuevoListado = AnyadirTotalEmpresaCuadroConceptos(cuadroListado.ToList(), periodo, tipoSecuencia, incluirNomina, imprimirSoloTotales);

            // EliminarTodasLasLineasVacias is run on every row returned by the totals step before
            // the emptiness check.
            foreach (var item in nuevoListado)
            {
                item.EliminarTodasLasLineasVacias();
            }

            // The check comes after all building and sorting, so the exception depends on the
            // per-section flags, not on whether the final list has rows.
            if (!tieneDatos) throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));

            // Returned only when at least one enabled section found data for the year.
            return nuevoListado;
        }
        #endregion
    }
}
