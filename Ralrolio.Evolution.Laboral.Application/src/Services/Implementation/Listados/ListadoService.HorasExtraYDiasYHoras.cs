/*
 * Builds two listings for a period from a list of workers. The first sums each worker's overtime
 * per month from the monthly variations on the contract records that overlap the period. It groups
 * those rows by consecutive runs of company and centre. The second turns each worker's payrolls in
 * the period into rows and adds per-worker totals and a final company total. Both walk the
 * caller's worker list in the order given and load entities through RepositoryFactory. Rows after
 * a worker's first one have the name blanked, so each worker is named once.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region IRepositoryFactory 


        #endregion

        /// <summary>
        /// Returns one overtime group with a row per worker and month whose summed hours are above
        /// zero. Months with no overtime produce no row.
        /// </summary>
        public ListadoHorasExtraDto ObtenerListadoHorasExtra(IList<TrabajadorListadoDto> trabajadores, DateTime periodoIni, DateTime periodoFin)
        {
            var resultados = new List<ListadoHorasExtraDto>();
            int anyoIni = periodoIni.Year;
            int anyoFin = periodoFin.Year;
            int mesIni = periodoIni.Month;
            int mesFin = periodoFin.Month;

            // actual is the group being filled. primerTrabajador is reset for each worker and
            // becomes true once that worker has a row, so later rows leave name and NIF empty.
            ListadoHorasExtraDto actual = null;
            bool primerTrabajador = false;
            foreach (TrabajadorListadoDto trabajador in trabajadores)
            {
                primerTrabajador = false;
                // A new group starts whenever any of the four company or centre fields differs
                // from the current group. The input must therefore be ordered so that each company
                // and centre comes in one run, or it is split into several groups.
                if (actual == null || !actual.EmpresaNombre.Equals(trabajador.NombreEmpresa) ||
                    !actual.EmpresaCodigo.Equals(trabajador.CodigoEmpresa) ||
                    !actual.CentroCodigo.Equals(trabajador.CodigoCentro) ||
                    !actual.CentroNombre.Equals(trabajador.NombreCentro))
                {
                    if (actual != null)
                        resultados.Add(actual);
                    actual = new ListadoHorasExtraDto(trabajador.CodigoEmpresa, trabajador.NombreEmpresa, trabajador.CodigoCentro, trabajador.NombreCentro);
                }

                // Single throws unless exactly one worker entity has this Id.
                var trabajadorEntity =
                    this.RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id == trabajador.Id).Single();

                // Keeps the contract records whose dates overlap the period: hired on or before
                // periodoFin, and either still active or ended on or after periodoIni.
                var fichas = trabajadorEntity.Fichas.Where(f => f.DatosContrato.FechaAlta <= periodoFin
                    && (f.DatosContrato.FechaBaja == null || f.DatosContrato.FechaBaja.Value >= periodoIni));

                // Picks year and month pairs inside the period. For November 2022 to February 2023
                // this keeps months 11–12 of 2022 and months 1–2 of 2023.
                IList<VariacionBase> variaciones = fichas.SelectMany(f => f.Variaciones.Where(v => v.Anyo >= anyoIni && v.Anyo <= anyoFin
                    && (v.Anyo == anyoIni ? v.Mes >= mesIni : true)
                    && (v.Anyo == anyoFin ? v.Mes <= mesFin : true)))
                    .ToList();
                // The lambda is built once per worker but captures the single for variable
                // actualFecha, so on each pass it filters by the month currently being visited.
                Func<VariacionBase, bool> wherePeriodo = null;
                // Visits each month from periodoIni up to and including periodoFin's month. For 15
                // Jan to 10 Mar it visits Jan, Feb and Mar, then stops when it reaches April. Only
                // month and year are compared, so the day AddMonths carries along does not matter.
                for (var actualFecha = periodoIni; actualFecha.Month != periodoFin.AddMonths(1).Month
                            || actualFecha.Year != periodoFin.AddMonths(1).Year;
                    actualFecha = actualFecha.AddMonths(1))
                {
                    if (wherePeriodo == null)
                        wherePeriodo = v => v.Anyo == actualFecha.Year && v.Mes == actualFecha.Month;
                    var variacionesMes = variaciones.Where(wherePeriodo).ToList();
                    decimal horasExtra = 0;
                    foreach (var variacion in variacionesMes)
                    {
                        VariacionDiaYHora variacionDiaYHora = variacion as VariacionDiaYHora;
                        if (variacionDiaYHora != null
                            && (variacionDiaYHora.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo1
                            || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.HorasExtraNormalesTipo2
                            || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo1
                            || variacionDiaYHora.Tipo == TipoDiaYHoraEnum.HorasExtraEstructuralesTipo2))
                        {
                            // Only the four overtime day-and-hour types add their TotalHoras.
                            horasExtra = horasExtra + variacionDiaYHora.TotalHoras;
                        }
                        VariacionConceptoSalarialTrabajador variacionConceptoSalarialTrabajador = variacion as VariacionConceptoSalarialTrabajador;
                        if (variacionConceptoSalarialTrabajador != null)
                        {
                            if (variacionConceptoSalarialTrabajador.Clave.HasValue && variacionConceptoSalarialTrabajador.Concepto != null)
                            {
                                // Salary-concept variations add their Unidades when the key is one
                                // of the two hour keys and the concept code is not one of 16 to
                                // 19. Both the key and the concept must be present.
                                if ((variacionConceptoSalarialTrabajador.Clave.Value == ClaveCalculoConceptoSalarial.HorasComplementarias
                                    || variacionConceptoSalarialTrabajador.Clave.Value == ClaveCalculoConceptoSalarial.HorasExtrasFijas)
                                    && (variacionConceptoSalarialTrabajador.Concepto.Codigo != 16
                                    && variacionConceptoSalarialTrabajador.Concepto.Codigo != 17
                                    && variacionConceptoSalarialTrabajador.Concepto.Codigo != 18
                                    && variacionConceptoSalarialTrabajador.Concepto.Codigo != 19))
                                {
                                    horasExtra = horasExtra + variacionConceptoSalarialTrabajador.Unidades;
                                }
                            }
                        }
                    }
                    if (horasExtra > 0)
                    {
                        var trab = new ListadoHorasExtraTrabajadorDto();
                        trab.Trabajador = primerTrabajador ? String.Empty : trabajador.NombreTrabajador;
                        trab.Nif = primerTrabajador ? String.Empty : trabajador.NifCif;
                        trab.HorasExtra = horasExtra;
                        trab.Anyo = actualFecha.Year;
                        trab.Mes = actualFecha.Month;
                        actual.Trabajadores.Add(trab);
                        primerTrabajador = true;
                    }
                }

            }
            if (actual != null)
                resultados.Add(actual);
            // Only the first group collected is returned. It is null when the worker list is
            // empty.
            var actual1 = resultados.FirstOrDefault();
            return actual1;

        }

        public IList<ListadoDiasYHorasDto> GetListadoDiasYHoras(IList<TrabajadorListadoDto> trabajadoresCentro, DateTime periodoInicial, DateTime periodoFinal, TipoListadoDiasYHorasEnum selectedTipoListadoDiasYHoras)
        {
            // Widens the period to whole months. For 20 Mar to 5 May the range becomes 1 Mar to
            // the last day of May, found by taking 1 May, adding one month and subtracting one
            // day.
            DateTime fechaInicio = new DateTime(periodoInicial.Year, periodoInicial.Month, 1).StartOfDay();
            DateTime fechaFin = new DateTime(periodoFinal.Year, periodoFinal.Month, 1)
                .AddMonths(1).AddDays(-1)
                .EndOfDay();

            var listadoDiasYHoras = new List<ListadoDiasYHorasDto>();
            var listadoDiasYHorasPorTrabajador = new List<ListadoDiasYHorasDto>();
            var resultadosTotales = new List<ListadoDiasYHorasDto>();
            foreach (var trabajador in trabajadoresCentro)
            {

                // Loads the payrolls of this worker whose start date falls inside the widened
                // range.
                var lstNomina = RepositoryFactory.GetAll<Nomina>().Where(x => x.Trabajador.Id == trabajador.Id && x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin).ToList(); //obtenemos las nominas, que son sueldos
                int numeroNomina = 0;

                foreach (var nomina in lstNomina)
                {
                    var listadoDiasYHorasDto = new ListadoDiasYHorasDto(nomina.DatosCalculoNomina);

                    // Only the worker's first payroll row keeps the name.
                    if (numeroNomina > 0)
                        listadoDiasYHorasDto.NombreTrabajador = String.Empty;

                    listadoDiasYHorasPorTrabajador.Add(listadoDiasYHorasDto);
                    numeroNomina++;
                }

                // With MostrarTodo, the payroll rows are replaced by one total row carrying the
                // worker's name. That total is held in listadoDiasYHoras.
                if (selectedTipoListadoDiasYHoras == TipoListadoDiasYHorasEnum.MostrarTodo)
                {
                    if (listadoDiasYHorasPorTrabajador.Count > 0)
                    {
                        var listadoDiasYHorasDto = new ListadoDiasYHorasDto(listadoDiasYHorasPorTrabajador, trabajador.NombreTrabajador, "Total", true, false);
                        listadoDiasYHorasPorTrabajador.Clear();
                        listadoDiasYHoras.Add(listadoDiasYHorasDto);
                    }
                }
                else
                {
                    // Otherwise the payroll rows stay, followed by a total row with an empty name.
                    if (listadoDiasYHorasPorTrabajador.Count > 0)
                    {
                        var listadoDiasYHorasDto = new ListadoDiasYHorasDto(listadoDiasYHorasPorTrabajador, String.Empty, "Total", true, false);
                        listadoDiasYHorasPorTrabajador.Add(listadoDiasYHorasDto);
                    }
                }

                // Per worker, any total held in listadoDiasYHoras is appended first, then any
                // remaining payroll rows. Both lists are cleared so the next worker starts empty.
                if (listadoDiasYHoras.Count > 0)
                    resultadosTotales.AddRange(listadoDiasYHoras);

                listadoDiasYHoras.Clear();

                if (listadoDiasYHorasPorTrabajador.Count > 0)
                    resultadosTotales.AddRange(listadoDiasYHorasPorTrabajador);

                listadoDiasYHorasPorTrabajador.Clear();

            }

            if (resultadosTotales.Count > 0)
            {
                // The company total is built from every row accumulated so far, including the
                // per-worker total rows, and is appended last.
                var ldt = new ListadoDiasYHorasDto(resultadosTotales, "Total Empresa", String.Empty, false, true);
                resultadosTotales.Add(ldt);
            }

            // If no worker has a payroll in the range, the result is an empty list with no company
            // total.
            return resultadosTotales;
        }
    }
}
