/*
 * Computes the amount and builds the payroll line for an absence-days salary concept.
 * DoCalcularImporte checks the calculation, its Ficha and that record's DatosConceptosSalariales.
 * It then either prices the absence days directly or hands off to the calculator that
 * ConceptoCalculatorFactory picks for the worker's matching concept. DoCrearConcepto gets the
 * amount through CalcularImporte and passes it to NominasFactory.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
    using System;
    using System.Linq;

    internal class DiasAbsentismoConceptoCalculator : ConceptoSalarialCalculator
    {
        internal DiasAbsentismoConceptoCalculator(ConceptoSalarial concepto)
            : base(concepto)
        {
        }

        #region Protected Methods

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            if (calculo.Ficha == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FichaNullGenerarConceptoDiasAbsentismo"));
            }

            var datosConceptosSalarialesTrabajador = calculo.Ficha.DatosConceptosSalariales;

            if (datosConceptosSalarialesTrabajador == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("DatosConceptosSalarialesNullGenerarConceptoAbsentismo"));
            }

            // Days are priced directly only when positive: 3 days at a ValorDiaAbsentismo of 20.50
            // give 61.50, and a missing day value counts as zero, giving 0.
            if (calculo.DiasAbsentismo > 0)
            {
                return calculo.DiasAbsentismo * datosConceptosSalarialesTrabajador.ValorDiaAbsentismo.GetValueOrDefault();
            }

            // With zero or negative days, the amount comes from the worker's first concept whose
            // master code equals this concept's code; if there is no such concept, the result is
            // zero.
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = calculo.ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == this.concepto.Codigo);

            if (conceptoSalarialTrabajador == null)
            {
                return decimal.Zero;
            }

            decimal result = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(conceptoSalarialTrabajador).CalcularImporte(calculo);

            return result;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            decimal importe = this.CalcularImporte(calculo);

            // The amount fills both the value and the total arguments, and the quantity is
            // DiasAbsentismo even when the amount came from the delegated calculator.
            return NominasFactory.CrearConceptoSalarialNomina(
                                        this.concepto.Codigo.ToString(),
                                        this.concepto.Descripcion,
                                        calculo.DiasAbsentismo,
                                        importe,
                                        importe,
                                        decimal.Zero,
                                        false,
                                        this.concepto.EsHoraExtra());
        }
        #endregion
    }
}
