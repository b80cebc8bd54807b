using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculadora del tipo ImporteMensualCoeficiente
    /// </summary>
    internal class ImporteMensualCoeficienteCalculator : ConceptoSalarialTrabajadorCalculator
    {
        private decimal Coeficiente { get; set; }

        internal ImporteMensualCoeficienteCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
        }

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

            // On regularisation payslips the Importe already arrives prorated, so it must not be
            // prorated again here.
            var importe = this.concepto.Importe; //En los calculadores de las nóminas de regularización, ya vendrá el importe prorrateado

            // Zero days in the month would make the coefficient divide by zero, so it is rejected
            // with a translated message.
            if (calculo.DiasMes == 0)
            {
                throw new NoSePuedeCalcularImporteConceptoException(ResourceProviderFactory.TranslateLabel("NumDiasMesCero"));
            }

            var diasDevengados = calculo.DiasDevengados;
            if (this.HasGarantizarBrutosLiquidosEnITyVacaciones &&
                calculo.AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
            {
                // When this rule applies, days off sick count as accrued while ERE days do not, so
                // the pay stays whole during IT and holidays.
                diasDevengados = diasDevengados + calculo.DiasBajaDevengados - calculo.DiasEreDevengados;
                
                //Si los días devengados + días de baja devengados - días de ERE devengados son mayores a los días del mes tampoco
                //podemos añadirlos, ya que nos petará la nómina al no cuadrar bases de dias con la BCC.
                if(diasDevengados > calculo.DiasMes)
                    diasDevengados = calculo.DiasMes;

                // The result is held between 0 and the days in the month.
                if (diasDevengados < 0)
                    diasDevengados = 0;
            }
            // The coefficient is rounded before use, e.g. 15 of 30 days gives 0.5, so 1200 becomes
            // 600.
            this.Coeficiente = (diasDevengados / calculo.DiasMes).Redondear();

            return importe * this.Coeficiente; 

        }

        /// <summary>
        /// Crea un concepto a guardar en la nómina para el tipo de cálculo <see cref="TipoCalculoConceptoSalarial.ImporteMensualCoeficiente"/>
        /// </summary>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var importe = this.CalcularImporte(calculo);
            // The unit value is recovered by dividing by the coefficient. A coefficient of 0 gives
            // 0 instead of a division by zero.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, this.Coeficiente, this.Coeficiente > 0 ? importe / this.Coeficiente : 0, importe, 0, false, this.concepto.EsHoraExtra(), claveCalculo: this.concepto.ClaveCalculo);
        }

        /// <summary>
        /// Realiza el cálculo de importe del concepto para el caso de los prorrateos de pagas extras de finiquitos.
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null,
            bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            if(finiquito)
                return this.concepto.Importe * 12;

            // Null, zero or negative days divide by 1.
            return this.concepto.Importe / (dias.HasValue && dias.Value > 0 ? dias.Value : 1);
        }
    }
}
