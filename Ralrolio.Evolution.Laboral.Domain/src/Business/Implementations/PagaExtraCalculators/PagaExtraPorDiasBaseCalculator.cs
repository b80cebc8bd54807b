namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators
{
    using Entities.Empresas.Convenios;
    using Entities.Trabajadores.ConceptosSalariales;
    using Calculos;
        
    /// <summary>
    /// Prorates by days: the total is divided by the payment days and multiplied by the days
    /// contributed while employed.
    /// </summary>
    internal abstract class PagaExtraPorDiasBaseCalculator : PagaExtraBaseCalculator
    {
        protected PagaExtraPorDiasBaseCalculator(PagaExtra pagaExtra)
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

            decimal importe = this.CalcularImporteTotalPaga(concepto, calculoNomina, false, false, false);
            return this.ProrratearImporte(importe, calculoNomina);
        }

        protected override decimal ProrratearImporte(decimal importe, CalculoNominaBase calculoNomina)
        {
            decimal diasPagaExtra;

            diasPagaExtra = 0;

            // A worker employed the whole period uses all the period days. Otherwise only the days
            // employed inside the period count.
            if (this.AltaTodoElPeriodoDeLaPaga(calculoNomina, true))
            {
                // Si el trabajador tiene alta todo el periodo
                // días de la paga 
                diasPagaExtra = this.DiasDelPeriodoDeLaPaga(calculoNomina, true);
            }
            else
            {
                diasPagaExtra = this.DiasAltaDentroDeLaPaga(calculoNomina, true);
            }

            // A fixed amount overrides the line above and uses the plain period days, ignoring the
            // proration flag and the employment dates.
            if (this.HasImporteFijo == true)
            {
                diasPagaExtra = this.DiasDelPeriodoDeLaPaga(calculoNomina);
            }

            decimal diasCotizadosAlta;
            diasCotizadosAlta = 0;
            // Month-by-month payment, or calculation from prorated amounts, uses the contributed
            // days counted for this payment. Otherwise the month's contributed days are used.
            if (this.DistribucionPagaExtra == DistribucionPagasExtra.AbonarMesAMes ||
                this.PagaExtra.FormaCalculoPagaExtra == FormaCalculoPagaExtra.ImporteSegunImportesProrrateados ||
                calculoNomina.AplicaCalculoPagasExtraSegunImporteProrrateado())
            {
                diasCotizadosAlta = this.ObtenerDiasCotizadosParaLaPaga(calculoNomina, true);
            }
            else
            {
                diasCotizadosAlta = calculoNomina.DiasCotizadosAlta;
            }

            // Zero payment days gives 0 instead of dividing by zero. Example: 1800 over 180 days
            // with 30 contributed days gives 300.
            return diasPagaExtra == 0 ? 0 : (importe / diasPagaExtra) * diasCotizadosAlta;
        }

        protected override decimal CalcularProrrataAAbonar(ConceptoSalarialTrabajador concepto, CalculoNominaBase calculoNomina)
        {
            if (concepto == null)
            {
                throw new System.ArgumentNullException("concepto");
            }

            decimal importe = this.CalcularImporteTotalPaga(concepto, calculoNomina, false, false, false);
            return this.ProrratearImporteAAbonar(importe, calculoNomina);
        }
    }
}
