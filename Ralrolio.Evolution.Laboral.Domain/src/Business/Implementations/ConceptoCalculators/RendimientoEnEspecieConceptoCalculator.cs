/*
 * Computes the percentage PorcentajeAplicado, from the record's DatosIrpf, over the summed amounts
 * of the calculation's ConceptosEspeciesLiquidas. Pension-fund contribution concepts have
 * ImporteExcentoIrpfRD349 deducted from that sum. While summing, it also raises
 * ExcluidoReduccionSalarial when any listed concept calls for it. Aplica decides whether the
 * concept applies through the EspeciesLiquidas flag, and throws when the record has no IRPF data.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculadora para los conceptos salariales sin asociar de tipo Rendimientos en Especie
    /// </summary>
    internal class RendimientoEnEspecieConceptoCalculator : ConceptoSalarialCalculator
    {
        protected internal RendimientoEnEspecieConceptoCalculator(ConceptoSalarial concepto)
            : base(concepto)
        {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            decimal importeRendimientosEspecie = 0;

            // Each concept's amount comes from its own calculator, obtained from
            // ConceptoCalculatorFactory, and is added to the running sum.
            foreach (var conceptoEspecieLiquida in calculo.ConceptosEspeciesLiquidas)
            {
                var esAportacionEmpresaFP = false;

                //controlamos que no se resten los importes de nuestro seguro personalizado.                
                if (conceptoEspecieLiquida.AportacionesEmpresaFondosPensionesTrabajadorOrCentro)
                {
                    esAportacionEmpresaFP = true;
                }

                var calculadora = ConceptoCalculatorFactory.ObtenerCalculador(conceptoEspecieLiquida);
                importeRendimientosEspecie += calculadora.CalcularImporte(calculo);

                // The deduction sits inside the loop. ImporteExcentoIrpfRD349 is therefore
                // subtracted once for each pension-fund concept in the list, and only when the
                // calculation has a Nomina.
                if(esAportacionEmpresaFP && calculo.Nomina != null)
                {
                    if (calculo.Nomina.ImporteExcentoIrpfRD349.HasValue)
                    {
                        importeRendimientosEspecie -= calculo.Nomina.ImporteExcentoIrpfRD349.Value;
                    }
                }

                // The flag is only ever raised here, never cleared. It becomes true once any
                // concept is excluded or has ClaveCalculo W, and stays true for later iterations
                // and calls.
                this.ExcluidoReduccionSalarial = this.ExcluidoReduccionSalarial || conceptoEspecieLiquida.ExcluidoReduccionSalarialTrabajadorOrCentro || 
                   (conceptoEspecieLiquida.ClaveCalculo.HasValue && conceptoEspecieLiquida.ClaveCalculo.Value == Entities.Trabajadores.ConceptosSalariales.ClaveCalculoConceptoSalarial.W);
            }

            // The percentage is divided by 100 before multiplying: 20 over a sum of 300 gives 0.2
            // * 300 = 60, then rounded.
            return (calculo.Ficha.DatosIrpf.PorcentajeAplicado / 100 * importeRendimientosEspecie).Redondear();
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            var importe = this.CalcularImporte(calculo);
            // Uses a quantity of 1 and the amount as both the price and the total. Unlike the
            // employee-concept calculators, it passes no ClaveCalculo.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.Codigo.ToString(), this.concepto.Descripcion, 1, importe, importe, 0, false, this.concepto.EsHoraExtra());
        }

        public override bool Aplica(ICalculoNomina calculo)
        {
            var datosIRPF = calculo.Ficha.DatosIrpf;
            // A record without IRPF data is an error here rather than a case where the concept
            // simply does not apply.
            if (datosIRPF == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularRendimientosEspecieXFichaSinDatosIRPF"));
            }

            return datosIRPF.EspeciesLiquidas;
        }
    }
}
