/*
 * Splits a bonus amount across the payroll records of its compensation window, in proportion to
 * each record's contribution days, and stores one AtrasoDto per record in bonus.Atrasos. A first
 * pass over the payrolls adds up contribution days and the highest bases allowed by the daily CC
 * and CP limits. A separate query over the worker's Alta tramos in the window gives the bases
 * already declared. The bonus is then turned into a rounded daily amount, and each payroll's share
 * is built, filled and calculated through RellenarDatosCalculo and CalcularAtraso, with the
 * rounding residue charged to the first share. Finally, if the bases reported by the shares fall
 * short of the bonus and the gap fits under the remaining headroom, RepartoDiferenciasProrrateado
 * spreads that gap.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Nomina = Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina;
using FichaListDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.FichaListDto;
using TrabajadorListDto = Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.TrabajadorListDto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Service implementation for BonusService
    /// </summary>
    public partial class BonusService : ComplementariaService<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Bonus, BonusDto>, Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas.IBonusService
    {

        #region Private methods

        /// <summary>
        /// Every element of nominas is cast to Sueldo, so a payroll of another type raises
        /// InvalidCastException. The order of nominas matters, because the first payroll with
        /// contribution days absorbs the rounding residue. Any previous content of bonus.Atrasos is
        /// discarded.
        /// </summary>
        private void CalcularBonusProrrateado(BonusDto bonus, IList<Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina> nominas)
        {
            // Replaced rather than appended to, so each call starts a fresh list of shares and the
            // final checks only see shares built in this call.
            bonus.Atrasos = new ObservableCollection<AtrasoDto>();
            // These hold the sum, over all payrolls, of the daily limit times the payroll's days;
            // the CC and CP totals are compared later and the larger becomes the ceiling for the
            // period.
            var baseCCTotal = 0.0M;
            var baseCPTotal = 0.0M;
            // Total contribution days of all payrolls, used as the divisor for the daily bonus
            // amount.
            var diasCotizablesTotal = 0.0M;
            // Tramos of the bonus's worker lying wholly inside the compensation window (start on
            // or after Desde, end on or before Hasta) with Alta as either the main or the partial
            // type. ToList runs the query once, and the list is filtered four times below.
            var tramos = RepositoryFactory.GetAll<Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.Tramo>().Where(x => x.Trabajador.Id == bonus.Trabajador.Id
                                                                            && x.FechaInicio >= bonus.FechaCompensacionDesde && x.FechaFin <= bonus.FechaCompensacionHasta && (x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta || (x.TipoTramoParcial.HasValue && x.TipoTramoParcial.Value == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta))).ToList();
            // First pass computes only totals, because the daily amount needs the days of all
            // payrolls before any share can be built.
            foreach (Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina nomina in nominas)
            {
                var n = nomina;
                // A payroll's days are the DiasCotizados of tramos whose main type is Alta, Baja,
                // Parados, Maternidad, Jubilacion or Paralizacion, plus the
                // DiasCotizadosParcialTrabajado of tramos whose partial type is in that same list;
                // a tramo matching both adds both values. Example: a 30-day Alta tramo plus a
                // tramo with partial type Baja and 4 partially worked days gives 34.
                var diasCotizables = (((Sueldo)n).Tramos.Where(x => x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.DiasCotizados)).Safe()
                                  + (((Sueldo)n).Tramos.Where(x => x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.DiasCotizadosParcialTrabajado)).Safe();
                // A payroll with zero days adds nothing here and also gets no share in the second
                // pass.
                diasCotizablesTotal += diasCotizables;


                // Each payroll's ceiling is the daily maximum in force for its ficha on its start
                // date times its days, so periods with different limits are weighted by their own
                // days; a daily limit of 100 over 30 days adds 3000.
                baseCCTotal += CalculoNominaFactory.ObtenerLimiteMaximoDiarioCC(RepositoryFactory, n.Ficha, n.FechaInicio) * diasCotizables;
                baseCPTotal += CalculoNominaFactory.ObtenerLimiteMaximoDiarioCP(RepositoryFactory, n.Ficha, n.FechaInicio) * diasCotizables;
            }

            // Bases already declared for the window: BCC of tramos whose main type is in the
            // day-counting list plus BCCParcial of those whose partial type is, taken from the
            // window query rather than from the payrolls' own tramos.
            var baseCCAPeticion = (tramos.Where(x => x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                             || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                             || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                             || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                             || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                             || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                             || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.BCC)).Safe()
                                  + (tramos.Where(x => x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                             || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                             || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                                             || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                                             || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                                             || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                                             || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.BCCParcial)).Safe();
            // The same sum for the CP base, using BCP and BCPParcial.
            var baseCPAPeticion = (tramos.Where(x => x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                           || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                           || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                           || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                           || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                           || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                           || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.BCP)).Safe()
                                  + (tramos.Where(x => x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                           || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                           || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                                           || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                                           || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                                           || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                                           || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.BCPParcial)).Safe();


            // The larger of the declared CC and CP bases is taken as the amount already used under
            // the ceiling.
            var baseCCAIngresar = baseCCAPeticion > baseCPAPeticion ? baseCCAPeticion : baseCPAPeticion;

            // The larger of the two ceilings is kept, so the headroom below is measured against
            // the higher limit.
            var maximaBase = baseCCTotal > baseCPTotal ? baseCCTotal : baseCPTotal;
            // Headroom between the ceiling and the declared base; a gap found at the end is only
            // redistributed when it is smaller than this, so a zero or negative headroom blocks
            // redistribution.
            var maximaBaseDiferencia = maximaBase - baseCCAIngresar;
            // Daily share of the bonus, passed through Redondear; if diasCotizablesTotal is zero
            // the decimal division throws DivideByZeroException before any share is built.
            var baseCotizacionDiaria = (bonus.Importe / diasCotizablesTotal).Redondear();
            // Rounding residue: how far the daily amount times total days overshoots (positive) or
            // undershoots (negative) the bonus. Example: if an Importe of 1000 over 30 days rounds
            // to 33.33 a day, the product is 999.90 and the residue is -0.10.
            var differencia = (baseCotizacionDiaria * diasCotizablesTotal) - bonus.Importe;
            // Second pass builds the shares, recomputing each payroll's days with the same filters
            // as the first pass.
            foreach (Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.Nomina nomina in nominas)
            {
                var n = nomina;
                var diasCotizables = (((Sueldo)n).Tramos.Where(x => x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                                                      || x.TipoTramo == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.DiasCotizados)).Safe()
                                  + (((Sueldo)n).Tramos.Where(x => x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Alta
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Baja
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Parados
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Maternidad
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Jubilacion
                                                                                     || x.TipoTramoParcial == Ralrolio.Evolution.Laboral.Domain.Entities.Tramos.TipoTramoEnum.Paralizacion).Sum(x => x.DiasCotizadosParcialTrabajado)).Safe();
                // Payrolls without contribution days get no AtrasoDto and take no part of the
                // residue.
                if (diasCotizables > 0)
                {
                    // The share spans the payroll's own start and end dates but carries the
                    // bonus's PeriodoDevengo, with the ficha and worker projected to list DTOs.
                    var diaAtrasoDto = new AtrasoDto(n.FechaInicio, n.FechaFin, bonus.PeriodoDevengo, n.Ficha.ProjectedAs<FichaListDto>(), n.Trabajador.ProjectedAs<TrabajadorListDto>());

                    // Share before correction: daily amount times this payroll's days, rounded;
                    // for example 33.33 × 30 = 999.90.
                    diaAtrasoDto.BrutoCotizableAtraso = (baseCotizacionDiaria * diasCotizables).Redondear();
                    // The residue is applied once, to the first share built, and then set to zero,
                    // so the shares add up to bonus.Importe; in the example, 999.90 - (-0.10) =
                    // 1000.00.
                    if (differencia != 0)
                    {
                        diaAtrasoDto.BrutoCotizableAtraso -= differencia.Redondear();
                        differencia = 0;
                    }
                    // A new Atraso entity is attached before the two calls below, so both receive
                    // the share with its Calculo in place.
                    diaAtrasoDto.Calculo = new Domain.Entities.Nominas.Atraso();

                    // RellenarDatosCalculo receives the bonus, the share and this payroll, and
                    // runs before CalcularAtraso.
                    RellenarDatosCalculo(bonus, diaAtrasoDto, n);

                    // CalcularAtraso also receives the full payroll list, and its return value,
                    // not the DTO passed in, is what gets stored.
                    diaAtrasoDto = CalcularAtraso(bonus, diaAtrasoDto, n, nominas);
                    bonus.Atrasos.Add(diaAtrasoDto);
                }
            }

            // Comprobación de errores en el reparto de la diferencia
            var baseAportada = bonus.Atrasos.Sum(x => x.BCCAlta) + bonus.Atrasos.Sum(x => x.BCCIT);
            // The CC side sums BCCAlta and BCCIT and the CP side sums BCPAlta and BCPIT over the
            // calculated shares; the larger of the two counts as the base the shares actually
            // cover.
            var baseAportadaAlta = bonus.Atrasos.Sum(x => x.BCPAlta) + bonus.Atrasos.Sum(x => x.BCPIT);
            var baseAportadaTotal = baseAportada > baseAportadaAlta ? baseAportada : baseAportadaAlta;
            // Part of the bonus not covered by the shares' bases.
            var diferenciaBase = bonus.Importe - baseAportadaTotal;
            // Redistribution happens only when there is an uncovered amount and it is strictly
            // below the headroom; a zero or negative gap, or one equal to or above the headroom,
            // leaves the shares unchanged.
            var repartoDiferencia = diferenciaBase > 0 && maximaBaseDiferencia > diferenciaBase;

            if (repartoDiferencia)
            {
                // Passes the uncovered amount and the same payroll list to
                // RepartoDiferenciasProrrateado, after every share is already in bonus.Atrasos.
                RepartoDiferenciasProrrateado(bonus, nominas, diferenciaBase);
            }
        }

        #endregion
    }
}
