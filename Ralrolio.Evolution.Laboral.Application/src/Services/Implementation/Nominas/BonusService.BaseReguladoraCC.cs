/*
 * Works out a daily common-contingency contribution base from the pay in a period before an
 * incident date. The period comes from ObtenerPeriodoBRDIncidencia, the payrolls come from
 * NominasService, and the arrears and segments come from RepositoryFactory queries. Each source
 * becomes a daily rate: its BCC divided by the natural contributed days that
 * GetDiasNaturalesCotizadosMesesCalculados returns. The payroll rate is only added when at least
 * one arrears rate or hourly segment rate is positive, so payrolls on their own give 0.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using FluentValidation;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using System.Xml.Serialization;
using System.Xml;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using XmlDocument = System.Xml.XmlDocument;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService: ComplementariaService<Bonus, BonusDto>, IBonusService
    {
        /// <summary>
        /// fechaIncidencia, numMeses and ficha only choose the period. The bonus supplies the
        /// worker Id for every query, plus its own Atrasos.
        /// </summary>
        private decimal ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCC(DateTime fechaIncidencia, int numMeses, Ficha ficha, Trabajador trabajador, BonusDto bonus)
        {
            var baseReguladoraSueldoAntesDeLaBaja = 0M;

            DateTime inicioMesAnterioALaIncidencia;
            DateTime finMesAnteriorALaIncidencia;
            // Both period bounds come back as out parameters, and every filter below uses them.
            ObtenerPeriodoBRDIncidencia(fechaIncidencia, numMeses, ficha, out inicioMesAnterioALaIncidencia, 
                    out finMesAnteriorALaIncidencia);
            var nominasMesAnterior = NominasService.ObtenerNominasEntityDelPeriodo(inicioMesAnterioALaIncidencia, finMesAnteriorALaIncidencia, trabajador.Id).ToList();
            // Without payrolls in the period nothing else is queried, and the result stays 0.
            if (nominasMesAnterior.Any())
            {
                // Keeps stored arrears of the worker from either year the period touches, leaving
                // out the record whose Id equals the bonus Id. A line counts if its dates overlap
                // the period at any point.
                var atrasosSueldosMesAnterior = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == bonus.Trabajador.Id && (x.Ejercicio == inicioMesAnterioALaIncidencia.Year 
                    || x.Ejercicio == finMesAnteriorALaIncidencia.Year) && x.Id != bonus.Id).SelectMany(x => x.Atrasos)
                    .Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia).ToList();
                // An arrears line of this bonus counts only when its calculation starts inside the
                // period; overlapping the period is not enough.
                var atrasosSueldosActuales = bonus.Atrasos.Where(x => x.Calculo.FechaInicio <= finMesAnteriorALaIncidencia
                     && x.Calculo.FechaInicio >= inicioMesAnterioALaIncidencia).Select(x => x.Calculo).ToList();
                AsegurarFichas(atrasosSueldosActuales);
                // Keeps arrears of the worker's bonuses accrued in either year. A line must lie
                // wholly between the period start and the incident date itself, not the period
                // end.
                var atrasosPagadosAlMismoTiempo = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == bonus.Trabajador.Id 
                    && (x.PeriodoDevengo.Year == inicioMesAnterioALaIncidencia.Year || x.PeriodoDevengo.Year == finMesAnteriorALaIncidencia.Year))
                    .SelectMany(x => x.Atrasos).Where(x => x.FechaInicio >= inicioMesAnterioALaIncidencia && x.FechaFin <= fechaIncidencia).ToList();
                // Keeps segments that overlap the period and have the complementary settlement
                // type, comparing both enum values as ints.
                var tramosMesMesAnterior = RepositoryFactory.GetAll<Domain.Entities.Tramos.Tramo>().Where(x => x.Trabajador.Id == bonus.Trabajador.Id && x.FechaInicio <= finMesAnteriorALaIncidencia
                    && x.FechaFin >= inicioMesAnterioALaIncidencia && (int)x.TipoLiquidacion == (int)TipoLiquidacionEnum.Complementaria).ToList();

                var bccMensualMesAnterior = 0M;
                var bccAtrasoMesAnterior = 0M;
                var bccAtrasoActual = 0M;
                var bccAtrasoMismoDevengo = 0M;
                var bccIt = 0M;

                // Each arrears group sums BCCEnAlta and BCCIncapacidadTemporal, with Safe on each,
                // and divides by the group's natural days. A group with no lines or zero days
                // keeps a rate of 0, so there is never a division by zero. For example, 620 over
                // 31 days gives 20.
                var diasNaturalesMesAnterior = GetDiasNaturalesCotizadosMesesCalculados(atrasosSueldosMesAnterior, ficha);
                if (atrasosSueldosMesAnterior.Any() && diasNaturalesMesAnterior > 0)
                    bccAtrasoMesAnterior = (atrasosSueldosMesAnterior.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe()))/diasNaturalesMesAnterior;

                var diasNaturalesSueldoActual = GetDiasNaturalesCotizadosMesesCalculados(atrasosSueldosActuales, ficha);
                if (atrasosSueldosActuales.Any() && diasNaturalesSueldoActual > 0)
                    bccAtrasoActual = (atrasosSueldosActuales.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe()))/diasNaturalesSueldoActual;

                var diasNaturalesMismoDevengo = GetDiasNaturalesCotizadosMesesCalculados(atrasosPagadosAlMismoTiempo, ficha);
                if (atrasosPagadosAlMismoTiempo.Any() && diasNaturalesMismoDevengo > 0)
                    bccAtrasoMismoDevengo = atrasosPagadosAlMismoTiempo.Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe())/diasNaturalesMismoDevengo;

                // Hourly segments whose contributed days add up to 0 give no daily rate, as in the
                // professional base. For example, BCC 300 over 10 days gives a daily rate of 30.
                if (tramosMesMesAnterior.Any() && tramosMesMesAnterior.Any(x => x.TipoTramo == TipoTramoEnum.Horas) &&
                    tramosMesMesAnterior.Where(x => x.TipoTramo == TipoTramoEnum.Horas).Sum(x => x.DiasCotizados).Safe() > 0)
                    bccIt = tramosMesMesAnterior.Where(x => x.TipoTramo == TipoTramoEnum.Horas).Sum(x => x.BCC).Safe()
                        /tramosMesMesAnterior.Where(x => x.TipoTramo == TipoTramoEnum.Horas).Sum(x => x.DiasCotizados).Safe();

                // This is the only place the payroll daily rate is worked out, so it depends on
                // some arrears or hourly data being present.
                if (bccAtrasoMesAnterior > 0 || bccAtrasoActual > 0 || bccAtrasoMismoDevengo > 0 || bccIt > 0)
                {
                    // If the payrolls give zero days, the payroll rate stays 0 while the other
                    // rates still count.
                    var diasCotizadosMesesAnteriores = GetDiasNaturalesCotizadosMesesCalculados(nominasMesAnterior, ficha);
                    if (diasCotizadosMesesAnteriores > 0)
                        bccMensualMesAnterior = nominasMesAnterior.Sum(x => x.BCC) / diasCotizadosMesesAnteriores;
                    // Every rate is rounded with Redondear except bccAtrasoActual, which is added
                    // as computed. For example, 50 + 20 + 5 + 0 + 0 gives 75.
                    baseReguladoraSueldoAntesDeLaBaja = bccMensualMesAnterior.Redondear() + bccAtrasoMesAnterior.Redondear() + bccAtrasoActual +
                            bccAtrasoMismoDevengo.Redondear() + bccIt.Redondear();
                }

            }
            // Returns 0 when there are no payrolls or the positive-rate check fails.
            return baseReguladoraSueldoAntesDeLaBaja;
        }
    }
}
