/*
 * Computes the amount and builds the payroll line for a sanction-days salary concept.
 * DoCalcularImporte requires the calculation, its Ficha and the DatosConceptosSalariales record,
 * then prices the sanction days. It adds whatever the calculator that ConceptoCalculatorFactory
 * picks yields for the worker's matching concept. DoCrearConcepto obtains the total through
 * CalcularImporte and hands it to NominasFactory with DiasSancion as the quantity.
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

    internal class DiasSancionConceptoCalculator : ConceptoSalarialCalculator
    {
        internal DiasSancionConceptoCalculator(ConceptoSalarial concepto)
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
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FichaNullXGenerarConceptoDiasSancion"));
            }

            var datosConceptosSalarialesTrabajador = calculo.Ficha.DatosConceptosSalariales;

            if (datosConceptosSalarialesTrabajador == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("DatosConceptosSalarialesNullGenerarConceptoDiasSancion"));
            }

            // The product is kept nullable: a missing ValorDiaSancion makes it null, and the later
            // GetValueOrDefault calls turn that into zero rather than throwing.
            decimal? importeDeduccion = calculo.DiasSancion * datosConceptosSalarialesTrabajador.ValorDiaSancion;

            // Unlike the absence calculator, the day amount is kept in both branches rather than
            // replaced; if the worker has no matching concept, only the day amount is returned.
            ConceptoSalarialTrabajador conceptoSalarialTrabajador = calculo.GetConceptoSalarialTrabajador(this.concepto);

            if (conceptoSalarialTrabajador == null)
            {
                return importeDeduccion.GetValueOrDefault();
            }

            decimal importeCotizacion = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(conceptoSalarialTrabajador).CalcularImporte(calculo);

            // Both parts are summed: 2 days at 30 give 60, and a delegated amount of 15 raises the
            // result to 75.
            return importeDeduccion.GetValueOrDefault() + importeCotizacion;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            decimal importe = this.CalcularImporte(calculo);

            return NominasFactory.CrearConceptoSalarialNomina(
                                        this.concepto.Codigo.ToString(),
                                        this.concepto.Descripcion,
                                        calculo.DiasSancion,
                                        importe,
                                        importe,
                                        decimal.Zero,
                                        false,
                                        this.concepto.EsHoraExtra());
        }

        #endregion
    }
}
