/*
 * Builds a payroll detail listing for a range of whole months, restricted to the given workers and
 * work centres. Each selected record type (monthly payrolls, settlements, extra payments, arrears,
 * liquidations, bonus arrears) is queried through RepositoryFactory, grouped by company id and
 * passed to a Calculate*Detalle method. Every one of those calls shares the same `listado`
 * dictionary, which accumulates entries across all selected types. After all calculations, each
 * entry's workers are sorted by OrdenarListado and a "TOTAL CENTRO" row is appended. Entries left
 * without workers after cleanup are removed, and the rest go to AnyadirTotalEmpresa, whose result
 * is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Application.Dto. Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using System.Runtime.CompilerServices;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService :  IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// Sorts the Trabajadores of every entry in the dictionary according to the selected
        /// sequence, replacing each list with a new sorted one. OrderBy is stable, so workers with
        /// equal keys keep their previous relative order.
        /// </summary>
        private static void OrdenarListado(TipoSecuencia1Enum selectedTipoSecuencia, Dictionary<string, ListadoDetalleNominaDto> dictionaryListado)
        {
            // The count is read once. Only the Trabajadores property of existing values is
            // reassigned, so no keys are added or removed and the index stays valid for every
            // pass.
            for (int j = dictionaryListado.Values.Count, i = 0; i < j; i++)
            {
                if (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
                {
                    // Worker codes are compared with CustomSort rather than the default string
                    // order.
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.OrderBy(x => x.CodigoTrabajador, new CustomSort()).ToList();
                }
                else if (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                {
                    // Sorts by NifCif alone.
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.OrderBy(x => x.NifCif).ToList();
                }
                else if (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                {
                    // Sorts by code with CustomSort, and NifCif only breaks ties between equal
                    // codes.
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.OrderBy(x => x.CodigoTrabajador, new CustomSort()).ThenBy(y => y.NifCif).ToList();
                }
                else if (selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_Apellidos)
                {
                    // Sorts by first surname, then second surname, then given name.
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.OrderBy(x => x.Apellido).ThenBy(x => x.SegundoApellido).ThenBy(x => x.NombreTrabajador).ToList();
                }
                else
                {
                    // Any other enum value sorts by worker name.
                    dictionaryListado.Values.ToList()[i].Trabajadores = dictionaryListado.Values.ToList()[i].Trabajadores.OrderBy(x => x.NombreTrabajador).ToList();
                }
            }
        }

        /***************************************************************   LISTADO DINÁMICO DETALLE NOMINA ***************************************************************************/

        public IList<ListadoDetalleNominaDto> GetDatosDetalleNominaDinamico(IEnumerable<EmpresaLaboralListadoDto> empresas, IEnumerable<CentroListadoDto> Centros, IEnumerable<TrabajadorListadoDto> trabajadores, Boolean IncluirNomina, Boolean IncluirPagaExtra, Boolean IncluirFiniquito, Boolean IncluirAtrasoDevengado, Boolean IncluirAtrasoCalculado, TipoImportesDiasEnum? SelectedImportesDiasHoras, Boolean ImprimirNIFTrabajador, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime PeriodoInicial, DateTime PeriodoFinal, Boolean listadoPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionDevengado, bool IncluirLiquidacionCalculado, bool IncluirBonusDevengado, bool IncluirBonusCalculado)
        {

            // True only when at least one arrears option is selected and every other listing type
            // is off. For example, IncluirAtrasoCalculado alone gives true; adding IncluirNomina
            // makes it false. The flag is passed to every Calculate call and to
            // AnyadirTotalEmpresa.
            bool imprimirCalendarioPersonalizado = (IncluirAtrasoCalculado || IncluirAtrasoDevengado) && !IncluirNomina && !IncluirFiniquito && !IncluirPagaExtra && !IncluirLiquidacionCalculado && !IncluirLiquidacionDevengado && !IncluirBonusCalculado && !IncluirBonusDevengado;

            bool hayRegistros = false;
            // Widens both ends to whole months. A start on day 15 of month 3 becomes day 1 of
            // month 3 at StartOfDay.
            var fechaInicio = new DateTime(PeriodoInicial.Year, PeriodoInicial.Month, 1).StartOfDay();
            // For an end in month 5, the first of month 5 plus one month minus one day is the last
            // day of month 5, then EndOfDay. This covers months of any length.
            var fechaFin = new DateTime(PeriodoFinal.Year, PeriodoFinal.Month, 1).AddMonths(1).AddDays(-1).EndOfDay();

            // Id lists are used inside each query's filter (Any and Contains), so records are
            // matched by id rather than by DTO.
            var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
            var centrosID = Centros.Select(x => x.Id).ToList();

            // Label in the form "MM-yyyy a MM-yyyy" built from the widened bounds. It is handed to
            // every Calculate call.
            var periodo = fechaInicio.ToString("MM-yyyy")+" a "+ fechaFin.ToString("MM-yyyy");

            IList<ListadoDetalleNominaDto> listadoNominaTemporal = new List<ListadoDetalleNominaDto>();
            // Shared accumulator for all sections. Later steps sort its entries, add totals rows
            // and remove entries by key.
            Dictionary<String, ListadoDetalleNominaDto> listado = new Dictionary<string, ListadoDetalleNominaDto>();




            #region CALCULOS

            // Each section filters on the same conditions. The record's own start and end must
            // both lie inside the widened range, its worker must be in the list, and its Ficha
            // identification must have a work centre whose id is in the centre list. The null
            // checks come before CentroTrabajo.Id is read.
            if (IncluirNomina)
            {
                var nominas = RepositoryFactory.GetAll<Nomina>()
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .OrderBy(x => x.FechaInicio);

                // Groups by company id. A query with no matches yields an empty dictionary, not
                // null.
                Dictionary<int, List<Nomina>> dictNominas = nominas.GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (dictNominas != null && dictNominas.Values != null && dictNominas.Values.ToList().Count > 0)
                    hayRegistros = true;

                // The grouped records and the shared listado are handed over together with all
                // flags, the widened bounds and the period label.
                CalculateNominasDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictNominas, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, imprimirCalendarioPersonalizado);
            }

            if (IncluirFiniquito)
            {
                // Same filter as the payroll section, applied to settlement receipts.
                var finiquitos = RepositoryFactory.GetAll<ReciboFiniquito>()
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null 
                    && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .OrderBy(x => x.FechaInicio);

                Dictionary<int, List<ReciboFiniquito>> dictFiniquitos = finiquitos.GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (dictFiniquitos != null && dictFiniquitos.Values != null && dictFiniquitos.Values.ToList().Count > 0)
                    hayRegistros = true;

                CalculateFiniquitosDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictFiniquitos, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, imprimirCalendarioPersonalizado);
            }

            if (IncluirPagaExtra)
            {
                // Same filter again, applied to extra payment receipts.
                var pagas = RepositoryFactory.GetAll<ReciboPagaExtra>()
                    .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null
                    && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .OrderBy(x => x.FechaInicio);

                Dictionary<int, List<ReciboPagaExtra>> dictPagas = pagas.GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (dictPagas != null && dictPagas.Values != null && dictPagas.Values.ToList().Count > 0)
                    hayRegistros = true;

                CalculatePagasDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictPagas, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, imprimirCalendarioPersonalizado);
            }

            if (IncluirAtrasoCalculado)
            {
                // A DatosAtraso is selected when any one of its Atraso entries lies inside the
                // range, together with the worker and centre conditions.
                var datosAtrasoQuery = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Atrasos.Any(y => y.FechaInicio >= fechaInicio && y.FechaFin <= fechaFin) && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id));
                // Materialized so the same list can both feed the grouping and be passed to
                // CalculateAtrasoDetalle.
                var datosAtrasoList = datosAtrasoQuery.ToList();
                // Flattens every Atraso of the selected records. Entries whose own dates fall
                // outside the range are included whenever a sibling entry matched. They are
                // ordered by start date and grouped by company id.
                Dictionary<int, List<Atraso>> dictAtrasos = datosAtrasoList.SelectMany(x => x.Atrasos).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (dictAtrasos != null && dictAtrasos.Values != null && dictAtrasos.Values.ToList().Count > 0)
                    hayRegistros = true;

                // Receives the materialized DatosAtraso list and false as the final argument; the
                // bonus sections pass true instead.
                CalculateAtrasoDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictAtrasos, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, datosAtrasoList, imprimirCalendarioPersonalizado, false);
            }

            if (IncluirAtrasoDevengado)
            {
                // Arrears by accrual: the DatosAtraso is selected by its PeriodoDevengo within the
                // range instead of by its Atraso dates.
                var datosAtrasoQuery = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.PeriodoDevengo >= fechaInicio && x.PeriodoDevengo <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id));
                var datosAtrasoList = datosAtrasoQuery.ToList();
                Dictionary<int, List<Atraso>> dictAtrasos = datosAtrasoList.SelectMany(x => x.Atrasos).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (dictAtrasos != null && dictAtrasos.Values != null && dictAtrasos.Values.ToList().Count > 0)
                    hayRegistros = true;

                // When both arrears options are on, CalculateAtrasoDetalle runs once per option
                // against the same listado.
                CalculateAtrasoDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictAtrasos, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, datosAtrasoList, imprimirCalendarioPersonalizado, false);
            }

            if (IncluirLiquidacionCalculado)
            {
                // Liquidation headers are chosen only by their compensation window lying inside
                // the range and are materialized. Worker and centre checks are applied afterwards,
                // per Liquidacion.
                var liquidacionList = RepositoryFactory.GetAll<DatosLiquidacion>().Where(d => d.FechaCompensacionDesde >= fechaInicio && d.FechaCompensacionHasta <= fechaFin).ToList();
                // In memory, each Liquidacion must itself lie inside the range and match the
                // worker and centre lists before being grouped by company id.
                Dictionary<int, List<Liquidacion>> dictLiquidacion = liquidacionList.SelectMany(d => d.Liquidaciones).Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (dictLiquidacion != null && dictLiquidacion.Values != null && dictLiquidacion.Values.ToList().Count > 0)
                    hayRegistros = true;

                CalculateLiquidacionDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictLiquidacion, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, liquidacionList, imprimirCalendarioPersonalizado);
            }

            if (IncluirLiquidacionDevengado)
            {
                // The accrual variant filters at header level: PeriodoDevengo in range, plus the
                // header's worker and centre.
                var liquidacionQuery = RepositoryFactory.GetAll<DatosLiquidacion>().Where(x => x.PeriodoDevengo >= fechaInicio
                && x.PeriodoDevengo <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id));

                var liquidacionList = liquidacionQuery.ToList();
                // Every Liquidacion of a selected header is kept, without a per-entry date check.
                Dictionary<int, List<Liquidacion>> dictLiquidacion = liquidacionList.SelectMany(d => d.Liquidaciones).OrderBy(x => x.FechaInicio).GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());

                if (dictLiquidacion != null && dictLiquidacion.Values != null && dictLiquidacion.Values.ToList().Count > 0)
                    hayRegistros = true;

                CalculateLiquidacionDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictLiquidacion, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, liquidacionList, imprimirCalendarioPersonalizado);
            }

            // Declared outside both bonus branches so the check below sees whichever branch ran.
            // It stays null when neither bonus option is set.
            Dictionary<int, List<Atraso>> dictAtrasosBonus = null;

            // Calculated bonus takes precedence: because of the else-if, the accrual bonus branch
            // is skipped whenever both bonus options are on.
            if (IncluirBonusCalculado)
            {
                // Bonus headers are chosen by compensation window. Their Atraso entries are then
                // filtered individually by dates, worker and centre.
                var atrasoList = RepositoryFactory.GetAll<Bonus>().Where(d => d.FechaCompensacionDesde >= fechaInicio && d.FechaCompensacionHasta <= fechaFin).SelectMany(d => d.Atrasos).Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)).OrderBy(x => x.FechaInicio);

                dictAtrasosBonus = atrasoList.GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                // Passes null instead of a header list, and true as the final argument.
                CalculateAtrasoDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictAtrasosBonus, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, null, imprimirCalendarioPersonalizado, true);
            }
            else if (IncluirBonusDevengado)
            {
                // Accrual variant: the date, worker and centre conditions apply to the Bonus
                // header, and all its Atraso entries are taken.
                var atrasoList = RepositoryFactory.GetAll<Bonus>().Where(x => x.PeriodoDevengo >= fechaInicio
                    && x.PeriodoDevengo <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id)
                    && x.Ficha != null && x.Ficha.DatosIdentificacion != null && x.Ficha.DatosIdentificacion.CentroTrabajo != null
                    && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)).SelectMany(x => x.Atrasos).OrderBy(x => x.FechaInicio);

                dictAtrasosBonus = atrasoList.GroupBy(x => x.Empresa.Id).ToDictionary(x => x.Key, x => x.ToList());
                CalculateAtrasoDetalle(empresas, Centros, trabajadores, IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, SelectedImportesDiasHoras, SelectedTipoSecuencia, PeriodoInicial, PeriodoFinal, listadoPorFichas, fechaInicio, fechaFin, periodo, listado, dictAtrasosBonus, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, null, imprimirCalendarioPersonalizado, true);
            }

            if (dictAtrasosBonus != null && dictAtrasosBonus.Values != null && dictAtrasosBonus.Values.ToList().Count > 0)
                hayRegistros = true;

            #endregion

            #region CALCULOS GLOBALES
            // SelectedTipoSecuencia must have a value here; a null makes .Value throw
            // InvalidOperationException. Sorting happens before the totals row is appended, so
            // that row ends up last.
            OrdenarListado(SelectedTipoSecuencia.Value, listado);
            // Iterates over a snapshot of the values.
            foreach (var item in listado.Values.ToList())
            {
                //Añadimos en la lista de cada dia los totales por centro
                ListadoTrabajadoresDetalleNominaDto totalesCentro = new ListadoTrabajadoresDetalleNominaDto("TOTAL CENTRO");

                //Iniciamos sus conceptos vacios
                foreach (var conceptoEmpresa in item.ListaCSEmpresa.ToList())
                {
                    // The totals row gets one zero-valued concept per company concept, in
                    // ListaCSEmpresa order. This makes position i in the totals match position i
                    // in each worker's concept list.
                    ConceptoDetalleNomina conceptoDetalleNomina = new ConceptoDetalleNomina(conceptoEmpresa.NombreCS, 0, conceptoEmpresa.CodigoCS);
                    totalesCentro.ListaCSTrabajador.Add(conceptoDetalleNomina);
                }

                //Calculamos sus totales
                foreach (var dia in item.Trabajadores)
                {
                    // Totals are matched by position. The index of each worker concept selects the
                    // totals slot, so worker lists must follow the company concept order and be no
                    // longer than it. For example, with company concepts [A, B], worker values
                    // [100, 30] and [200, 40] give totals [300, 70].
                    foreach (var concepto in dia.ListaCSTrabajador)
                    {
                        if(totalesCentro.ListaCSTrabajador[dia.ListaCSTrabajador.IndexOf(concepto)] != null)
                            totalesCentro.ListaCSTrabajador[dia.ListaCSTrabajador.IndexOf(concepto)].Importe += concepto.Importe;
                    }
                }

                // The summed "Coste Diario" is replaced by the mean of the workers' values. For
                // example, 50 and 70 give 60 instead of 120.
                if(totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault() != null)
                {
                    totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Importe = item.Trabajadores.SelectMany(x => x.ListaCSTrabajador.Where(y => y.NombreCS == "Coste Diario")).Select(z => z.Importe).Average();
                }

                // The "Formación Continua" and "Coste TC1" adjustment is made only when monthly
                // payrolls are included.
                if (IncluirNomina)
                {
                    // Any exception here is caught and ignored, so the totals row keeps whatever
                    // values it had reached.
                    try
                    {
                        if (totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault() != null)
                        {
                            // The centre is loaded by item.Centro_Id, and its Variaciones supply
                            // the training bonuses.
                            var variacion = RepositoryFactory.GetById<Centro>(item.Centro_Id) != null ? RepositoryFactory.GetById<Centro>(item.Centro_Id).Variaciones : null;

                            if (variacion != null)
                            {
                                decimal restar = 0;

                                // The summed workers' value is reset to 0. The total is rebuilt
                                // below from the centre's variations only.
                                if (totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault() != null)
                                    totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().Importe = 0;

                                foreach (Variacion item2 in variacion)
                                {
                                    DateTime variacion2 = new DateTime();

                                    try
                                    {
                                        // An Anyo or Mes outside DateTime's valid range throws.
                                        // That variation is logged and skipped instead of stopping
                                        // the loop.
                                        variacion2 = new DateTime(item2.Anyo, item2.Mes, 1).StartOfMonth();
                                    }
                                    catch (Exception ex)
                                    {
                                        LoggerManager.GetLogger<ListadoService>().Error(string.Format("Fallo con la variación id = {0} anyo = {1} mes = {2}", item2.Id.ToString(), item2.Anyo.ToString(), item2.Mes.ToString()));
                                        continue;
                                    }

                                    // Compared with the widened month range, so a variation
                                    // dated to the 1st of any month in the period falls inside.
                                    if (variacion2.Ticks >= fechaInicio.Ticks && variacion2.Ticks <= fechaFin.Ticks)
                                    {
                                        // Each bonus in range is added to the totals row, and the
                                        // same amount is added to restar. A missing bonus counts
                                        // as 0.
                                        totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().Importe += item2.BonificacionFormacionContinua.HasValue ? item2.BonificacionFormacionContinua.Value : 0;
                                        restar += item2.BonificacionFormacionContinua.HasValue ? item2.BonificacionFormacionContinua.Value : 0;
                                    }
                                }          

                                // Sum of every worker's own "Formación Continua" value, taken
                                // independently of the totals row that was just rebuilt.
                                decimal totalFromacionConiua = item.Trabajadores.SelectMany(x => x.ListaCSTrabajador.Where(y => y.NombreCS == "Formación Continua")).Sum(z => z.Importe);

                                // For example, workers summing 120 with bonuses of 20 give a
                                // "Formación Continua" total of 20, and 100 is added to "Coste
                                // TC1".
                                decimal costeTC1 = totalFromacionConiua - restar;

                                var conceptoTC1 = totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault();
                                if (conceptoTC1 != null)
                                    conceptoTC1.Importe += costeTC1;
                            }
                        }
                    }
                    catch(Exception ex)
                    {

                    }
                }
                ConceptoDetalleNomina conceptoIrpf = null;

                // A summed percentage is not kept: the totals row shows 0 for this concept.
                if ((conceptoIrpf = totalesCentro.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault()) != null)
                {
                    conceptoIrpf.Importe = 0;
                }

                // Added after sorting, so the totals row is the last worker in each entry.
                item.Trabajadores.Add(totalesCentro);
            }


            #endregion


            #region LIMPIEZA TRABAJADORES SIN DATOS

            // Keys are gathered first and removed after the loop, because removing while indexing
            // the values would shift the positions.
            List<String> listaACeros = new List<String>();

            for (int i = 0; i < listado.Values.Count; i++)
            {
                var miItemDia = listado.Values.ToList()[i];

                // Both cleanups run before the emptiness check, so an entry is judged only on what
                // survives them.
                miItemDia.EliminarLineasVacias();
                miItemDia.EliminarTrabajadoresSinDatos();

                if(miItemDia.Trabajadores == null || miItemDia.Trabajadores.Count == 0)
                {
                    // Keys.ToList()[i] belongs to Values.ToList()[i], since a Dictionary
                    // enumerates its keys and values in the same order.
                    string nombreDia = listado.Keys.ToList()[i];
                    listaACeros.Add(nombreDia);                    
                }
            }

            foreach (var dia in listaACeros)
            {
                string nombreDia = dia;
                listado.Remove(nombreDia);
            }

            #endregion

            // The remaining entries, the "Detalle" label, the worker list and the flags go to
            // AnyadirTotalEmpresa. Its list is returned unchanged.
            IList<ListadoDetalleNominaDto> resultado = AnyadirTotalEmpresa(listado.Values.ToList(), "Detalle", trabajadores.ToList(), IncluirNomina, IncluirPagaExtra, IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado, PeriodoInicial, PeriodoFinal, imprimirSoloTotales, IncluirBonusCalculado, IncluirBonusDevengado, IncluirLiquidacionCalculado, IncluirLiquidacionDevengado, imprimirCalendarioPersonalizado);

            return resultado;
        }

    }
}
