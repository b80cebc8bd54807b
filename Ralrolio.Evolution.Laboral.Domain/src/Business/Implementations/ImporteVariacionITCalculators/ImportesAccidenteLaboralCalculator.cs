/*
 * Handles the workplace-accident case of IT pay. The calculator gives the shared base calculator a
 * table built with the CP back-pay base. It picks the guarantee by the hospitalisation flag and
 * counts extra-pay days at 75%. TablaAccidenteLaboral works out the daily regulatory base BRD
 * through a chain of fallbacks. When that chain gives zero, it reuses or runs a simulated payroll,
 * and it stores the simulated bases on the shared calculo. Later tables for the same calculo then
 * reuse those bases. Each day yields only an INSS indemnity at 75% of BRD and no company benefit.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    class ImportesAccidenteLaboralCalculator : ImportePeriodoITBaseCalculator, IImporteVariacionITCalculator
    {
        private VariacionPeriodoIT variacion;
        
        internal ImportesAccidenteLaboralCalculator(VariacionPeriodoIT variacion) : base(variacion)
        {
            this.variacion = variacion;
        }
        
        protected override decimal CalcularDiasPagaExtraSegunPorcentaje(CalculoNominaBase calculo)
        {
            // Extra-pay days are scaled to 75%; for example, 20 contributed sick days give 15.
            return variacion.NumDiasBajaCotizados(calculo) * 0.75m;
        }


        protected override TablaPorcentajesIT ObtenerTabla(CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null, decimal? baseRegDiariaAtrasoCP = null)
        {
            // Only the CP back-pay base is passed on, while the pregnancy-risk calculator passes
            // the CC one.
            return variacion.ObtenerTabla(calculo, baseRegDiariaAtrasoCP);
        }

        protected override GarantiaIT ObtenerGarantiaIT(CalculoNominaBase calculo)
        {
            // A null hospitalisation flag is treated like false and selects the
            // without-hospitalisation guarantee; the result is null if no guarantee of that type
            // exists.
            if (variacion.Hospitalizacion!=null)
            {
                if (variacion.Hospitalizacion.Value)
                    return calculo.Ficha.GarantiasIt.Where(x => x.TipoGarantiaSituacion == TipoSituacionIt.AccidenteConHospitalizacion).FirstOrDefault();
                return calculo.Ficha.GarantiasIt.Where(x => x.TipoGarantiaSituacion == TipoSituacionIt.AccidenteSinHospitalizacion).FirstOrDefault();
            }
            return calculo.Ficha.GarantiasIt.Where(x => x.TipoGarantiaSituacion == TipoSituacionIt.AccidenteSinHospitalizacion).FirstOrDefault();

        }
    }

    public class TablaAccidenteLaboral : TablaPorcentajesIT
    {
        private VariacionPeriodoIT variacion;
        private CalculoNominaBase calculo;
        private ImporteVariacionIT importeVariacionIT;

        public TablaAccidenteLaboral(VariacionPeriodoIT variacion, CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCP = null)
            : base(variacion, calculo)
        {
            this.variacion = variacion;
            this.calculo = calculo;
            
            // BRD is chosen in order: a positive CP back-pay base; then, for part-time contracts
            // only, a positive benefit base plus any overtime base; then a positive accident base
            // plus overtime; otherwise the payroll's own CP base for this variation.
            if (baseRegDiariaAtrasoCP != null && baseRegDiariaAtrasoCP > 0)
                BRD = baseRegDiariaAtrasoCP.Value;
            else if (variacion.BaseRegDiariaPrestacion != null && variacion.BaseRegDiariaPrestacion.Value > 0 && calculo.Ficha.DatosContrato.ContratoTiempoParcial)
            {
                BRD = variacion.BaseRegDiariaPrestacion.Value;
                if (variacion.BaseRegDiariaHorasExtras != null)
                    BRD += variacion.BaseRegDiariaHorasExtras.Value;
            }
            else if (variacion.BaseRegDiariaDeAccidenteTrabajo != null && variacion.BaseRegDiariaDeAccidenteTrabajo.Value > 0)
            {
                BRD = variacion.BaseRegDiariaDeAccidenteTrabajo.Value;
                if (variacion.BaseRegDiariaHorasExtras != null)
                    BRD += variacion.BaseRegDiariaHorasExtras.Value;
            }
            else
            {
                BRD = calculo.BRDCP(variacion);
            }

            // A zero base first falls back to a simulated CP base already cached on calculo, so
            // the simulation below runs at most once per calculo while it stays positive.
            if (BRD == 0)
            {
                if (this.calculo.BRDCPSimulada > 0)
                {
                    this.BRD = this.calculo.BRDCPSimulada;
                }
                else
                {
                    if (calculo.AplicaBasesCotizacion())
                    {
                        // Re-runs the payroll over the same dates without variations to obtain
                        // contribution bases to average.
                        var calculoBRD = calculo.CalcularNominaSimuladaSinVariaciones(calculo, true, true, calculo.FechaInicio, calculo.FechaFin, true);

                        // Part-time, non-agrarian payrolls divide by the day span between the
                        // period dates instead of the contributed-day count.
                        var diasCotizados = calculoBRD.Ficha.EsCalculoTiempoParcial && !calculoBRD.EsCalculoNominaRegimenAgrario ? calculoBRD.FechaInicio.TotalDays(calculoBRD.FechaFin) : calculoBRD.DiasCotizados;
                        if (calculo.EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                            diasCotizados *= calculo.CoeficienteDiasCotizacion;

                        // BRD is briefly the CC average and is stored as the simulated CC base,
                        // then replaced by the normalised CP average, so the table ends up using
                        // the CP base.
                        this.BRD = calculoBRD.BCCNormalizada / diasCotizados;
                        this.calculo.BRDCCSimulada = this.BRD;
                        this.calculo.BRDCPSimulada = calculoBRD.BCPNormalizada / diasCotizados;
                        this.calculo.BRDCPSimulada = calculoBRD.NormalizarBRDCP(this.calculo.BRDCPSimulada, diasCotizados);
                        this.BRD = this.calculo.BRDCPSimulada;
                    }
                    else
                    {
                        // With no contribution bases, both cached simulated bases are reset to
                        // zero and BRD stays zero.
                        this.calculo.BRDCPSimulada = 0;
                        this.calculo.BRDCCSimulada = 0;
                    }
                }
            }

            // Looks up this variation's previously computed amounts by Id, which DiasAl75Porciento
            // reads.
            if (calculo.CalculoPrestacionesIT != null && calculo.CalculoPrestacionesIT.ImportePrestaciones != null)
            {
                importeVariacionIT = calculo.CalculoPrestacionesIT.ImportePrestaciones.Where(x => x.Variacion.Id == variacion.Id).FirstOrDefault();
            }
        }

        public decimal DiasAl75Porciento
        {
            get
            {
                // An explicit INSS day count on the variation wins; otherwise it counts the INSS
                // indemnity entries at 75%, and it gives 0 when no amounts were found.
                if (importeVariacionIT != null && importeVariacionIT.ImportesPrestacionesYGarantias!=null)
                {
                    if (variacion.NumDiasAl75PorcientoINSS != null)
                        return variacion.NumDiasAl75PorcientoINSS.Value;
                    return importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).Count();
                }
                return 0;
            }
        }

        /// <summary>
        /// Accident leave produces no company-paid amount, so this yields null for every day.
        /// </summary>
        internal override ImportePrestacionOGarantia PrestacionEmpresa(decimal diaIt)
        {
            return null;
        }

        internal override ImportePrestacionOGarantia IndemnizacionINSS(decimal diaIt)
        {
            // For example, a BRD of 60 gives 45 per day; the last flag is true when the variation
            // does not contribute on sick days or is paid directly.
            decimal importe =  BRD * 0.75m;
            return NominasFactory.CrearImportePrestacionOGarantia(diaIt, BRD, importe, 75, TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS, variacion.NoCotizaDiasBaja(calculo) || variacion.EsPagoDirecto(calculo));
           
        }
    }
}
