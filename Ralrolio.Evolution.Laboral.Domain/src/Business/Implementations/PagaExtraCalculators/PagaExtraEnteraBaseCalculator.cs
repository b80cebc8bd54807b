namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;
    using Entities.Trabajadores.ConceptosSalariales;
    using Calculos;
    using Core.Infraestructure.Utils;
    using System;

    /// <summary>
    /// Base for the whole-payment calculators. The full payment is spread over the days of its own
    /// period, then scaled to the days of this month that were not discounted.
    /// </summary>
    internal abstract class PagaExtraEnteraBaseCalculator : PagaExtraBaseCalculator
    {
        internal PagaExtraEnteraBaseCalculator(PagaExtra pagaExtra)
            : base(pagaExtra)
        {
        }

        /// <summary>
        /// El sueldo base mensual del convenio se prorratea en 12 meses, pero se aplica una
        ///  factor de prorrateo para la paga extra semestral ya que se abona en 6 meses.
        /// [Importe PagaExtra Base BrutoMes] x [Días periodo de cobro] / [Días mes]
        /// </summary>
        /// <param name="concepto">concepto salarial del trabajador</param>
        /// <param name="calculoNomina">cálculo de nómina del trabajador</param>
        /// <returns>El importe prorrateado</returns>
        protected override decimal CalcularProrrata(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina)
        {
            if (concepto == null)
            {
                throw new System.ArgumentNullException("concepto");
            }

            // With all three flags false this is the full payment total, before any proration.
            decimal importe = this.CalcularImporteTotalPaga(concepto, calculoNomina, false, false, false);
            return this.ProrratearImporte(importe, calculoNomina);
        }

        /// <summary>
        /// Same total as CalcularProrrata, but it goes through the amount-to-pay proration, which
        /// may be overridden separately.
        /// </summary>
        protected override decimal CalcularProrrataAAbonar(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina)
        {
            if (concepto == null)
            {
                throw new System.ArgumentNullException("concepto");
            }

            decimal importe = this.CalcularImporteTotalPaga(concepto, calculoNomina, false, false, false);
            return this.ProrratearImporteAAbonar(importe, calculoNomina);
        }

        /// <summary>
        /// El sueldo base mensual del convenio se prorratea en 12 meses, pero se aplica un
        ///  factor de prorrateo para la paga extra semestral ya que se abona en 6 meses.
        /// [Importe PagaExtra Base BrutoMes] x [Días periodo de cobro] / [Días mes]
        /// </summary>
        /// <param name="importe">Importe a prorratear</param>
        /// <param name="calculoNomina">Cálculo de nómina del trabajador</param>
        /// <returns>The prorrata importe</returns>
        protected override decimal ProrratearImporte(decimal importe, CalculoNominaBase calculoNomina)
        {
            // The divisor is the actual days of the payment period, not FactorProrrateo. Example:
            // 3000 over a 180-day period, with 30 month days and 5 discounted, gives 3000 / 180 *
            // 25 = 416.67. A zero-day period throws DivideByZeroException.
            var factorProrrateo = this.DiasDelPeriodoDeLaPaga(calculoNomina);
            var dias = calculoNomina.DiasMes - this.DiasDescontadosEnElPeriodo(calculoNomina, true);
            return (importe / factorProrrateo) * dias;
        }

        /// <summary>
        /// Moves the start and end dates before the base day count. The start can move to the hire
        /// month, to one year after the period start, or to the seniority month. The end can move
        /// to the termination day.
        /// </summary>
        protected override decimal DiasDesdeElAlta(CalculoNominaBase calculo, DateTime fechaAlta, DateTime finPaga)
        {
            DateTime inicioPaga = PagaExtra.FechaInicioDeLaPaga(calculo, false);
            DateTime finPagaExtra = PagaExtra.FechaFinDeLaPaga(calculo, false);
            DateTime finPeriodo = PagaExtra.FechaCalculoPeriodo(calculo, false);

            // Si la fecha de alta es en el mismo periodo de la paga
            if (calculo.Ficha.DatosContrato.FechaAlta.Value.StartOfMonth() >= inicioPaga
                && (calculo.AplicaCalculoPagasExtraPorFechaAlta() || !calculo.Ficha.RazonDuplicacion.HasValue || (calculo.Ficha.RazonDuplicacion.HasValue && calculo.Ficha.RazonDuplicacion.Value == 0)))
            {
                fechaAlta = calculo.Ficha.DatosContrato.FechaAlta.Value.StartOfMonth();
            }
            else if (calculo.Ficha.DatosContrato.FechaBaja.HasValue
                    && finPagaExtra < calculo.Ficha.DatosContrato.FechaBaja.Value)
            {
                // If termination falls after the payment period ends, the start moves to one year
                // after the period start.
                fechaAlta = this.PagaExtra.FechaInicioDeLaPaga(calculo, false).AddYears(+1);
            }
            else if (!calculo.AplicaCalculoPagasExtraPorFechaAlta())
            {
                if (calculo.Ficha.DatosContrato.FechaAntiguedad.HasValue)
                {
                    // Seniority moves the start only when it falls inside the payment period, and
                    // then to the first day of its month.
                    if (calculo.Ficha.DatosContrato.FechaAntiguedad.Value.Between(inicioPaga, finPagaExtra))
                    {
                        fechaAlta = calculo.Ficha.DatosContrato.FechaAntiguedad.Value.StartOfMonth();
                    }
                }
            }

            if (calculo.Ficha.DatosContrato.FechaBaja.HasValue)
            {
                // The end is cut to the termination day when termination is inside the period or
                // on or after the calculation date. This happens only if the termination month
                // ends after the period starts.
                if (calculo.Ficha.DatosContrato.FechaBaja.Value.EndOfMonth() <= finPagaExtra
                        || finPeriodo <= calculo.Ficha.DatosContrato.FechaBaja.Value.EndOfMonth())
                {
                    if (calculo.Ficha.DatosContrato.FechaBaja.Value.EndOfMonth() > inicioPaga)
                    {
                        finPaga = calculo.Ficha.DatosContrato.FechaBaja.Value.EndOfDay();
                    }
                }
            }

            return base.DiasDesdeElAlta(calculo, fechaAlta, finPaga);
        }
    }
}
