/*
 * Returns the ImporteBruto of the informed bases held on a CalculoNominaBase as the concept
 * amount, and zero in every other case. Each amount calculation marks the calculator as excluded
 * from salary reduction. No payroll line is created when the calculation is not a
 * CalculoNominaBase.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculador del concepto de Kalkulo para el origen de salario SalariosTramitacion
    /// </summary>
    internal class SalariosTramitacionConceptoCalculator : ConceptoSalarialCalculator
    {
        protected internal SalariosTramitacionConceptoCalculator(ConceptoSalarial concepto) : base(concepto)
        {
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // Set before any check, so the flag is true even when 0 is returned.
            ExcluidoReduccionSalarial = true;
            var calculoNomina = calculo as CalculoNominaBase;
            if (calculoNomina == null)
            {
                return 0;
            }

            // Zero is returned both when there are no informed bases and when their gross amount
            // is 0.
            if (!calculoNomina.HasBasesInformadas || 
                (calculoNomina.BasesInformadas != null && calculoNomina.BasesInformadas.ImporteBruto == 0))
            {
                return 0;
            }

            return calculoNomina.BasesInformadas.ImporteBruto;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            // Returns null instead of a line with a zero amount, so callers must allow for no
            // concept being created.
            if (!(calculo is CalculoNominaBase))
            {
                return null;
            }

            var importe = this.CalcularImporte(calculo);
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.Codigo.ToString(), this.concepto.Descripcion, 1, importe, importe, 0, false, 
                this.concepto.EsHoraExtra());
        }
    }
}
