/*
 * Builds the contribution-base lines of a company certificate by walking a worker's or a record's
 * payrolls from newest to oldest. Each payroll's tramos are loaded and summed into one line until
 * the requested number of days is reached, and the payroll that reaches it is scaled down to the
 * remaining days. The lines are then merged per calendar month and returned as an observable
 * collection. The method also writes vacation totals back onto the Trabajador of the certificate
 * data it receives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    #region CONTRATO

    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Consultar

        
        /// <summary>
        /// Builds the contribution-base lines of the certificate, newest payroll first, until
        /// datos.Dias days are covered. The last payroll that reaches the count is prorated. The
        /// lines are then merged by calendar month. The nullable bounds are compared directly in
        /// the query, so a null fechaInicio or fechaFin makes that comparison false and no payroll
        /// matches. A given dias takes the place of datos.Dias.
        /// </summary>
        public IList<LineaBaseCotizacionCertificadoEmpresaDto> GetBasesCotizadas(int trabajadorId, int fichaId, CertificadoEmpresaDto datos, bool refundirFichas, DateTime? fechaInicio = null, DateTime? fechaFin = null, int? dias = null)
        {
            // The explicit dias argument wins over the day count stored in the certificate data.
            var diasCertificado = dias ?? datos.Dias;
            var result = new List<LineaBaseCotizacionCertificadoEmpresaDto>();
            IList<Sueldo> sueldos = null;
            // Payrolls are taken from the record (ficha) when records are merged or bases are
            // computed per monthly payroll, and from the worker otherwise; either way only the
            // four listed liquidation types are kept, newest start date first.
            if (refundirFichas || datos.CalculoBases == TipoCalculoBasesCertificadoEmpresaEnum.NominaMensual)
            {
                sueldos = RepositoryFactory.GetAll<Sueldo>().Where(x => x.Ficha.Id == fichaId &&
                                                                  x.FechaInicio <= fechaFin &&
                                                                  x.FechaFin >= fechaInicio &&
                                                                  x.TipoLiquidacion.HasValue
                                                                  &&
                                                                  (x.TipoLiquidacion.Value == TipoLiquidacionEnum.L00 || x.TipoLiquidacion.Value == TipoLiquidacionEnum.L03 || x.TipoLiquidacion.Value == TipoLiquidacionEnum.HorasExtra || x.TipoLiquidacion.Value == TipoLiquidacionEnum.HorasExtraEstructurales))
                    .OrderByDescending(y => y.FechaInicio).ToList();
            }
            else
            {
                sueldos = RepositoryFactory.GetAll<Sueldo>().Where(x => x.Trabajador.Id == trabajadorId &&
                                                                                    x.FechaInicio <= fechaFin &&
                                                                                    x.FechaFin >= fechaInicio &&
                                                                                    x.TipoLiquidacion.HasValue
                                                                                    &&
                                                                                    (x.TipoLiquidacion.Value == TipoLiquidacionEnum.L00 || x.TipoLiquidacion.Value == TipoLiquidacionEnum.L03 || x.TipoLiquidacion.Value == TipoLiquidacionEnum.HorasExtra || x.TipoLiquidacion.Value == TipoLiquidacionEnum.HorasExtraEstructurales))
                    .OrderByDescending(y => y.FechaInicio).ToList();
            }
            // diasAcumulados holds the days counted so far against diasCertificado; salir marks
            // the payroll that reached the target so the loop stops after it.
            decimal? diasAcumulados = 0;
            bool salir = false;
            foreach (Sueldo sueldo in sueldos)
            {
                // A payroll with no tramos produces no line and adds no days, so the loop moves
                // straight on to the next older payroll.
                var tramos = RepositoryFactory.GetAll<Tramo>().Where(x => x.Sueldo.Id == sueldo.Id).ToList();
                //Nos quedamos sólo con los no considerados horas extras
                if (tramos != null && tramos.Count > 0)
                {
                    // Overtime tramos are dropped only when the worker has a suspension date and
                    // no termination date; otherwise they stay in the list.
                    if(datos != null && datos.Trabajador != null && (datos.Trabajador.FechaSuspension != null && ((datos.Trabajador.FechaBaja == null))))
                        tramos = tramos.Where(x => x.TipoLiquidacion != TipoLiquidacionEnum.HorasExtraEstructurales && x.TipoLiquidacion != TipoLiquidacionEnum.HorasExtra).ToList();

                    // Only L00 and L03 tramos count as worked days; absence days are added below,
                    // and together these form the divisor used when prorating.
                    var diasNormalMasDiasPartePro = tramos.Where(x =>
                         x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                         x.TipoLiquidacion == TipoLiquidacionEnum.L03
                     ).Sum(x => x.DiasCotizados).Safe();

                    if (sueldo.TipoLiquidacion.Value == TipoLiquidacionEnum.L00 ||
                        sueldo.TipoLiquidacion.Value == TipoLiquidacionEnum.L03)
                    {
                        // Each normal payroll with L13 tramos overwrites the worker's vacation
                        // days and bases, so after the loop they hold the values of the last such
                        // payroll visited, which is the oldest one processed.
                        if (tramos.Any(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13))
                        {
                            datos.Trabajador.VacacionesDias = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Sum(x => x.DiasCotizados);
                            datos.Trabajador.VacacionesBCC = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Sum(x => x.BCC);
                            datos.Trabajador.VacacionesBCP = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L13).Sum(x => x.BCP);
                        }

                    }

                    var linea = new LineaBaseCotizacionCertificadoEmpresaDto();

                    // The line is dated by the payroll start, which later decides the month it is
                    // merged into.
                    linea.PeriodoBaseCotizacion = sueldo.FechaInicio;
                    linea.Observaciones = "";

                    // Absence days count towards the running total and the divisor; unpaid-leave
                    // days are added only to the displayed days of a full line.
                    diasNormalMasDiasPartePro =
                        diasNormalMasDiasPartePro + sueldo.DatosCalculoNomina.DiasAbsentismo.Redondear();
                    decimal basesMinimas = 0;
                    // The minimum-base amount applies only when the payroll is a Nomina; other
                    // Sueldo types add zero.
                    if ((sueldo as Nomina) != null)
                        basesMinimas = (sueldo as Nomina).ImporteCotizadoBaseMinimaCC;
                    decimal? bccHorasExtra = 0;
                    decimal? bcpHorasExtra = 0;
                    decimal? bbccEstructuralesHorasExtra = 0;
                    // For overtime payrolls the extra bases are summed over every tramo of
                    // sueldo.Tramos, not over the filtered tramos list, so the suspension filter
                    // does not change them.
                    if (sueldo.TipoLiquidacion.Value == TipoLiquidacionEnum.HorasExtra ||
                        sueldo.TipoLiquidacion.Value == TipoLiquidacionEnum.HorasExtraEstructurales)
                    {
                        bccHorasExtra = sueldo.Tramos.Sum(x => (x.BCC.Safe() + x.BCCParcial.Safe()));
                        bcpHorasExtra = sueldo.Tramos.Sum(x => (x.BCP.Safe() + x.BCPParcial.Safe()));
                        bbccEstructuralesHorasExtra =
                            sueldo.Tramos.Sum(x => x.BaseHorasExtra.Safe()) +
                            sueldo.Tramos.Sum(x => x.BaseHorasExtraEstructurales.Safe());
                    }

                    // The payroll is taken whole only while the total stays strictly below the
                    // target. Reaching the target exactly still goes to the prorated branch, where
                    // the factor is 1 and the loop then ends.
                    if (diasAcumulados + diasNormalMasDiasPartePro < diasCertificado)
                    {
                        //Si todos los tramos están dentro de fecha                        
                        linea.Dias = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                         x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.DiasCotizados.Safe()) + sueldo.DatosCalculoNomina.DiasAbsentismo.Redondear()
                         + sueldo.DatosCalculoNomina.DiasPermisoNoRetribuido.Redondear();
                        // The minimum base is added to both BCC and the unemployment base. The
                        // prorated branch prorates it together with the other bases.
                        linea.BCC = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                         x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BCC.Safe() + x.BCCParcial.Safe()) + bccHorasExtra.Safe() +
                                        basesMinimas;
                        // The unemployment base sums BCP and its partial part, plus overtime BCP
                        // and the minimum base.
                        linea.BaseDesempleo = tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                          x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BCP.Safe() + x.BCPParcial.Safe()) + bcpHorasExtra.Safe() + basesMinimas;
                        linea.BaseHorasExtras =
                            tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                                         x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BaseHorasExtra.Safe()) +
                            tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                                         x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BaseHorasExtraEstructurales.Safe()) +
                            bbccEstructuralesHorasExtra.Safe();

                        // Unpaid-leave days are not added here, so they lengthen a line without
                        // bringing the loop closer to its target.
                        diasAcumulados = diasAcumulados + diasNormalMasDiasPartePro;
                    }
                    else
                    {
                        //Si algún tramo está fuera
                        var diasImputables = diasCertificado - diasAcumulados;
                        // Example: target 180, 170 days accumulated and a payroll of 30 days gives
                        // 10 imputable days.
                        linea.Dias = diasImputables;

                        // Each base is turned into a per-day amount and multiplied by the
                        // imputable days: a BCC of 3000 over 30 days with 10 imputable days gives
                        // 1000.
                        linea.BCC = ((tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                         x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BCC.Safe() + x.BCCParcial.Safe()) +
                                      bccHorasExtra.Safe() + basesMinimas) / diasNormalMasDiasPartePro) *
                                        diasImputables;
                        linea.BaseDesempleo = ((tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                          x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BCP.Safe() + x.BCPParcial.Safe()) +
                                      bcpHorasExtra.Safe() + basesMinimas) / diasNormalMasDiasPartePro) *
                                              diasImputables;
                        linea.BaseHorasExtras = ((tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                                                               x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BaseHorasExtra.Safe()) +
                                                  tramos.Where(x => x.TipoLiquidacion == TipoLiquidacionEnum.L00 ||
                                                               x.TipoLiquidacion == TipoLiquidacionEnum.L03).Sum(x => x.BaseHorasExtraEstructurales.Safe()) +
                                                  bbccEstructuralesHorasExtra.Safe()) / diasNormalMasDiasPartePro) *
                                                 diasImputables;
                        // The total now equals the target, and salir ends the loop once this line
                        // has been handled.
                        diasAcumulados = diasAcumulados + diasImputables;
                        salir = true;
                    }

                    // A line whose days and bases are all zero is left out, but the break below
                    // still applies to it.
                    if (linea.Dias.Safe() > 0 || linea.BCC.Safe() > 0 || linea.BaseDesempleo.Safe() > 0 || linea.BaseHorasExtras.Safe() > 0)
                        result.Add(linea);


                    if (salir) break;

                }

            }
            //Reordenamos las basescotizadas para de mostrar en orden de mayor a menor en mismos meses, 
            //Puede pasar que aunque este ordenado al principio de la recuperación de este resultado con los tramos  
            //al generar las lineas se agrupe y pueda no estar ordenado
            var lineasResult = new List<LineaBaseCotizacionCertificadoEmpresaDto>();
            // The lines are grouped by month and year. GroupBy keeps the order in which each group
            // first appears, so the months stay newest first.
            var linesAgrupadas = result.GroupBy(x => new Tuple<int, int>(x.PeriodoBaseCotizacion.Value.Month, x.PeriodoBaseCotizacion.Value.Year)).ToList();
            foreach(var lineaAgrupada in linesAgrupadas)
            {
                // Each merged line starts from zero totals; Observaciones is not copied and keeps
                // its default value.
                var lnuevo = new LineaBaseCotizacionCertificadoEmpresaDto();
                lnuevo.Dias = 0;
                lnuevo.BCC = 0;
                lnuevo.BaseDesempleo = 0;
                lnuevo.BaseHorasExtras = 0;
                foreach (var line in lineaAgrupada.ToList())
                {
                    var linea = line;
                    // The date is overwritten on each pass, so the merged line keeps the date of
                    // the last line in the group, which is the oldest payroll start in that month.
                    lnuevo.PeriodoBaseCotizacion = linea.PeriodoBaseCotizacion;
                    lnuevo.Dias = lnuevo.Dias + linea.Dias;
                    lnuevo.BCC = lnuevo.BCC + linea.BCC;
                    lnuevo.BaseDesempleo = lnuevo.BaseDesempleo + linea.BaseDesempleo;
                    lnuevo.BaseHorasExtras = lnuevo.BaseHorasExtras + linea.BaseHorasExtras;
                }
                lineasResult.Add(lnuevo);
            }
            // The merged list is copied into an ObservableCollection, which is returned through
            // the IList return type.
            var resultAux = new ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(lineasResult);

            return resultAux;
        }

        #endregion
    }
    #endregion
}
