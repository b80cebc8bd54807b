/*
 * Builds the year-to-date figures used to compute a worker's IRPF withholding. It combines stored
 * monthly IRPF accumulations for months already closed, recomputed accumulations for settlements
 * and bonuses from the selected month on, simulated payslips for the remaining months, and fixed
 * amounts recorded for earlier contracts. Stored accumulations decide the first month to simulate,
 * which EvaluarMesInicial_MesFinalCalculoSimuladoIRPF can still move before the simulation loop
 * runs. Each simulated month passes its exempt amount on to the next month's simulation, so months
 * are simulated in order. Optionally the result is compared with the previous year's totals by
 * calling the method again for that year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    /// <summary>
    /// Service for managing the Nomina entity
    /// </summary>
    public partial class NominasService : BaseService<Domain.Entities.Nominas.Nomina, NominaDto>, INominasService
    {
        /// <summary>
        /// Obtiene los acumulados de nómina anteriores al periodo del trabajador dado
        /// </summary>
        /// <param name="trabajadorDto"></param>
        /// <returns></returns>
        public DatosParaCalculoIRPF GetDatosCalculoIRPF(TrabajadorDto trabajadorDto, DateTime periodoSelected, bool comparacionConSalariosTotalesDelEjercicioAnterior = false, CalculoFiniquitos calculoFiniquito = null, bool shouldThrowException = true, bool recalculoPagas = false, bool calculoEjercioAnterior = false)
        {
            // calculoEjercioAnterior makes every stored accumulation of the year count and extends
            // the stored payslip range to the selected month; recalculoPagas makes the selected
            // month's extra-pay receipts always come from the simulation; shouldThrowException
            // controls whether simulation errors are inspected at all.
            DatosParaCalculoIRPF result;

            // The period is normalized to the first day of its month, and the worker entity is
            // loaded once and reused for its Id, fichas and fixed IRPF amounts.
            var dicClave = new
            {
                periodo = periodoSelected.StartOfMonth(),
                trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorDto.Id)
            };

            result = new DatosParaCalculoIRPF();
            IList<TrabajadorDto> trabajadoresDto = new List<TrabajadorDto> { trabajadorDto };
            // Only accumulations with IdOriginal set count. The query is left unmaterialized, so
            // Count, the loop and the per-ficha lookups further down each enumerate it again.
            var acumuladosIRPF = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(ac => ac.Anyo == dicClave.periodo.Year && ac.IdTrabajador == dicClave.trabajador.Id && ac.IdOriginal.HasValue).OrderBy(x=>x.Mes);
            decimal? aportEmpresaRD439_2007 = 0;

            // Ficha valid in the selected month; its Id is later compared with the ficha of each
            // stored payslip to tell earlier contracts from the current one.
            var ficha = dicClave.trabajador.GetFichaDelPeriodo(dicClave.periodo.StartOfMonth(), dicClave.periodo.EndOfMonth());

            // Recorrer todos los acumulados de IRPF del trabajador en el año relevante para el IRPF, hasta el último mes laborado
            var mesInicio = 1;
            // mesInicio and mesFin bound the months to simulate; mesInicio is pushed past every
            // counted month that already carries stored data.
            var mesFin = 12;
            if (acumuladosIRPF != null && acumuladosIRPF.Count() > 0)
            {
                foreach (AcumuladoIRPF acum in acumuladosIRPF)
                {
                    AcumuladoIRPF acumulado = acum;
                    // Without calculoEjercioAnterior only months before the selected one are
                    // counted from storage; the selected month and later ones are left to the
                    // simulation.
                    if (calculoEjercioAnterior || acumulado.Mes < dicClave.periodo.Month)
                    {
                        ContabilizarAcumuladoFromNomina(result, acumulado);
                        aportEmpresaRD439_2007 = (aportEmpresaRD439_2007 + (acumulado.AportacionEmpresaRD4392007 ?? 0));

                        //Calculamos el periodo de meses cuya nómina tiene que ser "recalculada".
                        mesInicio = mesInicio < acumulado.Mes ? acumulado.Mes : mesInicio;
                        // Example: counted months 1, 2 and 3 all carrying data move mesInicio 1→2,
                        // 2→3, 3→4, so simulation starts at month 4; if month 3 has all four
                        // fields null, mesInicio stays at 3 and month 3 is simulated.
                        if (acumulado.Mes == mesInicio &&
                            (acumulado.Retribuciones != null || acumulado.ValoracionEnEspecie != null ||
                             acumulado.ILTPercepcionesDinerarias != null ||
                             acumulado.ILTValoracionPercepcionesEnEspecie != null))
                        {
                            mesInicio++;
                        }
                    }

                    // Current-year arrears are added for every accumulation, including the
                    // selected month and later months that were not counted above.
                    result.RetribucionesAnteriores += acumulado.AtrasosActualPercepcionesDinerarias ?? 0;
                    result.RetencionesAnteriores += acumulado.AtrasosActualRetencionesDinerarias ?? 0;
                    result.CotizacionesAnteriores += acumulado.AtrasosActualDescuentoSegSocial ?? 0;
                }

                // Settlements and bonuses are only considered when the worker has at least one
                // stored accumulation this year. For each one accrued in the selected month or
                // later, a new accumulation is created by the factory, filled by
                // CalculoAcumuladoIRPF and then counted.
                var dDatosLiquidacionesEnColeccion = RepositoryFactory.GetAll<DatosLiquidacion>().Where(x => x.Trabajador.Id == dicClave.trabajador.Id && x.PeriodoDevengo.Year == dicClave.periodo.Year && x.PeriodoDevengo.Month >= dicClave.periodo.Month).ToList();
                var calculo = new CalculoAcumuladoIRPF(null, RepositoryFactory);
                if (dDatosLiquidacionesEnColeccion != null && dDatosLiquidacionesEnColeccion.Count > 0)
                {
                    foreach (DatosLiquidacion dl in dDatosLiquidacionesEnColeccion)
                    {
                        var i = AcumuladoIRPFFactory.CreateAcumuladoIRPF(dl.PeriodoDevengo.Year, dl.PeriodoDevengo.Month, dl.Trabajador.Id, dl.Ficha.Id, dl.Trabajador);
                        calculo.ActualizarAcumuladoIRPF(dl, dl.Liquidaciones, i, false);
                        ContabilizarAcumuladoFromNomina(result, i);
                    }
                }

                // Bonus records follow the same path, filled from their Atrasos instead of
                // Liquidaciones.
                var dAtrasosEnColeccion = RepositoryFactory.GetAll<Bonus>().Where(x => x.Trabajador.Id == dicClave.trabajador.Id && x.PeriodoDevengo.Year == dicClave.periodo.Year && x.PeriodoDevengo.Month >= dicClave.periodo.Month).ToList();
                if (dAtrasosEnColeccion != null && dAtrasosEnColeccion.Count > 0)
                {
                    foreach (Bonus ab in dAtrasosEnColeccion)
                    {
                        var i = AcumuladoIRPFFactory.CreateAcumuladoIRPF(ab.PeriodoDevengo.Year, ab.PeriodoDevengo.Month, ab.Trabajador.Id, ab.Ficha.Id, ab.Trabajador);
                        calculo.ActualizarAcumuladoIRPF(ab, ab.Atrasos, i, false);
                        ContabilizarAcumuladoFromNomina(result, i);
                    }
                }
            }

            decimal retribuciones = 0;
            decimal retenciones = 0;
            decimal cotizaciones = 0;

            List<NominaDto> mNominas = new List<NominaDto>();
            // Stored payslips from 1 January to the end of mesInicio, or of the selected month
            // with calculoEjercioAnterior; they are matched by month against the simulated
            // payslips below.
            var nominas = ObtenerNominasEntityDelPeriodo(new DateTime(dicClave.periodo.Year, 1, 1).StartOfYear(), new DateTime(dicClave.periodo.Year, calculoEjercioAnterior ? dicClave.periodo.Month : mesInicio, 1).EndOfMonth(), dicClave.trabajador.Id);

            // Runs after the stored payslips are loaded and before the loop, because it may move
            // mesInicio and mesFin by reference.
            EvaluarMesInicial_MesFinalCalculoSimuladoIRPF(ficha, dicClave.periodo, dicClave.trabajador, result, ref mesInicio, ref mesFin, nominas);

            var lniSueldos = new List<Nomina>();
            // aportEmpresaRD439_2007 never becomes null, so this starts at the summed company
            // contributions; it then grows with each simulated month's ImporteExcentoIrpfRD349 and
            // is handed to the next simulation, or null while it is still zero.
            decimal? excentoPagasQueEmpiezanEnEsteContrato = (!aportEmpresaRD439_2007.HasValue ? 0 : aportEmpresaRD439_2007);
            for (int i = mesInicio; i <= mesFin; i++)
            {
                var p = new DateTime(dicClave.periodo.Year, i, 1).StartOfDay();
                var p1 = p.EndOfMonth().EndOfDay();

                // lniSueldos is the same list object on every iteration, so each simulation
                // receives the one collected across earlier months.
                var trabajadoresDto1 = SimularNominas(trabajadoresDto, p, p1, shouldThrowException, excentoPagasQueEmpiezanEnEsteContrato > 0 ? excentoPagasQueEmpiezanEnEsteContrato : null, calculoFiniquito, true, lniSueldos);

                // With shouldThrowException, calendar or C.N.A.E. errors abort the whole
                // calculation and a month without an active ficha is skipped; any other error
                // still lets that month's results be used.
                if (trabajadoresDto1.ToList().Any(x => x.HasError) && shouldThrowException)
                {
                    var o = trabajadoresDto1.ToList().Where(x => x.HasError).FirstOrDefault().MensajeError;

                    if (o.Contains("calendario") || o.Contains("C.N.A.E."))
                        throw new InvalidOperationException(o);
                    if (o.Contains("El trabajador no tiene ficha activa para el periodo seleccionado"))
                    {
                        continue;
                    }
                }

                if (trabajadoresDto1 != null)
                {
                    foreach (var n in trabajadoresDto1)
                    {
                        if (n != null && n.NominaSimulada != null && n.NominaSimulada.ImporteExcentoIrpfRD349 != null)
                        {
                            // Adds the exempt amount of every simulated payslip of the month to
                            // the running total.
                            excentoPagasQueEmpiezanEnEsteContrato = (excentoPagasQueEmpiezanEnEsteContrato + n.NominaSimulada.ImporteExcentoIrpfRD349 ?? 0);
                        }
                    }

                    // Null simulated payslips are added too and are skipped in the next loop.
                    mNominas.AddRange(trabajadoresDto1.ToList().Select(n => n.NominaSimulada).ToList());
                }
            }

            if (mNominas != null && mNominas.Count > 0)
            {
                foreach (NominaDto nominaSim in mNominas)
                {
                    NominaDto n = nominaSim;
                    if (n == null)
                        continue;

                    var bGeneraPagasExtras = true;
                    // Takes the stored payslip of the simulated month; when it belongs to an
                    // earlier ficha, that month is counted from its stored records.
                    var nominaOriginal = nominas.FirstOrDefault(x => x.FechaInicio.Month == n.FechaInicio.Month && x.FechaInicio.Year == n.FechaInicio.Year);
                    if (nominaOriginal != null)
                    {
                        // A stored payslip from an earlier ficha replaces the simulation: that
                        // ficha's stored accumulation for the month is counted and nothing
                        // simulated is added.
                        if (nominaOriginal.Ficha.Id < ficha.Id)
                        {
                            var acumRegIRPF = acumuladosIRPF.Where(x => x.IdFicha == nominaOriginal.Ficha.Id && x.Mes == nominaOriginal.FechaInicio.Month && x.Anyo == nominaOriginal.FechaInicio.Year).FirstOrDefault();
                            ContabilizarAcumuladoFromNomina(result, acumRegIRPF);
                            continue;
                        }
                        else
                        {
                            // For the selected month under the same ficha, when the simulation has
                            // extra-pay receipts and recalculoPagas is off, the extra pay is taken
                            // from the stored accumulation, and bGeneraPagasExtras keeps the
                            // simulated extra pay out of the sums below.
                            if (!recalculoPagas && nominaOriginal.Ficha.Id == ficha.Id && n.HasRecibosPagaExtra && dicClave.periodo.Month == nominaOriginal.FechaInicio.Month)
                            {
                                var acumRegIRPF = acumuladosIRPF.Where(x => x.IdFicha == nominaOriginal.Ficha.Id && x.Mes == nominaOriginal.FechaInicio.Month && x.Anyo == nominaOriginal.FechaInicio.Year).FirstOrDefault();
                                ContabilizarAcumuladoFromPagaExtra(result, acumRegIRPF);
                                bGeneraPagasExtras = false;
                            }
                        }
                    }

                    // The month's simulated retribution is recorded per month and also added to
                    // the yearly total.
                    result.SetRetribucionMensual(n.FechaInicio.Month, GetRetribucionesSimuladasNominaPaga(n, bGeneraPagasExtras));
                    retribuciones += GetRetribucionesSimuladasNominaPaga(n, bGeneraPagasExtras);
                    // Withholdings come from codes 420 and 428 on the payslip, 421 to 427 on
                    // extra-pay receipts only when those count, and 429 on the settlement receipt.
                    retenciones += (n.ConceptosSalariales.Where(c => c.Codigo == "420" || c.Codigo == "428").Sum(c => c.Deduccion));
                    retenciones += ((n.RecibosPagaExtra != null) && bGeneraPagasExtras ? n.RecibosPagaExtra.SelectMany(x => x.ConceptosSalariales).Where(c => c.Codigo == "422" || c.Codigo == "421" || 
                        c.Codigo == "423" ||
                        c.Codigo == "424" ||
                        c.Codigo == "425" ||
                        c.Codigo == "426" ||
                        c.Codigo == "427"
                        ).Sum(c => c.Deduccion) : 0);
                    retenciones += (n.ReciboFiniquito != null ? n.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo == "429").Sum(c => c.Deduccion) : 0);
                    // Payslip contribution concepts add Deduccion plus Devengo, while settlement
                    // concepts 410 to 412 add only Deduccion.
                    cotizaciones +=
                        (n.ConceptosSalariales.Where(c => c.Codigo == "401" || c.Codigo == "409" || c.Codigo == "402" ||
                          c.Codigo == "400" || c.Codigo == "403" || c.Codigo == "404" || c.Codigo == "111").Sum(c => c.Deduccion + c.Devengo));
                    cotizaciones += (n.ReciboFiniquito != null ? n.ReciboFiniquito.ConceptosSalariales.Where(c => c.Codigo == "411" || c.Codigo == "412" || c.Codigo == "410").Sum(c => c.Deduccion) : 0);
                }
            }

            decimal retrib = 0;
            decimal retenc = 0;
            // Fixed amounts from previous contracts, taken from all of the worker's fichas whose
            // fiscal range includes the period year; they add to retributions and withholdings but
            // not to contributions.
            var aIps = dicClave.trabajador.Fichas.SelectMany(x => x.DatosIrpf.ImportesFijosIrpf).Where(x => x.AnyoPeriodoFiscalSalarios <= dicClave.periodo.Year && dicClave.periodo.Year <= x.AnyoFinPeriodoFiscalSalarios).ToList();
            if (aIps != null && aIps.Count > 0)
            {
                retrib = aIps.Sum(x => x.RetribucionBrutaContratosAnteriores);
                retenc = aIps.Sum(x => x.RetencionContratosAnteriores);
            }

            // Example: with RetribucionesAnteriores at 1,000, 20,000 simulated and 5,000 from
            // previous contracts, Retribuciones is 26,000.
            result.Retribuciones = result.RetribucionesAnteriores + retribuciones + retrib;
            result.Retenciones = result.RetencionesAnteriores + retenciones + retenc;
            result.Cotizaciones = result.CotizacionesAnteriores + cotizaciones;

            if (comparacionConSalariosTotalesDelEjercicioAnterior)
            {
                // The nested call asks for January of the previous year with comparison off, so it
                // does not recurse further, without throwing and with calculoEjercioAnterior set
                // so all of that year's stored months count; only a higher previous-year
                // retribution replaces the current one.
                var prevCalculod = GetDatosCalculoIRPF(trabajadorDto, new DateTime(dicClave.periodo.Year, 1, 1).AddYears(-1), false, null, false, false, comparacionConSalariosTotalesDelEjercicioAnterior);
                if (prevCalculod != null && prevCalculod.Retribuciones > result.Retribuciones)
                    result.Retribuciones = prevCalculod.Retribuciones;
            }

            result.Mes = dicClave.periodo.Month;
            return result;
        }
    }
}
