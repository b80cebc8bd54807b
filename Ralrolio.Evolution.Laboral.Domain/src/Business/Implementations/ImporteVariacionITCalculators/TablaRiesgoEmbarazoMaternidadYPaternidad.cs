using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    /// <summary>
    /// Suspensión con derecho a prestación por riesgo durante la lactancia natural
    /// </summary>
    public class TablaRiesgoEmbarazoMaternidadYPaternidad : TablaPorcentajesIT
    {
        VariacionPeriodoIT variacion;
        CalculoNominaBase calculo;

        /// <summary>
        /// Picks the daily base in priority order: arrears override, then the benefit BRD for
        /// contracts that are not part-time, then the sickness BRD, then the one worked out from the payroll. A
        /// value of zero or less counts as not given.
        /// </summary>
        public TablaRiesgoEmbarazoMaternidadYPaternidad(VariacionPeriodoIT variacion, CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null) : base(variacion, calculo)
        {
            this.variacion = variacion;
            this.calculo = calculo;

            // PARA LOS PARCIALES TENEMOS QUE UTILIZAR LA BASE REGULADORA DIARIA DE ENFERMEDAD COMÚN (NO LA DE PRESTACIONES), PORQUE EL IMPORTE SE CALCULA EN VARIACIONES INDEPENDIENTES YA QUE NO ES POSIBLE CREAR MÚLTIPLES TRAMOS PORQUE
            // LOS PARCIALES SE CALCULAN ANTES DEL ART. 25.3
            if (baseRegDiariaAtrasoCC != null && baseRegDiariaAtrasoCC.Value > 0)
            {
                this.BRD = baseRegDiariaAtrasoCC.Value;
            }
            else if (variacion.BaseRegDiariaPrestacion != null && variacion.BaseRegDiariaPrestacion.Value > 0 && !calculo.Ficha.DatosContrato.ContratoTiempoParcial)
            {
                this.BRD = variacion.BaseRegDiariaPrestacion.Value;
            }
            else if (variacion.BaseRegDiariaDeEnfermedad != null && variacion.BaseRegDiariaDeEnfermedad.Value > 0)
            {
                this.BRD = variacion.BaseRegDiariaDeEnfermedad.Value;
            }
            else
            {
                this.BRD = calculo.BRDCC(variacion);
            }            

            // En el caso de las 2 ultimas tablas y ERTE si la BRD es 0 calculamos la BRD en el momento
            // Una simple variacion de JUSTIFICADO_RIESGO_GESTACION puede provocar esto en el nuevo modelo
            if (this.BRD == 0)
            {
                if (this.calculo.BRDCCSimulada > 0)
                    this.BRD = this.calculo.BRDCCSimulada;
                else
                {
                    if (calculo.AplicaBasesCotizacion())
                    {
                        CalculoNominaBase calculoSimulado = calculo.CalcularNominaSimuladaSinVariaciones(calculo, true, true, calculo.FechaInicio, calculo.FechaFin, true);

                        // Part-time, non-agrarian payrolls divide by the calendar days of the
                        // period. All others divide by contributed days. If the divisor is zero,
                        // the division below throws.
                        decimal diasDeCotizacion = calculoSimulado.Ficha.EsCalculoTiempoParcial && !calculoSimulado.EsCalculoNominaRegimenAgrario ? (calculoSimulado.FechaInicio.TotalDays(calculoSimulado.FechaFin)) : calculoSimulado.DiasCotizados;
                            
                        if (calculo.EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                        {
                            // This special scheme scales the days by its own contribution
                            // coefficient before dividing.
                            diasDeCotizacion = diasDeCotizacion * calculo.CoeficienteDiasCotizacion;
                        }

                        decimal iRebajaEngordeYNoJornada = 1;
                        if (calculoSimulado.AplicaReduccionJornadaConCoeficiente())
                        {
                            // Ratio of the starting part-time coefficient to the current one. A
                            // missing value is taken as 1000 (full time). Example: 500/1000 halves
                            // the base.
                            iRebajaEngordeYNoJornada = (decimal)(calculoSimulado.Ficha.DatosContrato.DatosContratoAfiliacion.CoeficienteTiempoParcialInicial ?? 1000) / (calculoSimulado.Ficha.DatosContrato.CoeficienteTiempoParcial ?? 1000m);
                        }

                        this.BRD = ((calculoSimulado.BCCNormalizada * iRebajaEngordeYNoJornada) / diasDeCotizacion);
                        this.calculo.BRDCCSimulada = this.BRD;

                        this.calculo.BRDCPSimulada = ((calculoSimulado.BCPNormalizada * iRebajaEngordeYNoJornada) / diasDeCotizacion);
                        // The CP base is normalised with the same divisor. Only the CC value is
                        // given to BRD.
                        this.calculo.BRDCPSimulada = calculoSimulado.NormalizarBRDCP(this.calculo.BRDCPSimulada, diasDeCotizacion);

                    }
                    else
                    {
                        // When contribution bases do not apply, both cached values are reset to
                        // zero and BRD stays 0.
                        this.calculo.BRDCCSimulada = 0;
                        this.calculo.BRDCPSimulada = 0;
                    }
                }
            }
        }

        internal override ImportePrestacionOGarantia PrestacionEmpresa(decimal diaIt)
        {
            return null;
        }

        internal override ImportePrestacionOGarantia IndemnizacionINSS(decimal diaIt)
        {           
            // Pays 100% of BRD per day, and the INSS pays all of it. The last flag marks days
            // without contribution or with direct payment.
            return NominasFactory.CrearImportePrestacionOGarantia(diaIt, this.BRD, this.BRD, 100, TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS, variacion.NoCotizaDiasBaja(calculo) || variacion.EsPagoDirecto(calculo));
        }
    }
}
