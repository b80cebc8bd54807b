using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService
    {
        #region Métodos Auxiliares para el BRD y BRC Desempleo
        /// <summary>
        /// Works out a daily regulatory base for the bonus's incident. Each source is turned into
        /// an amount per contributed calendar day, and the per-day figures are then added together.
        /// For example, payslips with a total BCP of 6000 over 180 contributed days give 33.33 per
        /// day.
        /// </summary>
        private decimal ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCP(DateTime fechaIncidencia, int numMeses, Ficha ficha, Trabajador trabajador, BonusDto bonus)
        {
            decimal result = new decimal(0);
            // 1. Obtenemos el periodo de periodoBRD desde el Primer día del mes anterior a la incidencia hasta el último día de 6 meses atrás
            DateTime inicioMesAnterioALaIncidencia, finMesAnteriorALaIncidencia;
            // Fills in the start and end of the period from the incident date and the number of
            // months. Every query below filters on these two dates.
            ObtenerPeriodoBRDIncidencia(fechaIncidencia, numMeses, ficha, out inicioMesAnterioALaIncidencia, out finMesAnteriorALaIncidencia);
            // 2. Obtenemos las nominas que pertenecen a este periodoBRD
            var nominas = NominasService.ObtenerNominasEntityDelPeriodo(inicioMesAnterioALaIncidencia, finMesAnteriorALaIncidencia, trabajador.Id).ToList();
            // With no payslips in the period, the method returns 0. Arrears, the bonus's own
            // arrears and secondary segments are not looked at at all in that case.
            if (nominas.Any())
            {
                // 3. Obtenemos todos los datos de atraso que se aplican a este trabajador en este periodo (solo mira laño, si se quiere ser mas restrictivo habria que mirar también el mes)
                var datosAtrasos = RepositoryFactory
                    .GetAll<DatosAtraso>()
                    .Where(x =>
                            x.Trabajador.Id == bonus.Trabajador.Id &&
                            (x.Ejercicio == inicioMesAnterioALaIncidencia.Year ||
                            x.Ejercicio == finMesAnteriorALaIncidencia.Year) &&
                            x.Id != bonus.Id
                           )
                    .SelectMany(x => x.Atrasos);

                // 4. Obtenemos los datos de atraso que pertencen a este periodoBRD (solo que interesan los que la incidencia cae fuera)
                var atrasosDelAnioAnt = datosAtrasos
                    .Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia &&
                                x.FechaFin >= inicioMesAnterioALaIncidencia)
                    .ToList();
                // Y los atrasos de la propia bonificación
                var atrasosDeLaBonificacion = bonus.Atrasos
                    .Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia &&
                                x.FechaFin >= inicioMesAnterioALaIncidencia)
                    .ToList()
                    .Select(x => x.Calculo)
                    .ToList();
                // Runs on the bonus's own arrear calculations before their contributed days are
                // counted further down.
                AsegurarFichas(atrasosDeLaBonificacion);
                // O tambien los datos q vienen de crear una bonificacion desde un ere
                var bonificacionesDelAnioAnterior = RepositoryFactory
                    .GetAll<Bonus>()
                    .Where(x =>
                            x.Trabajador.Id == bonus.Trabajador.Id &&
                            (x.PeriodoDevengo.Year == inicioMesAnterioALaIncidencia.Year ||
                            x.PeriodoDevengo.Year == finMesAnteriorALaIncidencia.Year) &&
                            x.Id != bonus.Id)
                    .SelectMany(x => x.Atrasos)
                    .Where(x=>x.FechaInicio >= inicioMesAnterioALaIncidencia && x.FechaFin <= fechaIncidencia)
                    .ToList();

                // 5. Obtenemos todos los tramos que caen en este periodoBRD con TipoLiquidacion 4
                var tramos = RepositoryFactory
                    .GetAll<Tramo>()
                    .Where(x => x.Trabajador.Id == bonus.Trabajador.Id &&
                                x.FechaInicio <= finMesAnteriorALaIncidencia &&
                                x.FechaFin >= inicioMesAnterioALaIncidencia &&
                                (int)x.TipoLiquidacion == 4)
                    .ToList();

                // These accumulators start at zero, so a source with no matching records adds
                // nothing to the final sum.
                decimal cp = 0;
                decimal itBaseReguladoraMensual = 0;
                decimal itBaseReguladoraMensualAtraso = 0;
                decimal itBaseReguladoraMensualBonificacion = 0;
                decimal mismaEmpresa = 0;

                // Each day count is checked for being greater than zero before it is used. A
                // source with no contributed days keeps its component at 0 instead of being
                // divided by zero.
                decimal diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(atrasosDelAnioAnt, ficha);

                // 5. Si la incidencia es IT obtenemos el total de la base reguladora de dichas nominas.
                if (atrasosDelAnioAnt.Any() && diasNaturalesCotizados > 0)
                    itBaseReguladoraMensual = atrasosDelAnioAnt.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe()) 
                        / GetDiasNaturalesCotizadosMesesCalculados(atrasosDelAnioAnt, ficha);

                // The same variable is reused for each source. It holds only the days of the
                // source that is about to be divided.
                diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(atrasosDeLaBonificacion, ficha);

                if (atrasosDeLaBonificacion.Any() && diasNaturalesCotizados > 0)
                    itBaseReguladoraMensualAtraso = atrasosDeLaBonificacion.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe())
                        / GetDiasNaturalesCotizadosMesesCalculados(atrasosDeLaBonificacion, ficha);

                // The bonus arrears found here are filtered differently from those above. They
                // must start on or after the period start and end no later than the incident date,
                // rather than just overlapping the period.
                diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(bonificacionesDelAnioAnterior, ficha);

                if (bonificacionesDelAnioAnterior.Any() && diasNaturalesCotizados > 0)
                    itBaseReguladoraMensualBonificacion = bonificacionesDelAnioAnterior.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe())
                        / GetDiasNaturalesCotizadosMesesCalculados(bonificacionesDelAnioAnterior, ficha);

                // 6.Si es tramo obtenemos la base reguladora dividida por dias cotizados
                if (tramos.Any() && tramos.Any(x => x.TipoTramo == TipoTramoEnum.Secundario) &&
                    tramos.Where(x => x.TipoTramo == TipoTramoEnum.Secundario).Sum(x => x.DiasCotizados).Safe() > 0)
                    mismaEmpresa = tramos
                        .Where(x => x.TipoTramo == TipoTramoEnum.Secundario)
                        .Sum(x => x.BCP).Safe() / tramos.Where(x => x.TipoTramo == TipoTramoEnum.Secundario)
                        .Sum(x => x.DiasCotizados).Safe();

                // 7. Si alguna de las anteriores tiene base, calculamos también la base reguladora de las nóminas del periodo.
                if (itBaseReguladoraMensual > 0 || itBaseReguladoraMensualAtraso > 0 || itBaseReguladoraMensualBonificacion > 0  || mismaEmpresa > 0)
                {
                    // Days are counted over the payslips of the period, with the same rule used
                    // for the arrears.
                    diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(nominas, ficha);

                    // When the payslips give zero contributed days, cp stays 0 and only the other
                    // components make up the result.
                    if (diasNaturalesCotizados > 0)
                        cp = nominas.Sum(x => x.BCP) / GetDiasNaturalesCotizadosMesesCalculados(nominas, ficha);

                    // 8.Finalmente, sumamos las bases reguladoras.
                    result = cp.Redondear() + itBaseReguladoraMensual.Redondear() + itBaseReguladoraMensualAtraso + itBaseReguladoraMensualBonificacion.Redondear() + mismaEmpresa.Redondear();
                }
            }
            // The result is 0 in every case where neither branch above produced a base.
            return result;
        }
        #endregion
    }
}
