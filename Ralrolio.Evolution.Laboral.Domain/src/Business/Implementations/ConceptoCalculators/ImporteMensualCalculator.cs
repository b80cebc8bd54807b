/*
 * Prorates a monthly amount by the days the worker accrues in the period: the concept's Importe is
 * divided by the month's days and multiplied by the accrued days. When salary guarantee for IT and
 * holiday periods applies, sick-leave days are added and ERE days are taken away, and the result
 * is kept between zero and the month's days. For part-time calculations on a CalculoNominaBase,
 * the accrued days are worked out again from the active days for accrual. DoCrearConcepto repeats
 * the part-time step to set the line quantity. DoCalcularImporteConceptoPagasFiniquitos works from
 * the full, unprorated Importe.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    internal class ImporteMensualCalculator : ConceptoSalarialTrabajadorCalculator
    {
        #region Constructors

        internal ImporteMensualCalculator(ConceptoSalarialTrabajador concepto)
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

            var importe = this.concepto.Importe;

            // A zero DiasMes would make the final division fail, so it is rejected first with a
            // NoSePuedeCalcularImporteConceptoException and a translated message.
            if (calculo.DiasMes == decimal.Zero)
            {
                throw new NoSePuedeCalcularImporteConceptoException(Ralrolio.Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("NumDiasMesCero"));
            }

            // Se toman los días devengados
            decimal dias = calculo.DiasDevengados;

            // Si realmente el concepto se debe cargar hay que sumarle los días de baja y restarle los de ERE
            // Se refiere a conceptos que admiten Garantía Salarial.
            if (this.HasGarantizarBrutosLiquidosEnITyVacaciones && calculo.AplicaParticularidad(Calculos.Particularidades.ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
            {
                // For example, 20 accrued days plus 8 leave days minus 3 ERE days in a 30-day
                // month give 25 days.
                dias = dias + calculo.DiasBajaDevengados - calculo.DiasEreDevengados;

                // Keeping dias between zero and DiasMes keeps the prorated amount between zero and
                // the full monthly Importe. For example, 28 days plus 5 leave days in a 30-day
                // month are cut back to 30.
                if (dias > calculo.DiasMes)
                {
                    dias = calculo.DiasMes;
                }

                if (dias < decimal.Zero)
                {
                    dias = decimal.Zero;
                }
            }
            
            // Si es una nomina de parciales hay que controlar los dias que estiene activa
            decimal numDiasMes = calculo.DiasMes;
            if (calculo is CalculoNominaBase)
            {
                var calculoNomina = calculo as CalculoNominaBase;
                if (calculoNomina != null && calculoNomina.Ficha.EsCalculoTiempoParcial)
                {
                    // In a part-time calculation, dias is derived again from the active days, so
                    // any guarantee adjustment made above is replaced.
                    numDiasMes = calculoNomina.ObtenerDiasActivosParaDevengo(calculoNomina.FechaInicio, calculoNomina.FechaFin, false, false);

                    dias = calculoNomina.ObtenerDiasDevengadosDevengo(numDiasMes);
                }
            }

            // Only dias is used in the formula here, and numDiasMes is used only to derive the
            // part-time days. For example, an Importe of 1500 with DiasMes 30 and 20 days gives
            // 1000.
            return (importe / calculo.DiasMes) * dias;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            decimal importe = this.CalcularImporte(calculo);

            // The line quantity starts from the plain accrued days, without the guarantee
            // adjustment used for the amount. Only the part-time case below replaces it.
            decimal diasDevengados = calculo.DiasDevengados;

            // Si es una nomina de parciales hay que controlar los dias que estiene activa
            if (calculo is CalculoNominaBase)
            {
                var calculoNomina = calculo as CalculoNominaBase;
                if (calculoNomina != null && calculoNomina.Ficha.EsCalculoTiempoParcial)
                {
                    decimal diasMes = calculoNomina.ObtenerDiasActivosParaDevengo(calculoNomina.FechaInicio, calculoNomina.FechaFin, false, false);

                    diasDevengados = calculoNomina.ObtenerDiasDevengadosDevengo(diasMes);
                }
            }

            // The unit price is the amount divided by the quantity, and it is zero when the
            // quantity is zero or less.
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
            
            if (finiquito)
            {
                // A settlement takes twelve monthly amounts whatever the days worked. For example,
                // an Importe of 1500 gives 18000.
                return this.concepto.Importe * 12;
            }

            // Otherwise the full monthly Importe is spread over dias, and a missing, zero or
            // negative dias counts as 1.
            return this.concepto.Importe / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
        }

        #endregion
    }
}
