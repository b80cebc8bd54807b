/*
 * Calculates a percentage-based rebate for one pay slip and applies it concept by concept. The
 * constructor captures the day counter and its rebate, and every later step reads from these two
 * fields. Calcular first turns the configured percentage into a fraction, adjusting it for
 * part-time work when the rebate allows that. It then builds the BonificacionNomina record. For
 * each rebated concept, it works out one rate each for days worked, IT leave days and ERE days.
 * GetPorcentajeBonificacion trims each rate when other percentage rebates overlap on the same
 * concept, and the slip-specific BonificarConcepto overloads apply the trimmed rates.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators.ImportePorcentajeCalculator
{
    class PorcentajeBonificacionCalculator : IImportePorcentajeBonificacionCalculator
    {
        /// <summary>
        /// Source of the rebated day counts and of the proportions that scale each day type's
        /// contribution bases.
        /// </summary>
        private IBonificacionTrabajadorCalculator calculator;
        /// <summary>
        /// Taken from the calculator at construction, so both fields always describe the same
        /// rebate.
        /// </summary>
        private BonificacionTrabajador bonificacion;

        public PorcentajeBonificacionCalculator(IBonificacionTrabajadorCalculator calculator)
        {
            this.calculator = calculator;
            this.bonificacion = calculator.Bonificacion;
        }

        /// <summary>
        /// Returns the rebate record, and records each concept's rebated share on the pay slip as a
        /// side effect.
        /// </summary>
        public BonificacionNomina Calcular(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            DateTime fechaInicio = this.bonificacion.FechaInicio(calculoNominaBase, sueldo);
            DateTime fechaFin = this.bonificacion.FechaFin(calculoNominaBase, sueldo);
            // Starts from the configured percentage, for example 50 for 50%, before any part-time
            // adjustment.
            var total = this.bonificacion.Importe;

            // Part-time handling chooses one of three paths. A positive working-day percentage
            // reduces the amount by that share. A zero percentage keeps the full amount. Otherwise
            // a coefficient in thousandths is applied, and only when it lies strictly between 0
            // and 1000.
            if (this.bonificacion.Bonificacion.BonifTiempoParcial)
            {
                if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value > decimal.Zero)
                    {
                        // Removes the working-day share from the amount, so 50 with a 40% share
                        // becomes 50 - 20 = 30.
                        total = total - ((total * calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value) / 100);
                        //al final solo aplicamos el % de la jornada a la bonificacion
                        //y no el coeficiente de tiempo parcial
                        goto FinCalculoCoeficiente;
                    }
                }

                if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value == decimal.Zero)
                    {
                        // A zero percentage restores the configured amount and skips the
                        // coefficient entirely.
                        total = this.bonificacion.Importe;
                        goto FinCalculoCoeficiente;
                    }
                }

                if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value < 1000)
                    {
                        if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > decimal.Zero)
                        {
                            // The coefficient is in thousandths, so 50 with 500 becomes 25. A
                            // missing coefficient, a value of 1000 or more, or a value of zero or
                            // less leaves the amount unchanged.
                            total = (total * calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value) / 1000;
                        }
                    }
                }

            FinCalculoCoeficiente:
                total = total.Redondear();
            }

            // Converts the percentage to a fraction for every rebate, part-time or not, so 30
            // becomes 0.3. The rounding above happens only on the part-time path.
            total = total / 100;

            var bonificacionNomina = NominasFactory.CrearBonificacion(this.bonificacion.Bonificacion.Descripcion, this.bonificacion.Bonificacion.Codigo,
            fechaInicio, fechaFin, this.calculator.DiasAltaBonificados, this.calculator.DiasBajaITBonificados, this.calculator.DiasBajaEREBonificados, this.bonificacion.Bonificacion.SistemaNacionalGarantiaJuvenil);

            foreach (ConceptosNominaEnum concepto in this.bonificacion.Bonificacion.ConceptosABonificar)
            {
                // Each call sets exactly one day-type flag, so each rate can only be trimmed by
                // overlap on that day type.
                decimal porcentajeBonificacionAlta = this.GetPorcentajeBonificacion(calculoNominaBase, sueldo, concepto, total, true, false, false);
                decimal porcentajeBonificacionIT = this.GetPorcentajeBonificacion(calculoNominaBase, sueldo, concepto, total, false, true, false);
                decimal porcentajeBonificacionERE = this.GetPorcentajeBonificacion(calculoNominaBase, sueldo, concepto, total, false, false, true);
                // The enum's numeric value, as text, is the code used to find the matching concept
                // on the slip.
                var codigoConcepto = ((int)concepto).ToString();

                // Stays null when the slip has no concept with this code. That null is passed on
                // to BonificarConcepto.
                decimal? cuotaEmpresa = null;
                var conceptoAplicar = sueldo.Conceptos.FirstOrDefault(x => x.Codigo == codigoConcepto);
                if (conceptoAplicar != null)
                {
                    cuotaEmpresa = bonificacion.GetCuota(calculoNominaBase, conceptoAplicar);
                }

                // The days-worked part is applied only when there are rebated working days. A slip
                // that is not a Nomina, Atraso or ReciboFiniquito gets nothing here.
                if (this.calculator.DiasAltaBonificados > 0M)
                {
                    var cuotaBonificada = sueldo.GetCuotaBonificadaAlta(fechaInicio, fechaFin, concepto, this.bonificacion.Bonificacion.ExoneracionCuotas);

                    if (sueldo is Nomina)
                    {
                        //BCC y BCP Netos
                        //En las altas que son contratos de tipo formacion  si hay itaep se calculan las BCs de la IT asi que 
                        //tenemos que sumarlas con Alta y se bonifican como AltaYBajaIT
                        var bccNeto = calculoNominaBase.BCCTotal - calculoNominaBase.BCCIncapacidadTemporal - calculoNominaBase.BCCDiasEre;
                        // The net bases remove the IT and ERE portions, so only the days-worked
                        // base is rebated in this branch.
                        var bcpNeto = calculoNominaBase.BCPTotal - calculoNominaBase.BCPIncapacidadTemporal - calculoNominaBase.BCPDiasEre;
                        if (calculoNominaBase.CalculoPrestacionesIT != null && calculoNominaBase.Trabajador.EsFormacion(calculoNominaBase.Ficha))
                        {
                            bccNeto += calculoNominaBase.CalculoPrestacionesIT.BCCIncapacidadTemporalPorDiasEnAlta;
                            bcpNeto += calculoNominaBase.CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;
                        }

                        // The slip itself is the Nomina, so it is reached through
                        // calculoNominaBase.Nomina and the rebate uses the working-day proportion.
                        calculoNominaBase.Nomina.BonificarConcepto(this.calculator.ProporcionDiasAlta, porcentajeBonificacionAlta, codigoConcepto, bonificacionNomina, 
                            this.bonificacion.Bonificacion, calculoNominaBase, cuotaBonificada, cuotaEmpresa, bccNeto, bcpNeto, TipoDiaBonificadoEnum.Alta);
                    }
                    else if (sueldo is Atraso)
                    {
                        // A back-pay slip supplies its own working-day bases. Safe() supplies the
                        // value used when they are null.
                        sueldo.BonificarConcepto(this.calculator.ProporcionDiasAlta, porcentajeBonificacionAlta, codigoConcepto, bonificacionNomina,
                            this.bonificacion.Bonificacion, calculoNominaBase, cuotaBonificada, cuotaEmpresa, sueldo.BCCEnAlta.Safe(), sueldo.BCPEnAlta.Safe(), TipoDiaBonificadoEnum.Alta);
                    }
                    else if (sueldo is ReciboFiniquito)
                    {
                        // The settlement is rebated with a proportion of 1 and without explicit
                        // bases.
                        calculoNominaBase.Nomina.ReciboFiniquito.BonificarConcepto(1M, porcentajeBonificacionAlta, codigoConcepto, bonificacionNomina,
                            this.bonificacion.Bonificacion, calculoNominaBase, cuotaBonificada, cuotaEmpresa);
                    }
                }

                // The IT part uses separate proportions for the common and professional bases. It
                // is applied only to a Nomina or an Atraso slip, so a ReciboFiniquito gets no IT
                // rebate.
                if (this.calculator.DiasBajaITBonificados > 0M)
                {
                    var cuotaBonificada = sueldo.GetCuotaBonificadaBajaIT(fechaInicio, fechaFin, concepto, this.bonificacion.Bonificacion.ExoneracionCuotas);

                    if (sueldo is Nomina)
                    {
                        calculoNominaBase.Nomina.BonificarConcepto(this.calculator.ProporcionBCCIT, this.calculator.ProporcionBCPIT, porcentajeBonificacionIT, codigoConcepto, bonificacionNomina,
                            this.bonificacion.Bonificacion, calculoNominaBase, cuotaBonificada, cuotaEmpresa, calculoNominaBase.BCCIncapacidadTemporal, calculoNominaBase.BCPIncapacidadTemporal, TipoDiaBonificadoEnum.BajaIT);
                    }
                    else if (sueldo is Atraso)
                    {
                        sueldo.BonificarConcepto(this.calculator.ProporcionBCCIT, this.calculator.ProporcionBCPIT, porcentajeBonificacionIT, codigoConcepto, bonificacionNomina,
                            this.bonificacion.Bonificacion, calculoNominaBase, cuotaBonificada, cuotaEmpresa, sueldo.BCCIncapacidadTemporal.Safe(), sueldo.BCPIncapacidadTemporal.Safe(), TipoDiaBonificadoEnum.BajaIT);
                    }
                }

                // The ERE part is always posted to calculoNominaBase.Nomina, whatever the slip
                // type.
                if (this.calculator.DiasBajaEREBonificados > 0M)
                {
                    var cuotaBonificada = sueldo.GetCuotaBonificadaBajaERE(fechaInicio, fechaFin, concepto);

                    calculoNominaBase.Nomina.BonificarConcepto(this.calculator.ProporcionBCCERE, this.calculator.ProporcionBCPERE, porcentajeBonificacionERE, codigoConcepto, bonificacionNomina,
                        this.bonificacion.Bonificacion, calculoNominaBase, cuotaBonificada, cuotaEmpresa, calculoNominaBase.BCCDiasEre, calculoNominaBase.BCPDiasEre, TipoDiaBonificadoEnum.BajaERE);
                }
            }

            // The record carries only descriptive data and day counts; the amounts live in the
            // concepts rebated above.
            return bonificacionNomina;
        }

        //El importe de cada bonificacion puede estar en terminos de días de alta,
        //de días de IT y días de EREs, luego el importe total es la suma de lo mensual correspondiente
        //y así cada dat se puede resumir con un importeBonificación

        private decimal GetPorcentajeBonificacion(CalculoNominaBase calculoNominaBase, Sueldo sueldo, ConceptosNominaEnum concepto, decimal importeBonificacion, bool alta, bool it, bool ere)
        {
            // With no overlapping rebate, the input fraction is returned unchanged.
            var resultado = importeBonificacion;

            //Porcentaje de cotizacion, todos los porcentajes que no son Imserso, CDI, Tarifa plana, PEP, Decreto 276/2003
            var bonificacionesTantoPorCiento = calculoNominaBase.Bonificaciones.Where(x => x.Bonificacion.PorcentajeImporte.Codigo == "P"
                                                                                    && x.Id != this.bonificacion.Id
                                                                                    && !x.Bonificacion.AplicaContingenciasComunesExceptoIT).ToList();
            // Each further overlapping rebate trims the current result again. The day blend,
            // however, always mixes in the original fraction.
            if (bonificacionesTantoPorCiento.Any())
            {
                foreach (var bonif in bonificacionesTantoPorCiento)
                {
                    var calculadorBonificacion = Factories.Nominas.BonificacionesCalculatorFactory.ObtenerCalculador(bonif);
                    var conceptoABonificar = bonif.Bonificacion.ConceptosABonificar;
                    // Rebates with no calculator, or whose calculator reports that they do not
                    // apply to this slip, are skipped.
                    if (calculadorBonificacion != null && calculadorBonificacion.Aplica(calculoNominaBase, sueldo))
                    {
                        if (conceptoABonificar.Any(x => x == concepto))
                        {
                            var periodoBonificacion = calculadorBonificacion.CalcularPeriodos(calculoNominaBase, sueldo);
                            if (periodoBonificacion != null)
                            {
                                // Compares in percent units, so 0.6 against another 50 gives 60 +
                                // 50 = 110, which is over 100 and triggers the trim. The
                                // comparison always uses the original fraction, not the already
                                // trimmed result.
                                if ((importeBonificacion * 100) + periodoBonificacion.Bonificacion.Importe > 100)
                                {
                                    if (alta && periodoBonificacion.DiasAltaBonificados > decimal.Zero && this.calculator.DiasAltaBonificados > decimal.Zero)
                                    {
                                        // Each branch measures this day gap with its own day
                                        // type.
                                        var dias = this.calculator.DiasAltaBonificados - periodoBonificacion.DiasAltaBonificados;
                                        var diasBajaIT = periodoBonificacion.DiasAltaBonificados;
                                        // Divides this rebate's share by the sum of both
                                        // configured percentages. For example, 0.6 × 100 / (60 +
                                        // 50) ≈ 0.545, which is then rounded in percent units and
                                        // returned to a fraction.
                                        resultado = ((((resultado * 100) / (this.bonificacion.Importe + periodoBonificacion.Bonificacion.Importe)) * 100).Redondear() / 100);
                                        if (periodoBonificacion.DiasAltaBonificados != this.calculator.DiasAltaBonificados && dias > 0)
                                        {
                                            // When the other rebate covers fewer days, the rate is
                                            // blended over this rebate's days: the uncovered days
                                            // keep the full rate and the shared days take the
                                            // trimmed rate. Example: 10 vs 4 days, 0.6 trimmed to
                                            // 0.5, gives (6*0.6 + 4*0.5)/10 = 0.56.
                                            resultado = (((dias * importeBonificacion) + (diasBajaIT * resultado)) / this.calculator.DiasAltaBonificados);
                                        }
                                    }
                                    else if (it && periodoBonificacion.DiasBajaITBonificados > decimal.Zero && this.calculator.DiasBajaITBonificados > decimal.Zero)
                                    {
                                        // Same trim and blend as for days worked, measured on IT
                                        // leave days.
                                        var dias = this.calculator.DiasBajaITBonificados - periodoBonificacion.DiasBajaITBonificados;
                                        var diasBajaIT = periodoBonificacion.DiasBajaITBonificados;
                                        resultado = ((resultado * 100) / (this.bonificacion.Importe + periodoBonificacion.Bonificacion.Importe) * 100).Redondear() / 100;
                                        if (periodoBonificacion.DiasBajaITBonificados != this.calculator.DiasBajaITBonificados && dias > 0)
                                        {
                                            resultado = (((dias * importeBonificacion) + (diasBajaIT * resultado)) / this.calculator.DiasBajaITBonificados);
                                        }

                                    }
                                    else if (ere && periodoBonificacion.DiasBajaEREBonificados > decimal.Zero && this.calculator.DiasBajaEREBonificados > decimal.Zero)
                                    {
                                        // Same trim and blend again, measured on ERE days.
                                        var dias = this.calculator.DiasBajaEREBonificados - periodoBonificacion.DiasBajaEREBonificados;
                                        var diasBajaIT = periodoBonificacion.DiasBajaEREBonificados;
                                        resultado = ((resultado * 100) / (this.bonificacion.Importe + periodoBonificacion.Bonificacion.Importe) * 100).Redondear() / 100;
                                        if (periodoBonificacion.DiasBajaEREBonificados != this.calculator.DiasBajaEREBonificados && dias > 0)
                                        {
                                            resultado = (((dias * importeBonificacion) + (diasBajaIT * resultado)) / this.calculator.DiasBajaEREBonificados);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

            return resultado;
        }
    }
}
