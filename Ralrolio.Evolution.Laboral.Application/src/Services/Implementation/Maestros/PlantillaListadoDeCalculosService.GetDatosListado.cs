/*
 * Builds the rows of a payroll listing laid out by a column template. It gathers payslips,
 * settlements, extra-pay receipts, arrears, liquidations and bonus arrears for the chosen workers
 * and centres, over whole months, into one list of Sueldo records. Each source is queried only
 * when its flag is set, and ReportEmptyException is thrown when none of them returns rows. The
 * records are grouped by company, then centre code, then worker (or worker file), and
 * CrearTrabajadorListado builds each worker row. After OrdenarListado sorts the groups, each
 * centre gets a TOTAL CENTRO row, and AnyadirTotalEmpresa produces the list that is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public partial class PlantillaListadoDeCalculosService : BaseService<PlantillaListadoDeCalculos, PlantillaListadoDeCalculosDto>, IPlantillaListadoDeCalculosService
    {
        /// <summary>
        /// Several flags pick the record sources. Both bonus flags may be set, but then only the
        /// calculated bonus is used. The centre and template DTOs must be non-null: the method
        /// reads their members without checks.
        /// </summary>
        public IList<ListadoDetalleNominaDto> GetDatosListado(IList<TrabajadorListadoDto> trabajadores, IEnumerable<CentroListadoDto> Centros, bool incluirNomina, bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, PlantillaListadoDeCalculosDto plantilla, bool imprimirNifTrabajador, DateTime periodoIni, DateTime periodoFin, ModoSalidaEnum modoSalida, TipoSecuencia1Enum tipoSecuencia, bool trabajadoresPorFichas, bool imprimirTotalCentros, bool incluirLiquidacionCalculado, bool incluirLiquidacionDevengado, bool incluirBonusCalculado, bool incluirBonusDevengado)
        {
            // Becomes true as soon as any enabled source returns at least one record; it decides
            // whether the empty-report exception is thrown.
            bool informeConDatos = false;
            // Widens the start to the first day of its month, so a periodoIni on the 15th still
            // includes records from the 1st.
            DateTime fechaInicio = new DateTime(periodoIni.Year, periodoIni.Month, 1).StartOfDay();
            // Moves to the first of the month, adds one month and subtracts a day, which gives the
            // last day of periodoFin's month whatever its length: 28, 29, 30 or 31.
            DateTime fechaFin = new DateTime(periodoFin.Year, periodoFin.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();
            // Plain id lists, used inside every query below to test worker and centre membership.
            var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
            var centrosID = Centros.Select(x => x.Id).ToList();
            // Report label made of both month-year values joined by " a ", built from the widened
            // dates.
            var periodo = fechaInicio.ToString("MM-yyyy") + " a " + fechaFin.ToString("MM-yyyy");

            // Keyed by company id and centre code joined with an underscore; each entry holds one
            // centre's block of the listing.
            var listadoDiccionario = new Dictionary<string, ListadoDetalleNominaDto>();

            // Every source is added here as its common Sueldo type, so the grouping below treats
            // all kinds of records alike.
            var datos = new List<Sueldo>();
            //Obtener las nominas que cumplen los filtros.
            if (incluirNomina)
            {
                // A payslip qualifies only if it lies wholly inside the period, belongs to a
                // selected worker, and its worker file has a centre that is among the selected
                // ones.
                var nominas = RepositoryFactory.GetAll<Nomina>()
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)).ToList();
                if (nominas != null && nominas.Count > 0)
                {
                    informeConDatos = true;
                    datos.AddRange(nominas);
                }
            }

            //Obtener los finiquitos que cumplen los filtros.
            if (incluirFiniquito)
            {
                // Same filter as payslips, applied to settlement receipts.
                var finiquitos = RepositoryFactory.GetAll<ReciboFiniquito>()
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)).ToList();
                if (finiquitos != null && finiquitos.Count > 0)
                {
                    informeConDatos = true;
                    datos.AddRange(finiquitos);
                }
            }

            //Obtener las pagas extras que cumplen los filtros.
            if (incluirPagaExtra)
            {
                // Same filter again, for extra-pay receipts.
                var pagasExtra = RepositoryFactory.GetAll<ReciboPagaExtra>()
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)).ToList();
                if (pagasExtra != null && pagasExtra.Count > 0)
                {
                    informeConDatos = true;
                    datos.AddRange(pagasExtra);
                }
            }

            //Obtener los atrasos calculados.
            if (incluirAtrasoCalculado)
            {
                // Selects a DatosAtraso if any of its Atrasos falls in range, then expands its
                // Atrasos and keeps only those whose own dates lie inside the period.
                var atrasos = RepositoryFactory.GetAll<DatosAtraso>()
                    .Where(x => x.Atrasos.Any(a => a.FechaInicio >= fechaInicio && a.FechaFin <= fechaFin) && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .SelectMany(a => a.Atrasos)
                    .Where(a => a.FechaInicio >= fechaInicio && a.FechaFin <= fechaFin).ToList();
                // The data flag is set only when rows come back; an enabled source with no matches
                // leaves the flag unchanged.
                if (atrasos != null && atrasos.Count > 0)
                {
                    informeConDatos = true;
                    datos.AddRange(atrasos);
                }
            }

            //Obtener los atrasos devengados.
            if (incluirAtrasoDevengado)
            {
                // Filters the parent by PeriodoDevengo instead of by the arrears' own dates. If
                // both arrears flags are set, arrears already added are not added again.
                var atrasos = RepositoryFactory.GetAll<DatosAtraso>()
                    .Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .SelectMany(a => a.Atrasos).ToList();
                if (atrasos != null && atrasos.Count > 0)
                {
                    informeConDatos = true;
                    // The list is materialised before AddRange. Each arrear is checked against
                    // everything gathered so far, so one that also met the calculated-date filter
                    // is counted once.
                    datos.AddRange(atrasos.Where(a => !datos.Contains(a)).ToList());
                }
            }

            //Obtener las liquidaciones calculadas.
            if (incluirLiquidacionCalculado)
            {
                // Unlike arrears, the parent is filtered only by its compensation window. The
                // worker and centre checks run on each liquidation itself, together with its own
                // dates.
                var liquidaciones = RepositoryFactory.GetAll<DatosLiquidacion>()
                    .Where(d => d.FechaCompensacionDesde >= fechaInicio && d.FechaCompensacionHasta <= fechaFin)
                    .SelectMany(d => d.Liquidaciones)
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .ToList();
                if (liquidaciones != null && liquidaciones.Count > 0)
                {
                    informeConDatos = true;
                    datos.AddRange(liquidaciones);
                }
            }

            //Obtener las liquidaciones devengadas.
            if (incluirLiquidacionDevengado)
            {
                // Here worker, centre and accrual period are checked on the parent, and all of its
                // liquidations are taken whatever their own dates.
                var liquidaciones = RepositoryFactory.GetAll<DatosLiquidacion>()
                    .Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .SelectMany(x => x.Liquidaciones).ToList();
                if (liquidaciones != null && liquidaciones.Count > 0)
                {
                    informeConDatos = true;
                    // Skips liquidations already added by the calculated branch, as with arrears.
                    datos.AddRange(liquidaciones.Where(l => !datos.Contains(l)).ToList());
                }
            }

            //Obtener los Bonus calculados.
            if (incluirBonusCalculado)
            {
                // Bonus arrears follow the same pattern as calculated liquidations: compensation
                // window on the parent, then dates, worker and centre on each arrear.
                var atrasos = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Bonus>()
                    .Where(d => d.FechaCompensacionDesde >= fechaInicio && d.FechaCompensacionHasta <= fechaFin)
                    .SelectMany(d => d.Atrasos)
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .ToList();
                if (atrasos != null && atrasos.Count > 0)
                {
                    informeConDatos = true;
                    datos.AddRange(atrasos);
                }
            }
            else if (incluirBonusDevengado)
            {
                //Si no se ha solicitado los bonus calculados entonces se obtienen los devengados.
                var atrasos = RepositoryFactory.GetAll<Domain.Entities.Trabajadores.Bonus>()
                    .Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .SelectMany(x => x.Atrasos).ToList();
                if (atrasos != null && atrasos.Count > 0)
                {
                    informeConDatos = true;
                    datos.AddRange(atrasos);
                }
            }

            // Reached only when every enabled source came back empty, or no source was enabled;
            // the message comes from the translated label.
            if (!informeConDatos)
                throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));

            // Agrupar por Empresa, Centro y Trabajador.
            if (datos.Count > 0)
            {
                // Sorting before grouping keeps each group's records in start-date order, because
                // GroupBy keeps the source order within each group.
                var sueldosByEmpresa = datos.OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                foreach (var sueldosByEmpresaItem in sueldosByEmpresa)
                {
                    // Grouping uses the centre code rather than its id, so records from different
                    // centres with the same code in one company fall into a single block.
                    var sueldosByCentro = sueldosByEmpresaItem.Value.GroupBy(x => x.CodigoCentro).ToDictionary(x => x.Key, x => x.ToList());
                    foreach (var sueldosByCentroItem in sueldosByCentro)
                    {
                        // Looks the centre up by code among the selected centres, preferring one
                        // that the group's records belong to. Only the first match is taken. If
                        // nothing matches, Centro is null and the lines that read it below will throw.
                        var Centro = Centros.Where(c => c.CodigoCentro == sueldosByCentroItem.Key && sueldosByCentroItem.Value.Any(s => s.Ficha != null && s.Ficha.DatosIdentificacion != null && s.Ficha.DatosIdentificacion.CentroTrabajo != null && s.Ficha.DatosIdentificacion.CentroTrabajo.Id == c.Id)).FirstOrDefault()
                            ?? Centros.Where(c => c.CodigoCentro == sueldosByCentroItem.Key).FirstOrDefault();

                        // Starts the centre block with one zero-amount concept per template
                        // column, in template order.
                        var listadoTrabajadoresDetalleNomina = new ListadoDetalleNominaDto();

                        foreach (var columna in plantilla.ColumnasPlantilla)
                        {
                            var conceptoNomina = new ConceptoDetalleNomina(columna.NombreColumna.Safe(), 0, string.Empty);
                            listadoTrabajadoresDetalleNomina.ListaCSEmpresa.Add(conceptoNomina);
                        }

                        listadoTrabajadoresDetalleNomina.NombreCentro = Centro.ToString();
                        listadoTrabajadoresDetalleNomina.NombreEmpresa = Centro.NombreEmpresa;
                        listadoTrabajadoresDetalleNomina.Periodo = periodo;
                        // The company id comes from the group key, while the company name is read
                        // from the centre found above.
                        listadoTrabajadoresDetalleNomina.Empresa_Id = sueldosByEmpresaItem.Key;
                        listadoTrabajadoresDetalleNomina.Centro_Id = Centro.Id;
                        // The key is unique, since each company and code pair appears only once in
                        // the nested grouping, so Add does not collide.
                        string clave = sueldosByEmpresaItem.Key + "_" + sueldosByCentroItem.Key;

                        // Within a centre, records are split by worker id. With two payslips and
                        // one settlement for the same worker, all three go to the same group.
                        var sueldosByTrabajador = sueldosByCentroItem.Value.GroupBy(x => x.Trabajador.Id).ToDictionary(x => x.Key, x => x.ToList());
                        foreach (var sueldosByTrabajadorItem in sueldosByTrabajador)
                        {
                            if (trabajadoresPorFichas)
                            {
                                // With trabajadoresPorFichas set, each worker file gets its own
                                // row, so a worker with two files in the centre gives two rows.
                                var sueldosByFicha = sueldosByTrabajadorItem.Value.GroupBy(x => x.Ficha.Id).ToDictionary(x => x.Key, x => x.ToList());
                                foreach (var sueldosByFichaItem in sueldosByFicha)
                                {
                                    var trabajadorListadoDetalleNomina = CrearTrabajadorListado(trabajadores, plantilla, sueldosByFichaItem, tipoSecuencia, trabajadoresPorFichas);
                                    listadoTrabajadoresDetalleNomina.Trabajadores.Add(trabajadorListadoDetalleNomina);
                                }
                            }
                            else
                            {
                                // Otherwise one row per worker covers all of that worker's records
                                // in the centre.
                                var trabajadorListadoDetalleNomina = CrearTrabajadorListado(trabajadores, plantilla, sueldosByTrabajadorItem, tipoSecuencia, trabajadoresPorFichas);
                                listadoTrabajadoresDetalleNomina.Trabajadores.Add(trabajadorListadoDetalleNomina);
                            }

                        }

                        listadoDiccionario.Add(clave, listadoTrabajadoresDetalleNomina);

                    }
                }
            }

            //Ordenamos el resultado según el tipo de secuencia
            OrdenarListado(tipoSecuencia, listadoDiccionario);

            //Calculo del total por Centro
            foreach (var item in listadoDiccionario.Values.ToList())
            {
                //Fila de total del Centro
                var trabajadorDtoTotal = new ListadoTrabajadoresDetalleNominaDto("TOTAL CENTRO");

                //Creacion del concepto por columna
                foreach (var columna in plantilla.ColumnasPlantilla)
                {
                    // The total row gets the same zero-amount columns as the template, so every
                    // column has a total even when no worker has an amount in it.
                    var conceptoNomina = new ConceptoDetalleNomina(columna.NombreColumna.Safe(), 0, string.Empty);
                    trabajadorDtoTotal.ListaCSTrabajador.Add(conceptoNomina);
                }

                foreach (var trabajador in item.Trabajadores)
                {
                    foreach (var conceptoNomina in trabajador.ListaCSTrabajador)
                    {
                        // Adds each worker amount to the total column with the same name. Amounts
                        // whose name matches no template column are dropped, and if two columns
                        // share a name, only the first one adds up. For example, workers with 1000
                        // and 1500 in one column give a total of 2500.
                        if (trabajadorDtoTotal.ListaCSTrabajador.Where(x => x.NombreCS == conceptoNomina.NombreCS).FirstOrDefault() != null)
                            trabajadorDtoTotal.ListaCSTrabajador.Where(x => x.NombreCS == conceptoNomina.NombreCS).FirstOrDefault().Importe += conceptoNomina.Importe;
                    }
                }

                // The total row is appended after sorting, so it stays as the last row of its
                // centre.
                item.Trabajadores.Add(trabajadorDtoTotal);
            }

            // The centre blocks, each ending in its total row, go to AnyadirTotalEmpresa together
            // with the source flags, period and template; its result is what the caller receives.
            var listadoFinal = AnyadirTotalEmpresa(listadoDiccionario.Values.ToList(), "ListadoPlantilla", trabajadores,
                incluirNomina, incluirPagaExtra, incluirFiniquito, incluirAtrasoDevengado, incluirAtrasoCalculado, periodoIni, periodoFin, imprimirTotalCentros, incluirBonusCalculado, incluirBonusDevengado, incluirLiquidacionCalculado, incluirLiquidacionDevengado, plantilla);

            return listadoFinal;
        }
    }
}
