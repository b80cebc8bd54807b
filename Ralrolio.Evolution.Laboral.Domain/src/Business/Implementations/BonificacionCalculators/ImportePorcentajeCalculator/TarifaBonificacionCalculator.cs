/*
 * Calculates a flat monthly rebate amount and spreads it over days worked, IT leave days and ERE
 * days. The configured amount gets the same part-time adjustment as in the percentage calculator.
 * The adjusted amount is divided by the days in the month to give a daily value, and each day type
 * gets the daily value times its rebated days. Every rebated concept on the slip then receives
 * these amounts through BonificarConcepto, together with each day type's share of the days
 * contributed.
 */
using System;
using System.Collections.Generic;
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
    class TarifaBonificacionCalculator : IImportePorcentajeBonificacionCalculator
    {
        private IBonificacionTrabajadorCalculator calculator;
        private BonificacionTrabajador bonificacion;

        public TarifaBonificacionCalculator(IBonificacionTrabajadorCalculator calculator)
        {
            this.calculator = calculator;
            this.bonificacion = calculator.Bonificacion;
        }

        public BonificacionNomina Calcular(CalculoNominaBase calculoNominaBase, Sueldo sueldo)
        {
            DateTime fechaInicio = this.bonificacion.FechaInicio(calculoNominaBase, sueldo);
            DateTime fechaFin = this.bonificacion.FechaFin(calculoNominaBase, sueldo);
            // The configured amount for a full month, before any part-time adjustment.
            Decimal total = this.bonificacion.Importe;

            // Same three-way part-time rule as the percentage calculator: a positive percentage
            // removes that share, zero keeps the full amount, and otherwise a coefficient strictly
            // between 0 and 1000 thousandths scales the amount.
            if (bonificacion.Bonificacion.BonifTiempoParcial)
            {
                if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value > decimal.Zero)
                    {
                        total = total - ((total * calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value) / 100);
                        goto FinCalculoCoeficiente;
                    }
                }

                if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value == decimal.Zero)
                    {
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
                            total = (total * calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value) / 1000;
                        }
                    }
                }

            FinCalculoCoeficiente:
                total = total.Redondear();
            }

            // A month with zero days gives a daily value of zero, which zeroes all three amounts.
            // For example, 300 over 30 days is 10 per day, so 20 rebated days give 200.
            decimal diaria = calculoNominaBase.DiasMes == decimal.Zero ? decimal.Zero : total / calculoNominaBase.DiasMes;
            Decimal alta = (diaria * this.calculator.DiasAltaBonificados).Redondear();
            Decimal bajaIT = (diaria * this.calculator.DiasBajaITBonificados).Redondear();
            Decimal bajaERE = (diaria * this.calculator.DiasBajaEREBonificados).Redondear();
            // When rounding pushes the sum of the parts above the total, the IT amount is reset to
            // the total minus the days-worked amount. The ERE amount is left as it is.
            if (alta + bajaIT + bajaERE > total)
            {
                bajaIT = total - alta;
            }


            BonificacionNomina bonificacionNomina = NominasFactory.CrearBonificacion(bonificacion.Bonificacion.Descripcion, bonificacion.Bonificacion.Codigo,
                fechaInicio, fechaFin, this.calculator.DiasAltaBonificados, this.calculator.DiasBajaITBonificados, this.calculator.DiasBajaEREBonificados, this.bonificacion.Bonificacion.SistemaNacionalGarantiaJuvenil);

            IEnumerable<ConceptosNominaEnum> conceptosABonificar = bonificacion.Bonificacion.ConceptosABonificar;

            // A monthly calculation counts at most 30 contributed days, so 31 days become 30.
            // Other calculation types use the raw count.
            var diasCotizados = (calculoNominaBase.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual
                && calculoNominaBase.DiasCotizados > 30
                ? 30
                : calculoNominaBase.DiasCotizados);

            // Each day type's share of the contributed days, for example 15 of 30 gives 0.5. The
            // zero guard tests the raw count, which is never zero when the capped count is not
            // zero.
            decimal diasAltaMes = calculoNominaBase.DiasCotizados == 0M ? 0M : this.calculator.DiasAltaBonificados / diasCotizados;
            decimal diasBajaITMes =  calculoNominaBase.DiasCotizados == 0M ? 0M : this.calculator.DiasBajaITBonificados / diasCotizados;
            decimal diasBajaEREMes = calculoNominaBase.DiasCotizados == 0M ? 0M : this.calculator.DiasBajaEREBonificados / diasCotizados;
            
            foreach (ConceptosNominaEnum concepto in conceptosABonificar)
            {
                var codigoConcepto = ((int)concepto).ToString();

                decimal? cuotaEmpresa = null;

                var conceptoAplicar = sueldo.Conceptos.FirstOrDefault(x => x.Codigo == codigoConcepto);

                if (conceptoAplicar != null)
                {
                    cuotaEmpresa = bonificacion.GetCuota(calculoNominaBase, conceptoAplicar);
                }

                // The days-worked amount is posted only for a Nomina or a ReciboFiniquito, so an
                // Atraso slip gets no flat rebate here.
                if(this.calculator.DiasAltaBonificados > decimal.Zero)
                {
                    var cuotaBonificada = sueldo.GetCuotaBonificadaAlta(fechaInicio, fechaFin, concepto, this.bonificacion.Bonificacion.ExoneracionCuotas);

                    if (sueldo is Nomina)
                    {
                        calculoNominaBase.Nomina.BonificarConcepto(alta, codigoConcepto, bonificacionNomina,
                           calculoNominaBase, diasAltaMes, cuotaBonificada, cuotaEmpresa, bonificacion.Bonificacion);
                    }
                    else if (sueldo is ReciboFiniquito)
                    {
                        calculoNominaBase.Nomina.ReciboFiniquito.BonificarConcepto(alta, codigoConcepto, bonificacionNomina,
                           calculoNominaBase, diasAltaMes, cuotaBonificada, cuotaEmpresa, bonificacion.Bonificacion);
                    }
                }

                // The IT and ERE amounts are always posted to calculoNominaBase.Nomina, whatever
                // the slip type.
                if (this.calculator.DiasBajaITBonificados > decimal.Zero)
                {
                    var cuotaBonificada = sueldo.GetCuotaBonificadaBajaIT(fechaInicio, fechaFin, concepto, this.bonificacion.Bonificacion.ExoneracionCuotas);

                    calculoNominaBase.Nomina.BonificarConcepto(bajaIT, codigoConcepto, bonificacionNomina,
                       calculoNominaBase, diasBajaITMes, cuotaBonificada, cuotaEmpresa, bonificacion.Bonificacion);
                }

                if (this.calculator.DiasBajaEREBonificados > decimal.Zero)
                {
                    var cuotaBonificada = sueldo.GetCuotaBonificadaBajaERE(fechaInicio, fechaFin, concepto);

                    calculoNominaBase.Nomina.BonificarConcepto(bajaERE, codigoConcepto, bonificacionNomina,
                       calculoNominaBase, diasBajaEREMes, cuotaBonificada, cuotaEmpresa, bonificacion.Bonificacion);

                }
            }

            return bonificacionNomina;
        }
    }
}
