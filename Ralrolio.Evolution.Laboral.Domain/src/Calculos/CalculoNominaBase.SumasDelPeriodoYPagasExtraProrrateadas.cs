/*
 * Computes period sums and corrections for payroll calculation: a cached minimum-base contribution
 * amount, total strike days taken from the worker's record variations within a month range, the
 * prorated amount of one extra pay already accrued, and the regularization of a pending extra pay
 * when its distribution type has changed. The methods share the instance state Trabajador, Ficha,
 * Guardar, FechaInicio, FechaFin, NominasSimuladas and RepositoryFactory. When Guardar is false
 * the run is treated as a simulation, so the stored payroll for the current period is filtered out
 * before its amounts are summed.
 */
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Multiplies the daily minimum of LimiteGrupoTarifa by DiasCotizadosBaseMinima and caches
        /// the result in importeCotizadoBaseMinimaCC, so later reads reuse it. For example, a daily
        /// minimum of 40 over 30 days gives 1200. It returns 0 when contribution bases do not
        /// apply.
        /// </summary>
        public virtual decimal ImporteCotizadoBaseMinimaCC
        {
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (importeCotizadoBaseMinimaCC == null)
                    {
                        // A missing monthly or daily minimum returns 0 without filling the cache,
                        // so the next read checks the limits again.
                        if (LimiteGrupoTarifa == null || LimiteGrupoTarifa.MinimoMes == null)
                        {
                            return 0;
                        }

                        if (LimiteGrupoTarifa == null || LimiteGrupoTarifa.MinimoDia == null)
                        {
                            return 0;
                        }

                        importeCotizadoBaseMinimaCC = LimiteGrupoTarifa.MinimoDia.Value * DiasCotizadosBaseMinima;
                    }

                    return importeCotizadoBaseMinimaCC.Value;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Adds up TotalDias of the total-strike day variations that fall inside the inclusive
        /// month range from fechaInicio to fechaFinal.
        /// </summary>
        internal decimal ObtenerSumaDeHuelgaTotal(DateTime fechaInicio, DateTime fechaFinal)
        {
            decimal result = 0;
            // Records whose leave is flagged to calculate the settlement at the leave date are
            // skipped, except the current Ficha. The variations of the remaining records are
            // flattened into one list.
            var lista = Trabajador.Fichas.Where(x => !x.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja || Ficha.Id == x.Id).ToList().SelectMany(x => x.Variaciones).ToList();

            // The year and month are checked together as one period, so a range running from
            // November to February takes in the months on both sides of the year boundary.
            if (lista != null && lista.Count() > 0)
                result = lista.OfType<VariacionDiaYHora>().ToList().Where(v => v.Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal && (v.Anyo * 12 + v.Mes) >= (fechaInicio.Year * 12 + fechaInicio.Month) && (v.Anyo * 12 + v.Mes) <= (fechaFinal.Year * 12 + fechaFinal.Month)).ToList().Sum(x => x.TotalDias);

            return result;
        }


        /// <summary>
        /// Returns the prorated amount for codigoPagaExtra over the window that starts the day
        /// after fechaInicio and ends at fechaFinal. It takes stored payrolls plus their share of
        /// arrears and subtracts settlement receipts. Simulated payrolls then replace the stored
        /// ones they match.
        /// </summary>
        internal decimal ObtenerSumaPagasExtraImportesProrrateados(DateTime fechaInicio, DateTime fechaFinal, string codigoPagaExtra, decimal importeProrrataCalculoActual = 0)
        {

            decimal result = 0;

            // The start is moved to the beginning of the next day, so payrolls are fetched from
            // the day after fechaInicio up to fechaFinal.
            var nominas = RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndTrabajador(Trabajador, fechaInicio.AddDays(1).StartOfDay(), fechaFinal));

            if (nominas.Any())
            {
                // In a simulation the current period is being recalculated, so its stored payroll
                // is left out of the sum.
                if (!Guardar)
                {
                    nominas = nominas.Where(x => x.FechaInicio != this.FechaInicio && x.FechaFin != this.FechaFin);
                }

                if (nominas != null)
                {
                    var fIni = fechaInicio.AddDays(1).StartOfDay();
                    // Selects arrears records of this worker that have at least one entry inside
                    // the window. All entries of those records are flattened, and each payroll
                    // later looks up its own entry by exact start and end dates.
                    var atrasos = RepositoryFactory.GetAll<DatosAtraso>().Where(x => x.Trabajador.Id == Trabajador.Id && x.Atrasos.Any(y => y.FechaInicio >= fIni && y.FechaFin <= fechaFinal)).SelectMany(x => x.Atrasos);
                   
                    foreach (Nomina nomina in nominas)
                    {
                        var cIni = nomina.ImporteProrrata;
                        foreach (var datosCalculo in nomina.DatosCalculoNomina.ImportesPagaExtra)
                        {
                            if (datosCalculo.Codigo == codigoPagaExtra)
                            {
                                result += datosCalculo.ImporteProrrateado;
                                if (atrasos != null)
                                {
                                    var atraso = atrasos.FirstOrDefault(x => x.FechaInicio == nomina.FechaInicio && x.FechaFin == nomina.FechaFin);
                                    if (atraso != null)
                                    {
                                        // The proportional split divides by the payroll's total
                                        // prorated amount, so a payroll with no positive prorata
                                        // gets no arrears share.
                                        if (nomina.ImporteProrrata > 0)
                                        {
                                            // The arrears share follows this code's weight in the
                                            // payroll's proration. For example, with a payroll
                                            // prorata of 300, 100 of it for this code, and an
                                            // arrears prorata of 60, the share is 60 × 100 / 300 =
                                            // 20.
                                            result += atraso.ImporteProrrataAtraso * (datosCalculo.ImporteProrrateado / nomina.ImporteProrrata);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }

                // Amounts already paid for this code as earnings on earlier settlement receipts
                // are taken off the accrued sum.
                decimal aux = nominas.Where(x => x.ReciboFiniquito != null).ToList().SelectMany(x => x.ReciboFiniquito.ConceptosSalariales).ToList().Where(y => y.Codigo == codigoPagaExtra).Sum(y => y.Devengo);

                result -= aux;
            }


            // Simulated payrolls of this worker that overlap the window take precedence. The
            // stored amount for a payroll with the same start date is subtracted and the simulated
            // amount is added, so a stored 100 against a simulated 120 nets +20.
            if (NominasSimuladas != null)
            {
                foreach (DatosCalculoNomina calculo in NominasSimuladas.Where(x => x.Trabajador != null && x.Trabajador.Id == Trabajador.Id && x.FechaFin >= fechaInicio.AddDays(1).StartOfDay() && x.FechaInicio <= fechaFinal).ToList().Select(x => x.DatosCalculoNomina).ToList())
                {
                    if (nominas != null)
                    {
                        var n = nominas.FirstOrDefault(x => x.FechaInicio == calculo.FechaInicio);

                        if (n != null)
                        {
                            result -= n.DatosCalculoNomina.ImportesPagaExtra.Where(x => x.Codigo == codigoPagaExtra).Sum(x => x.ImporteProrrateado);
                        }
                        
                    }


                    if (calculo.ImportesPagaExtra != null)
                    {
                        result += calculo.ImportesPagaExtra.Where(x => x.Codigo == codigoPagaExtra).Sum(x => x.ImporteProrrateado); ;
                    }

                }

            }
           
                 
            return result;
            
        }

        /// <summary>
        /// Adjusts result when the extra pay was earlier prorated under a different distribution
        /// type. This applies only when the pay falls due in the current period or a settlement is
        /// being calculated.
        /// </summary>
        internal void RegularizarImportePendientePagaExtra(ImportePagaExtra result, bool esCalculoFiniquito)
        {
                   
            if (AplicaRegularizacionPagasExtrasPorCambioDistribucion())
            {
                decimal resultadotemp = 0;

                // Si la paga extra se calcula este mes o si simulamos el finiquito, hemos de regularizar 
                if (result.PagaExtra.FechaCobroPeriodo(this).Between(FechaInicio, FechaFin) || esCalculoFiniquito)
                {

                    // The accrual window comes from the extra pay's own definition for this
                    // calculation.
                    DateTime fechaInicioPaga = result.PagaExtra.FechaInicioDeLaPaga(this);
                    DateTime fechaFinPaga = result.PagaExtra.FechaFinDeLaPaga(this);

                    // Si es un calculo de finiquito.
                    if (esCalculoFiniquito)
                    {
                        // Si el tipo de prorrateo es anual entero o anual, tendremos en cuenta el año siguiente.
                        if (result.PagaExtra.TipoProrrateo == TipoProrarrateo.AnualMesEntero || result.PagaExtra.TipoProrrateo == TipoProrarrateo.Anual)
                        {
                            // For an annual proration in a settlement, a pay window that does not
                            // end within the current period is moved forward one year.
                            if (!fechaFinPaga.Between(FechaInicio, FechaFin))
                            {
                                fechaInicioPaga = fechaInicioPaga.AddYears(1);
                                fechaFinPaga = fechaFinPaga.AddYears(1);
                            }
                        }
                    }


                    // For a later record duplicated by a change of contract conditions, the window
                    // start is clamped to the end of the day before that record's start date.
                    // Since the query starts on the next day, only payrolls from the record's
                    // start date onward are counted.
                    if (Trabajador.Fichas.Count > 1 && Ficha.Numero != 1)
                    {
                        if (Ficha.RazonDuplicacion != null)
                        {
                            if (Ficha.RazonDuplicacion.Value == RazonDuplicacionEnum.VariacionCondicionesContrato)
                            {
                                if (fechaInicioPaga < Ficha.DatosContrato.FechaAlta.Value.AddDays(-1).EndOfDay())
                                    fechaInicioPaga = Ficha.DatosContrato.FechaAlta.Value.AddDays(-1).EndOfDay();
                            }
                        }
                    }

                    // Obtenemos las nominas cuyas fechas esten incluidas en las fechas de la paga extra devengada.
                    var nominas = RepositoryFactory.GetAllMatching(NominaSpecification.GetNominasByDateAndTrabajador(Trabajador, fechaInicioPaga.AddDays(1).StartOfDay(), fechaFinPaga));

                    // Si esta el atributo Guardar a falso, se trata de una simulacion, hemos de obviar la nómina actual, ya que la estamos simulando.
                    if (!Guardar)
                    {
                        nominas = nominas.Where(x => x.FechaInicio != this.FechaInicio && x.FechaFin != this.FechaFin);
                    }

                    // Si hay nominas entre las fechas calculadas.
                    if (nominas.Any())
                    {
                        // Obtenemos los importes de paga extra que han pagado dentro del periodo
                        var listaPagasExtra = nominas.Select(x => x.DatosCalculoNomina).SelectMany(x => x.ImportesPagaExtra).Where(x => x.Codigo == result.PagaExtra.Codigo).ToList();


                        // Si las pagas extras están calculadas con diferentes distribuciones, hay que regularizarlas.
                        if (listaPagasExtra.Any(x => x.TipoDistribucion != result.TipoDistribucion))
                        {
                            // Hallamos el importe que ya ha sido prorrateado según la distribución anterior.
                            resultadotemp = listaPagasExtra.Where(x => x.TipoDistribucion != result.TipoDistribucion).Sum(x => x.ImporteProrrateado);

                       
                            
                            // Obtengo la suma de las pagas extras en los recibos de finiquito generados anteriormente.
                            var aux = nominas.Where(x => x.ReciboFiniquito != null).ToList().SelectMany(x => x.ReciboFiniquito.ConceptosSalariales).ToList().Where(y => y.Codigo == result.PagaExtra.Codigo).Sum(y => y.Devengo);

                            // Earnings for this code on earlier settlement receipts reduce the
                            // amount to regularize, in the same way as the prorated sum above.
                            resultadotemp -= aux;


                            // Under month-by-month payment, the amount already prorated under the
                            // other distribution is taken off the total. For example, a total of
                            // 1200 with 400 already prorated leaves 800.
                            if (result.TipoDistribucion == DistribucionPagasExtra.AbonarMesAMes)
                            {
                                result.ImporteTotal = result.ImporteTotal - resultadotemp;
                            }
                            else if (result.TipoDistribucion == DistribucionPagasExtra.AbonarMesAMes)
                            {
                                if (!esCalculoFiniquito)
                                    result.ImporteProrrateado += resultadotemp;
                                else
                                {
                                    result.ImporteTotal = resultadotemp;

                                }

                            }

                            // The pay is flagged as regularized only when a nonzero difference was
                            // found.
                            if (resultadotemp != 0)
                            {
                                result.PagaRegularizada = true;
                            }

                            // Only saved calculations record a special text on the payroll,
                            // showing the pay name and the rounded amount.
                            if (Guardar && resultadotemp != 0)
                            {
                                this.CrearTextoEspecialNomina("Regularización paga extra: " + result.PagaExtra.Nombre + " con importe: " + resultadotemp.Redondear() + "€");
                            }
                        }
                    }
                }
            }
          

        }

    }
}
