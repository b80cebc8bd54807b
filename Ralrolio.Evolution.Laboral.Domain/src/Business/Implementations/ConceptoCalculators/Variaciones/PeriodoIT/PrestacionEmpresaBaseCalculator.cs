/*
 * Base for the IT-period concept calculators. Each subclass picks one amount and one day count out
 * of the CalculoPrestacionEIndemnizacion attached to the payroll calculation. This class turns
 * those two values into a salary payroll line, with the amount as devengo and zero deduction. Both
 * entry points accept only a CalculoNominaBase. When no IT benefit calculation is attached, the
 * amount is zero and the day count stays at its default of zero.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones.PeriodoIT
{
    internal abstract class PrestacionEmpresaBaseCalculator : ConceptoSalarialCalculator
    {
        protected abstract decimal ImportePrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones);
        protected abstract decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones);

        internal PrestacionEmpresaBaseCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // Any other ICalculoNomina implementation throws InvalidOperationException with no
            // message.
            if (calculo is not CalculoNominaBase calculoNominaBase)
            {
                throw new InvalidOperationException();
            }

            // With no IT calculation attached, zero is returned without consulting the subclass.
            if(calculoNominaBase.CalculoPrestacionesIT == null)
                return decimal.Zero;

            return ImportePrestacion(calculoNominaBase.CalculoPrestacionesIT);
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            var importe = CalcularImporte(calculo);
            decimal canitdad = default;
            if (calculo is not CalculoNominaBase calculoNominaBase)
            {
                throw new InvalidOperationException();
            }

            // The line is still created when the IT calculation is null, with quantity zero.
            if (calculoNominaBase.CalculoPrestacionesIT != null)
            {
                canitdad = CantidadDiasPrestacion(calculoNominaBase.CalculoPrestacionesIT);
            }


            var devengo = importe;
            // The day count is the quantity. The amount goes both in the next numeric position and
            // as devengo, followed by zero, and the hour-extra flag comes from the concept.
            return NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo.ToString(), concepto.Descripcion, canitdad, importe, devengo,
                decimal.Zero, isPorcentaje: false, isHoraExtra: concepto.EsHoraExtra());
        }
    }
}
