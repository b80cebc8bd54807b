/*
 * Works out a daily contribution base for the period before an incidence date from the worker's
 * payrolls and several kinds of arrears. ObtenerPeriodoBRDIncidencia fixes the period, then
 * payrolls, stored arrears, arrears in the current document, bonus arrears and tramos are each
 * loaded for it. Each source is turned into a BCC-per-day average. The payroll average only counts
 * when at least one arrears average is positive.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using AutoMapper;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        /// <summary>
        /// Returns 0 when the period has no payrolls, or when none of the four arrears averages is
        /// above zero. Otherwise it returns the payroll daily base plus the arrears daily bases.
        /// </summary>
        private decimal ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCC(DateTime fechaIncidencia, int numMeses, Ficha ficha, Trabajador trabajador, DatosAtrasoDto datosAtraso)
        {
            decimal baseReguladoraSueldosAnterioresAlInicioDeLaBajaCC = 0;
            
            DateTime inicioMesAnterioALaIncidencia;
            DateTime finMesAnteriorALaIncidencia;

            // Fills both period bounds through out parameters, from the incidence date, the month
            // count and the ficha. Every query below filters on these two dates.
            ObtenerPeriodoBRDIncidencia(fechaIncidencia, numMeses, ficha, out inicioMesAnterioALaIncidencia, out finMesAnteriorALaIncidencia);

            // Payrolls of the worker inside the period. If this list is empty, no arrears are
            // queried and the method returns 0.
            var nominasMesAnterior = NominasService.ObtenerNominasEntityDelPeriodo(inicioMesAnterioALaIncidencia, finMesAnteriorALaIncidencia, trabajador.Id).ToList();

            if (nominasMesAnterior.Any())
            {
                // Arrears from other saved DatosAtraso records of the same worker, with the
                // current one left out by Id. A record is kept when its exercise matches either
                // bound's year. Its lines are then flattened and kept only when they overlap the
                // period.
                var atrasos = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id &&
                                                                                 (x.Ejercicio == inicioMesAnterioALaIncidencia.Year || x.Ejercicio == finMesAnteriorALaIncidencia.Year) && x.Id != datosAtraso.Id)
                                                                     .SelectMany(x => x.Atrasos)
                                                                     .Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).ToList();

                // Arrears held in the document being processed, selected by the start date of
                // their Calculo falling inside the period. Only the Calculo objects are kept.
                var atrasosMesAnterior = datosAtraso.Atrasos
                                                    .Where(x => x.Calculo.FechaInicio >= inicioMesAnterioALaIncidencia && x.Calculo.FechaInicio <= finMesAnteriorALaIncidencia)
                                                    .ToList()
                                                    .Select(x => x.Calculo).ToList();

                // Runs on these calculations before the day count below uses them together with
                // the ficha.
                AsegurarFichas(atrasosMesAnterior);

                // Bonus arrears must start on or after the period start and end on or before the
                // incidence date itself, not the period end. Lines that merely overlap the period
                // are therefore left out here.
                var bonosDeEjercicio = RepositoryFactory.GetAll<Bonus>()
                                                        .Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id &&
                                                                    (x.PeriodoDevengo.Year == inicioMesAnterioALaIncidencia.Year || x.PeriodoDevengo.Year == finMesAnteriorALaIncidencia.Year))
                                                        .SelectMany(x => x.Atrasos)
                                                        .Where(x => x.FechaInicio >= inicioMesAnterioALaIncidencia && x.FechaFin <= fechaIncidencia).ToList();

                // Only tramos of liquidation type InicioSuspensionTemporalEmpresa that overlap the
                // period are loaded.
                var tramosMesAnterior = RepositoryFactory.GetAll<Tramo>()
                                                         .Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id &&
                                                                     x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia &&
                                                                     x.TipoLiquidacion == TipoLiquidacionEnum.InicioSuspensionTemporalEmpresa)
                                                         .ToList();
                
                decimal baseAtrasoInicioDeSuspensionEmpresa = 0;
                decimal baseAtrasoInicioSuspensionVacaciones = 0;
                decimal baseAtrasoFinContrato = 0;
                decimal baseAtrasoRegularizacionMes = 0;

                // The same day-count variable is reused for each source. Each division below runs
                // only when its list is non-empty and its day count is positive, so a zero count
                // never divides.
                var diasCotizadosAtrasosDelUltimoMes = GetDiasNaturalesCotizadosMesesCalculados(atrasos, ficha);

                if (atrasos.Any() && diasCotizadosAtrasosDelUltimoMes > 0)
                {
                    // BCCEnAlta and BCCIncapacidadTemporal are each passed through Safe before
                    // adding. For example, 300 over 30 days gives 10 per day.
                    baseAtrasoInicioDeSuspensionEmpresa = atrasos.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe()) / diasCotizadosAtrasosDelUltimoMes;
                }

                diasCotizadosAtrasosDelUltimoMes = GetDiasNaturalesCotizadosMesesCalculados(atrasosMesAnterior, ficha);

                if (atrasosMesAnterior.Any() && diasCotizadosAtrasosDelUltimoMes > 0)
                {
                    baseAtrasoInicioSuspensionVacaciones = atrasosMesAnterior.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe()) / diasCotizadosAtrasosDelUltimoMes;
                }

                diasCotizadosAtrasosDelUltimoMes = GetDiasNaturalesCotizadosMesesCalculados(bonosDeEjercicio, ficha);

                if (bonosDeEjercicio.Any() && diasCotizadosAtrasosDelUltimoMes > 0)
                {
                    baseAtrasoFinContrato = bonosDeEjercicio.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe()) / diasCotizadosAtrasosDelUltimoMes;
                }

                // Only Cotizado tramos count, and their summed BCC is divided by their summed
                // DiasCotizados.
                if (tramosMesAnterior.Any() && tramosMesAnterior.Any(x => x.TipoTramo == TipoTramoEnum.Cotizado) &&
                    tramosMesAnterior.Where(x => x.TipoTramo == TipoTramoEnum.Cotizado).Sum(x => x.DiasCotizados).Safe() > 0)
                {
                    baseAtrasoRegularizacionMes = tramosMesAnterior.Where(x => x.TipoTramo == TipoTramoEnum.Cotizado).Sum(x => x.BCC).Safe() /
                                                                  tramosMesAnterior.Where(x => x.TipoTramo == TipoTramoEnum.Cotizado).Sum(x => x.DiasCotizados).Safe();
                }

                // If every arrears average is 0, the payroll base is never added and the result
                // stays 0, even when payrolls exist.
                if (baseAtrasoInicioDeSuspensionEmpresa > 0 || baseAtrasoInicioSuspensionVacaciones > 0 || baseAtrasoFinContrato > 0 || baseAtrasoRegularizacionMes > 0)
                {
                    decimal baseReguladoraNominas = 0;

                    var diasCotizadosNominasDelUltimoMes = GetDiasNaturalesCotizadosMesesCalculados(nominasMesAnterior, ficha);

                    if (diasCotizadosNominasDelUltimoMes > 0)
                    {
                        // Example: payroll BCC totalling 3000 over 30 days gives 100 per day.
                        baseReguladoraNominas = nominasMesAnterior.Sum(x => x.BCC) / diasCotizadosNominasDelUltimoMes;
                    }

                    // Continuing the examples, 100 from payrolls plus 10 from stored arrears gives
                    // 110.
                    baseReguladoraSueldosAnterioresAlInicioDeLaBajaCC = baseReguladoraNominas.Redondear() + baseAtrasoInicioDeSuspensionEmpresa.Redondear() + baseAtrasoInicioSuspensionVacaciones + baseAtrasoFinContrato.Redondear() + baseAtrasoRegularizacionMes.Redondear();
                }
            }

            return baseReguladoraSueldosAnterioresAlInicioDeLaBajaCC;
        }
    }
}
