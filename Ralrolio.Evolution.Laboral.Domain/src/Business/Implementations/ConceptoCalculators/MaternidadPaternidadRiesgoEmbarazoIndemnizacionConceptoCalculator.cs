/*
 * Builds payroll lines for the maternity/paternity and pregnancy-risk INSS concepts that carry a
 * number of days but no money. DoCalcularImporte returns zero. DoCrearConcepto still calls the
 * base CalcularImporte, then takes the day count from the calculation's IT benefit results through
 * CantidadDiasPrestacion. CantidadDiasPrestacion picks the day count by comparing the concept code
 * with the two enum codes. The unit price, the amount and the last numeric argument are all zero,
 * so the line shows only days.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class MaternidadPaternidadRiesgoEmbarazoIndemnizacionConceptoCalculator : ConceptoSalarialCalculator
    {
        #region Constructors

        internal MaternidadPaternidadRiesgoEmbarazoIndemnizacionConceptoCalculator(ConceptoSalarial concepto)
            : base(concepto)
        {
        }

        #endregion

        #region ConceptoSalarialCalculator Members

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            return decimal.Zero;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            // The return value is not used; the call still goes through the base CalcularImporte
            // before the line is built.
            this.CalcularImporte(calculo);

            decimal cantidad = decimal.Zero;

            var calculoNomina = calculo as CalculoNominaBase;

            if (calculoNomina == null)
            {
                // A calculation that is not a CalculoNominaBase is rejected, because the IT
                // benefit results are read from that type.
                throw new InvalidOperationException();
            }

            // When there are no IT benefit results, the quantity stays zero.
            if (calculoNomina.CalculoPrestacionesIT != null)
            {
                cantidad = this.CantidadDiasPrestacion(calculoNomina.CalculoPrestacionesIT);
            }

            return Ralrolio.Evolution.Laboral.Domain.Factories.Nominas.NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo.ToString(),
                concepto.Descripcion, cantidad, decimal.Zero, decimal.Zero, decimal.Zero, false, concepto.EsHoraExtra());
        }

        #endregion

        private decimal CantidadDiasPrestacion(CalculoPrestacionEIndemnizacion calculoPrestaciones)
        {
            decimal cantidad = decimal.Zero;

            var codigoMaternidadPaternidad = ConceptosNominaEnum.IndemnizacionMaternidadINSS.GetIntValue();
            var codigoRiesgoEmbarazo = ConceptosNominaEnum.IndemnizacionRiesgoEmbarazoINSS.GetIntValue();

            // A concept code that matches neither enum value gives zero days.
            if (this.concepto.Codigo == codigoMaternidadPaternidad)
            {
                cantidad = calculoPrestaciones.CantidadDiasMaternidadPaternidad;
            }
            else if (this.concepto.Codigo == codigoRiesgoEmbarazo)
            {
                cantidad = calculoPrestaciones.CantidadDiasRiesgoEmbarazo;
            }

            return cantidad;
        }
    }
}
