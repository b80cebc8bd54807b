/*
 * Computes a daily contribution base for the months before an incidence date, as one part of
 * DatosAtrasoService. The period comes from ObtenerPeriodoBRDIncidencia, and the payrolls found in
 * it decide whether anything is computed at all. Four averages are then built, each a base sum
 * over a day count: from other arrears records, from the current record's temporary-disability
 * calculations, from bonus arrears and from qualifying tramos. Only when one of them is positive
 * is the payroll daily average added, and the sum of the five is returned.
 */
#region Using Directives
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Core.Application.Interfaces;
using FluentValidation;
#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        /// <summary>
        /// Returns zero when the period has no payrolls, or when none of the four extra averages is
        /// positive. numMeses and ficha are only passed on to the period lookup and to the day
        /// counts.
        /// </summary>
        private decimal ObtenerBaseReguladoraSueldosAnterioresAlInicioDeLaBajaCP(DateTime fechaIncidencia, int numMeses, Ficha ficha, Trabajador trabajador, DatosAtrasoDto datosAtraso)
        {
            decimal BRDHastaInicioBaja = 0;
            DateTime inicioMesAnterioALaIncidencia;
            DateTime finMesAnteriorALaIncidencia;
            // The helper fills both bounds, and every query below filters on them. The year
            // filters test both bounds' years, so a period that crosses a year change still finds
            // records from each year.
            ObtenerPeriodoBRDIncidencia(fechaIncidencia, numMeses, ficha, out inicioMesAnterioALaIncidencia, out finMesAnteriorALaIncidencia);

            var nominasPeriodo = NominasService.ObtenerNominasEntityDelPeriodo(inicioMesAnterioALaIncidencia, finMesAnteriorALaIncidencia, trabajador.Id).ToList();

            if (nominasPeriodo.Any())
            {
                // Takes arrears from the same worker's other records whose dates overlap the
                // period. The current record is excluded by Id because its own lines are handled
                // separately below.
                IList<Atraso> atrasosPeriodo = RepositoryFactory.GetAll<DatosAtraso>()
                    .Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id
                                && (x.Ejercicio == inicioMesAnterioALaIncidencia.Year || x.Ejercicio == finMesAnteriorALaIncidencia.Year)
                                && x.Id != datosAtraso.Id)
                    .SelectMany(x => x.Atrasos)
                    .Where(x => x.FechaInicio <= finMesAnteriorALaIncidencia && x.FechaFin >= inicioMesAnterioALaIncidencia)
                    .ToList();

                // Keeps the Calculo of the current record's lines only where the
                // temporary-disability flag is exactly true.
                var atrasosEspecialesAIgnorar = datosAtraso.Atrasos
                    .Where(x => (x.Calculo.TieneIncapacidadTemporal == true))
                    .Select(x => x.Calculo)
                    .ToList();
                AsegurarFichas(atrasosEspecialesAIgnorar);

                // Bonus arrears must lie wholly between the period start and the incidence date
                // itself, unlike the overlap test used for the other arrears above.
                IList<Atraso> incidenciasPeriodo = RepositoryFactory.GetAll<Bonus>()
                    .Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id
                                && (x.PeriodoDevengo.Year == inicioMesAnterioALaIncidencia.Year || x.PeriodoDevengo.Year == finMesAnteriorALaIncidencia.Year))
                    .SelectMany(x => x.Atrasos)
                    .Where(x => x.FechaInicio >= inicioMesAnterioALaIncidencia && x.FechaFin <= fechaIncidencia)
                    .ToList();

                // Takes tramos that overlap the period and have settlement type value 4. The
                // régimen type is filtered further down.
                IList<Tramo> tramosEnAlta = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Id == datosAtraso.Trabajador.Id
                                                                                        && x.FechaInicio <= finMesAnteriorALaIncidencia
                                                                                        && x.FechaFin >= inicioMesAnterioALaIncidencia
                                                                                        && ((int)x.TipoLiquidacion) == 4).ToList();

                decimal BCPPartesProrrata = 0;
                decimal BCPatrasosEspeciales = 0;
                decimal BCPVariableNoCotizada = 0;
                decimal BCPEnAlta = 0;

                // Each average is the summed base divided by the natural days contributed for
                // those same items, so a base of 3100 over 31 days gives 100 per day. The division
                // calls the day helper again instead of reusing this variable. The guard keeps the
                // average at zero when the list is empty or the days are zero.
                decimal diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(atrasosPeriodo, ficha);
                if (atrasosPeriodo.Any() && diasNaturalesCotizados > 0)
                    BCPPartesProrrata = atrasosPeriodo.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe()) / GetDiasNaturalesCotizadosMesesCalculados(atrasosPeriodo, ficha);

                // The same calculation is applied to the current record's temporary-disability
                // calculations.
                diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(atrasosEspecialesAIgnorar, ficha);
                if (atrasosEspecialesAIgnorar.Any() && diasNaturalesCotizados > 0)
                    BCPatrasosEspeciales = atrasosEspecialesAIgnorar.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe()) / GetDiasNaturalesCotizadosMesesCalculados(atrasosEspecialesAIgnorar, ficha);

                // The same calculation is applied to the bonus arrears.
                diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(incidenciasPeriodo, ficha);
                // This sum adds BCPEnAlta and BCPIncapacidadTemporal per item.
                if (incidenciasPeriodo.Any() && diasNaturalesCotizados > 0)
                    BCPVariableNoCotizada = incidenciasPeriodo.Sum(x => x.BCPEnAlta.Safe() + x.BCPIncapacidadTemporal.Safe()) / GetDiasNaturalesCotizadosMesesCalculados(incidenciasPeriodo, ficha);

                // Only periods of type REGIMEN_GENERAL_DENTRO_CONSORCIO count, both for the base
                // and for the days; its divisor is days contributed, not calendar days, and it is
                // skipped when those days sum to zero.
                if (tramosEnAlta.Any() && tramosEnAlta.Any(x => x.TipoTramo == TipoTramoEnum.REGIMEN_GENERAL_DENTRO_CONSORCIO)
                    && tramosEnAlta.Where(x => x.TipoTramo == TipoTramoEnum.REGIMEN_GENERAL_DENTRO_CONSORCIO).Sum(x => x.DiasCotizados).Safe() > 0)
                    BCPEnAlta = tramosEnAlta.Where(x => x.TipoTramo == TipoTramoEnum.REGIMEN_GENERAL_DENTRO_CONSORCIO).Sum(x => x.BCP).Safe() / tramosEnAlta.Where(x => x.TipoTramo == TipoTramoEnum.REGIMEN_GENERAL_DENTRO_CONSORCIO).Sum(x => x.DiasCotizados).Safe();

                // If none of the four averages is positive, the result stays zero even though
                // payrolls exist.
                if (BCPPartesProrrata > 0 || BCPatrasosEspeciales > 0 || BCPVariableNoCotizada > 0 || BCPEnAlta > 0)
                {
                    decimal BCPMesSiguiente = 0;
                    // This is the payroll BCP over its natural days, left at zero when the day
                    // count is zero, so there is no division by zero.
                    diasNaturalesCotizados = GetDiasNaturalesCotizadosMesesCalculados(nominasPeriodo, ficha);
                    if (diasNaturalesCotizados > 0)
                        BCPMesSiguiente = nominasPeriodo.Sum(x => x.BCP) / GetDiasNaturalesCotizadosMesesCalculados(nominasPeriodo, ficha);

                    // Every part except the temporary-disability average is passed through
                    // Redondear before being added, so that one part enters the sum unrounded.
                    BRDHastaInicioBaja = BCPMesSiguiente.Redondear() + BCPPartesProrrata.Redondear() + BCPatrasosEspeciales + BCPVariableNoCotizada.Redondear() + BCPEnAlta.Redondear();
                }
            }

            // Zero when the period had no payrolls or when no component qualified.
            return BRDHastaInicioBaja;
        }
    }
}
