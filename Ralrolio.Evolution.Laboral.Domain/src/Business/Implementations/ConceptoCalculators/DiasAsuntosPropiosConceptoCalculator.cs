namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
    using System.Collections.Generic;

    /// <summary>
    /// Personal-leave line whose amount comes from the base class, using the leave days and the pay
    /// items listed for personal leave.
    /// </summary>
    internal class DiasAsuntosPropiosConceptoCalculator : DiaVariacionConceptoCalculatorBase
    {
        protected internal DiasAsuntosPropiosConceptoCalculator(ConceptoSalarial concepto)
            : base(concepto)
        {
        }

        #region Public Methods

        /// <summary>
        /// Número de días a partir de los cuales se va a obtener la variación.
        /// </summary>
        /// <param name="calculo">Cálculo de nómina</param>
        /// <returns>Días</returns>
        public override decimal NumDiasVariacion(ICalculoNomina calculo)
        {
            // The day count drives both the base-class variation and the quantity printed on the
            // line.
            return calculo.DiasAsuntosPropios;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Método que recupera la lista de conceptos salariales afectados por los datos variables.
        /// </summary>
        /// <param name="calculo">Cálculo de nómina</param>
        /// <returns>Conceptos salariales afectados</returns>
        public override IEnumerable<ConceptoSalarialTrabajador> ObtenerConceptosAfectados(ICalculoNomina calculo)
        {
            // Only these items feed the variation; an empty list is handled by the base class.
            return calculo.ConceptosAsuntosPropios;
        }

        /// <summary>
        /// Devuelve el concepto calculado por este calculador de conceptos salariales.
        /// </summary>
        /// <param name="calculo">Cálculo de nómina</param>
        /// <returns>Concepto salarial calculado</returns>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            decimal importe = this.CalcularImporte(calculo);

            decimal diasAsuntosPropios = this.NumDiasVariacion(calculo);

            // Overwritten just below; the real default sits in the conditional.
            decimal valor = decimal.One;
            // Per-day value is the amount split over the days and rounded, e.g. 150 over 4 days
            // gives 37.5. With zero or negative days it falls back to 1, which avoids dividing by
            // zero; the total still carries the full amount.
            valor = diasAsuntosPropios > decimal.Zero ?
                        (importe / diasAsuntosPropios).Redondear() :
                        decimal.One;

            return NominasFactory.CrearConceptoSalarialNomina(
                                        this.concepto.Codigo.ToString(),
                                        this.concepto.Descripcion,
                                        diasAsuntosPropios,
                                        valor,
                                        importe,
                                        decimal.Zero,
                                        false,
                                        this.concepto.EsHoraExtra());
        }

        #endregion Protected Methods
    }
}
