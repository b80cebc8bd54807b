/*
 * Prices complementary hours. The worker concept's ImporteInformado is the rate per hour, and the
 * number of hours comes from the payroll calculation, chosen by the concept's calculation key.
 * GetHorasComplementarias picks festive hours for key LF, festive night hours for LFN, and
 * ordinary complementary hours for any other key or a null key. The amount and the payroll line
 * both use that same hour count. The concept adds nothing to settlements or extra pays.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class ImporteHorasComplementariasCalculator : ConceptoSalarialTrabajadorCalculator
    {
        #region Constructors

        public ImporteHorasComplementariasCalculator(ConceptoSalarialTrabajador concepto)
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

            // The amount is the rate times the hours picked for this key. For example, a rate of
            // 12.5 and 8 festive hours under key LF give 100.
            return this.concepto.ImporteInformado * this.GetHorasComplementarias(calculo);
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            var importe = this.CalcularImporte(calculo);

            // The hours are the line's quantity and ImporteInformado is its unit price, so
            // quantity times price equals the computed total.
            return Ralrolio.Evolution.Laboral.Domain.Factories.Nominas.NominasFactory.CrearConceptoSalarialNomina(
                this.concepto.ConceptoSalarialMaestro.Codigo.ToString(), this.concepto.ConceptoSalarialMaestro.Descripcion, this.GetHorasComplementarias(calculo),
                this.concepto.ImporteInformado, importe, decimal.Zero, false, this.concepto.EsHoraExtra(), null, this.concepto.ClaveCalculo);
        }

        /// <summary>
        /// Calcula el importe del concepto para el finiquito o pagas
        /// Este concepto no aporta importe a finiquitos ni pagas
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            // Zero is returned before any argument check, so this concept never adds to
            // settlements, extra pays, holidays or guarantees.
            return decimal.Zero;
        }

        private decimal GetHorasComplementarias(ICalculoNomina calculo)
        {
            // Ordinary complementary hours are the default, and only the keys LF and LFN replace
            // them.
            var importe = calculo.HorasComplementarias;

            if (this.concepto.ClaveCalculo != null && this.concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.LF)
            {
                importe = calculo.HorasComplementariasFestivas;
            }
            else if (this.concepto.ClaveCalculo != null && this.concepto.ClaveCalculo == ClaveCalculoConceptoSalarial.LFN)
            {
                importe = calculo.HorasComplementariasFestivasNocturnas;
            }

            return importe;
        }
        #endregion
    }
}
