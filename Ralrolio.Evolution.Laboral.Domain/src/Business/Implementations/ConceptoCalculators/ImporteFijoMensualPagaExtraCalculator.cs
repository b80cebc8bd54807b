/*
 * Handles a fixed monthly concept linked to extra pays whose regular payroll amount is zero.
 * DoCalcularImporte returns zero and, as its comment says, the real amount is produced when the
 * extra pay concepts are generated. DoCrearConcepto still writes a payroll line with a quantity of
 * one, priced at whatever the base CalcularImporte returns. This concept adds nothing to
 * settlements, and for other pay requests it spreads the configured monthly Importe over the days
 * given.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class ImporteFijoMensualPagaExtraCalculator : ConceptoSalarialTrabajadorCalculator
    {
        #region Constructors

        internal ImporteFijoMensualPagaExtraCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
        }

        #endregion

        #region ConceptoSalarialTrabajadorCalculator Members

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // El calculo del importe se realiza en la generación de conceptos de pagas extras
            return decimal.Zero;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            decimal importe = CalcularImporte(calculo);

            // The quantity is fixed at one, so the unit price and the total are passed the same
            // value.
            return Ralrolio.Evolution.Laboral.Domain.Factories.Nominas.NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, decimal.One, importe, importe, decimal.Zero, false, this.concepto.EsHoraExtra(), null, this.concepto.ClaveCalculo);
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

            if (finiquito)
            {
                // Settlements always get zero from this concept, whatever the days or other flags.
                return decimal.Zero;
            }
            else
            {
                // A missing, zero or negative dias divides by 1. For example, an Importe of 600
                // with dias 30 gives 20.
                return this.concepto.Importe / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
            }
        }
        #endregion
    }
}
