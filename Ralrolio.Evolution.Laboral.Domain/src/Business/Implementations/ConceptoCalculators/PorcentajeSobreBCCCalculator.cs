/*
 * Computes a concept as a percentage (Importe) of the BCCDiasAlta value of a simulated payroll
 * with variations, then adds what GetBCCITPPE returns for this concept. DoCalcularImporte builds
 * the simulated payroll on the calculation object when it is missing, so later calls reuse it. It
 * also stores the base it used in a property, which DoCrearConcepto later passes to the payroll
 * line. Extra-pay and settlement prorations get zero from this calculator.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculadora del tipo PorcentajeSobreBCC
    /// </summary>
    internal class PorcentajeSobreBCCCalculator : ConceptoSalarialTrabajadorCalculator
    {        
        protected internal PorcentajeSobreBCCCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
            // Set at construction, so every instance of this calculator carries the flag whatever
            // the concept is.
            this.ExcluidoReduccionSalarial = true;
        }

        /// <summary>
        /// base aportación empresa geroa de la nomina
        /// </summary>
        private decimal BaseAportacionEmpresaGeroa { get; set; }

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

            var calculoNominaBase = calculo as CalculoNominaBase;
            // The simulation is only requested while none is stored on the calculation object. The
            // three true flags are passed through unchanged to
            // CalcularNominaSimuladaConVariaciones.
            if (calculoNominaBase.NominaSimuladaConVariaciones == null)
            {
                // PROTECCION CONTRA DOS PASADAS, PARA EL CALCULO DE IT PP, QUE USARA EL OBJETO DE PRODUCTIVIDAD DEL CONVENIO.
                calculoNominaBase.CalcularNominaSimuladaConVariaciones(calculoNominaBase, true, true, true);                
            }

            decimal res = 0;
            // If the simulation is still null after the attempt, res stays 0.
            // BaseAportacionEmpresaGeroa then keeps its earlier value, which is 0 on a fresh
            // instance.
            if (calculoNominaBase.NominaSimuladaConVariaciones != null)
            {
                this.BaseAportacionEmpresaGeroa = calculoNominaBase.NominaSimuladaConVariaciones.BCCDiasAlta;
                // Importe is read as a percentage. For example, BCCDiasAlta 1500 with Importe 2
                // gives 1500 * 2 / 100 = 30, and GetBCCITPPE for this concept is added on top.
                res =  (((this.BaseAportacionEmpresaGeroa) * importe) / 100) + calculoNominaBase.GetBCCITPPE(this.concepto);   
                // BCCITPPE is added only after res is computed. The percentage therefore applies
                // to BCCDiasAlta alone, while the stored base, shown on the payroll line, includes
                // both.
                this.BaseAportacionEmpresaGeroa += calculoNominaBase.BCCITPPE;               
            }


            return res.Redondear();
        }

        /// <summary>
        /// Crea un concepto a guardar en la nómina para el tipo de cálculo <see cref="TipoCalculoConceptoSalarial.PorcentajeSobreBCC"/>
        /// </summary>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // The amount must be obtained before the call below, because
            // BaseAportacionEmpresaGeroa is only written by DoCalcularImporte.
            var importe = this.CalcularImporte(calculo);
            // Passes, in this order, the percentage (Importe), the stored base and the computed
            // amount, followed by 0 and true.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, this.concepto.Importe, this.BaseAportacionEmpresaGeroa, importe, 
                0, true, this.concepto.EsHoraExtra(), claveCalculo: this.concepto.ClaveCalculo);
        }

        /// <summary>
        /// No muestra importes
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null,
            bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            // Always returns 0 whatever the arguments, so this concept adds nothing to extra-pay,
            // holiday or settlement prorations.
            return 0;
        }
    }
}
