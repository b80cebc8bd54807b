/*
 * Works out a salary concept's amount by running the worker concept's formula expression through
 * CompilerFormula. The formula is evaluated against the payroll calculation, cast to
 * CalculoNominaBase, and that calculation's repository factory. DoCalcularImporte evaluates the
 * formula and rounds the result. DoCrearConcepto gets that amount through the base CalcularImporte
 * and builds the payroll line with the accrued days and a per-day price.
 * DoCalcularImporteConceptoPagasFiniquitos reuses the same amount for settlements and extra pays,
 * but a guarantee request evaluates the formula again for the guarantee day. A null or empty
 * formula stops the calculation with an InvalidOperationException that carries a translated
 * message.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Core.Infraestructure.Utils;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class FormulaCalculator : ConceptoSalarialTrabajadorCalculator
    {
        #region Constructors

        protected internal FormulaCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
        }

        #endregion

        #region ConceptoSalarialTrabajadorCalculator Members

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // A null Formula and an empty expression both count as having no formula assigned, so
            // the compiler is never built without an expression to parse.
            if (this.concepto.Formula == null || string.IsNullOrEmpty(this.concepto.Formula.Expresion))
            {
                throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoFormulaAsignadaCalculoConcepto"));
            }

            // Hay que pasarle los conceptos para que los saque en el compilador de fórmulas
            var compilador = new CompilerFormula(this.concepto.Formula.Expresion, (calculo as CalculoNominaBase).RepositoryFactory);

            // The concept is passed as a named argument so the formula can use this worker
            // concept's data, and the result is rounded with Redondear before it is returned.
            var cantidad = compilador.Execute(calculo as CalculoNominaBase, concepto: this.concepto);

            return cantidad.Redondear();
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var importe = this.CalcularImporte(calculo);
            decimal diasDevengados = calculo.DiasDevengados;

            // The unit price is the amount divided by the accrued days, and it is set to zero when
            // no days are accrued so there is no division by zero. For example, an amount of 300
            // over 30 days gives 10 per day.
            return Ralrolio.Evolution.Laboral.Domain.Factories.Nominas.NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, diasDevengados, diasDevengados > decimal.Zero ? importe / diasDevengados : decimal.Zero,
                importe, decimal.Zero, false, this.concepto.EsHoraExtra(), null, this.concepto.ClaveCalculo);

        }

        /// <summary>
        /// Calcula el importe del concepto para el finiquito o pagas
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // For a settlement the monthly formula amount is turned into a yearly one by
            // multiplying by 12, so a monthly 150 becomes 1800. The dias argument and the other
            // flags are not used on this path.
            if (finiquito)
            {
                return this.CalcularImporte(calculo) * 12;
            }

            if (garantia)
            {
                if (this.concepto.Formula == null || string.IsNullOrEmpty(this.concepto.Formula.Expresion))
                {
                    throw new InvalidOperationException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NoFormulaAsignadaCalculoConcepto"));
                }

                // Hay que pasarle los conceptos para que los saque en el compilador de fórmulas
                var compilador = new CompilerFormula(this.concepto.Formula.Expresion, (calculo as CalculoNominaBase).RepositoryFactory);

                // This path does not call DoCalcularImporte, so the formula check is repeated
                // here. Execute is called with the fifth flag set to true and with diaGarantia,
                // not with the concept argument used for the regular amount.
                return compilador.Execute(calculo as CalculoNominaBase, false, false, false, true, null, diaGarantia).Redondear();
            }
            else
            {
                // Otherwise the amount is spread over dias, and a missing, zero or negative dias
                // counts as 1. For example, 300 with dias 30 gives 10, and 300 with no dias stays
                // 300.
                return this.CalcularImporte(calculo) / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
            }
        }

        #endregion
    }
}
