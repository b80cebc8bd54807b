/*
 * Calculates a rebate worth a fixed amount per rebated day. The amount is adjusted for part-time
 * work when the rebate allows that, and is then multiplied by the days worked, IT leave days and
 * ERE days. The total is capped through the rebate's own maximum and normalisation, and floored at
 * zero. The result is returned as a BonificacionNomina that holds both the daily value and the
 * total. Unlike the percentage and flat calculators, this one posts nothing to individual
 * concepts.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.BonificacionCalculators.ImportePorcentajeCalculator
{
    class ValorFijoDiarioBonificacionCalculator : IImportePorcentajeBonificacionCalculator
    {
        private IBonificacionTrabajadorCalculator calculator;
        private BonificacionTrabajador bonificacion;

        public ValorFijoDiarioBonificacionCalculator(IBonificacionTrabajadorCalculator calculator)
        {
            this.calculator = calculator;
            this.bonificacion = calculator.Bonificacion;
        }

        public BonificacionNomina Calcular(CalculoNominaBase calculoNominaBase, Entities.Nominas.Sueldo sueldo)
        {
            var fechaInicio = this.bonificacion.FechaInicio(calculoNominaBase, sueldo);
            var fechaFin = this.bonificacion.FechaFin(calculoNominaBase, sueldo);
            var importeDiarioBonificacion = this.bonificacion.Importe;
            var importeIndividualBonificacion = this.bonificacion.Importe;
            // Stays null unless the rebate allows part-time adjustment. It is passed on to the
            // maximum-amount calculation.
            decimal? coeficienteBonificacion = null;

            if (bonificacion.Bonificacion.BonifTiempoParcial)
            {
                coeficienteBonificacion = bonificacion.GetCoeficienteBonificacionCuotas(calculoNominaBase);

                if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value > decimal.Zero)
                    {
                        // Here the two values split apart. The daily value becomes the working-day
                        // share and the per-day amount keeps the remainder, so 10 with 30% gives 3
                        // and 7.
                        importeDiarioBonificacion = importeIndividualBonificacion * calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value / 100;
                        importeIndividualBonificacion = importeIndividualBonificacion - importeDiarioBonificacion;
                        goto FinCalculoCoeficiente;
                    }
                }

                if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.PorcentajeJornadaTrabajoTGSS.Value == decimal.Zero)
                    {
                        // A zero percentage keeps the full configured amount in both values.
                        importeIndividualBonificacion = this.bonificacion.Importe;
                        importeDiarioBonificacion = importeIndividualBonificacion;
                        goto FinCalculoCoeficiente;
                    }
                }

                if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value < 1000)
                    {
                        if (calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value > decimal.Zero)
                        {
                            // The coefficient is in thousandths and is applied to both values, so
                            // 10 with 500 gives 5. When no coefficient is applied, the daily value
                            // keeps the full configured amount.
                            importeIndividualBonificacion = (importeIndividualBonificacion * calculoNominaBase.Ficha.DatosContrato.CoeficienteTiempoParcial.Value) / 1000;
                            importeDiarioBonificacion = importeIndividualBonificacion;
                        }
                    }
                }

            // Only the per-day amount is rounded; the daily value passed to the factory is not.
            FinCalculoCoeficiente:
                importeIndividualBonificacion = importeIndividualBonificacion.Redondear();

            }

            // Per-day amount times rebated days for each day type, for example 7 × 20 working days
            // = 140.
            var importeDiarioAlta = importeIndividualBonificacion * this.calculator.DiasAltaBonificados;
            var importeDiarioBajaIT = importeIndividualBonificacion * this.calculator.DiasBajaITBonificados;
            var importeDiarioBajaERE = importeIndividualBonificacion * this.calculator.DiasBajaEREBonificados;


            var importeBonificado = importeDiarioAlta + importeDiarioBajaIT + importeDiarioBajaERE;

            // The ceiling is derived from the rounded per-day amount, the period, the day counts
            // and the part-time coefficient.
            var importeMaximoBonif = this.bonificacion.GetImporteMaximoBonificacion(sueldo, calculoNominaBase, importeIndividualBonificacion,
                        fechaInicio, fechaFin, calculator.DiasAltaBonificados, calculator.DiasBajaITBonificados, calculator.DiasBajaEREBonificados, bonificacion.Bonificacion, coeficienteBonificacion, null);

            // Reconciles the summed amount with the ceiling before the zero floor below.
            importeBonificado = this.bonificacion.NormalizarBonificacion(importeMaximoBonif, importeBonificado);

            if (importeBonificado < 0M)
            {
                importeBonificado = 0M;
            }

            // The record stores the daily value from the part-time branch alongside the capped
            // total.
            var bonificacionNomina = NominasFactory.CrearBonificacion(importeDiarioBonificacion, importeBonificado, bonificacion.Bonificacion.Descripcion, bonificacion.Bonificacion.Codigo,
                fechaInicio, fechaFin, this.calculator.DiasAltaBonificados, this.calculator.DiasBajaITBonificados, this.calculator.DiasBajaEREBonificados, this.bonificacion.Bonificacion.SistemaNacionalGarantiaJuvenil);

            return bonificacionNomina;
        }
    }
}
