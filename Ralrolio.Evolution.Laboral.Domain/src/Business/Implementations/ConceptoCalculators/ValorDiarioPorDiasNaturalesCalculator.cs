using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Calculadora del tipo ValorDiarioPorDiasNaturales
    /// </summary>
    internal class ValorDiarioPorDiasNaturalesCalculator : ConceptoSalarialTrabajadorCalculator
    {
        private int numDiasNaturales;

        internal ValorDiarioPorDiasNaturalesCalculator(ConceptoSalarialTrabajador concepto)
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

            // The natural days of the period in alta (from the later of its start and the record's start to the earlier of its
            // end and the leave), less the natural days of sick leave of the record in the period: they are paid as benefit.
            // E.g. a daily value of 10 over a 31-day month gives 310; leaving on the 15th, 150.
            this.numDiasNaturales = 0;
            DateTime inicio, fin;
            if (DiasCalculoNominaHelper.EvaluarFechasValidas(calculo.FechaInicio, calculo.FechaFin, calculo.Ficha.DatosContrato, out inicio, out fin) && inicio <= fin)
            {
                var calculoBase = (CalculoNominaBase)calculo;
                var diasBaja = (calculo.Variaciones ?? new List<VariacionBase>()).OfType<VariacionPeriodoIT>().Sum(x => x.NumDiasBajaNatural(calculoBase, false));
                this.numDiasNaturales = Math.Max(0, DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(inicio, fin) - (int)diasBaja);
            }

            return this.concepto.Importe * this.numDiasNaturales;
        }

        /// <summary>
        /// Crea un concepto a guardar en la hoja de cálculo o nómina final de la ficha para el tipo de cálculo <see cref="TipoCalculoConceptoSalarial.ValorDiarioPorDiasNaturales"/>
        /// </summary>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            var importe = this.CalcularImporte(calculo);
            // Runs after CalcularImporte because numDiasNaturales is only set during that call.
            return NominasFactory.CrearConceptoSalarialNomina(this.concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                this.concepto.ConceptoSalarialMaestro.Descripcion, this.numDiasNaturales, this.concepto.Importe, importe, 0, false, this.concepto.EsHoraExtra(), claveCalculo: this.concepto.ClaveCalculo);
        }


        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null,
            bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            if (finiquito)
            {
                //En los finiquitos se toman los días naturales del año completo.
                var diasNaturalesAnual = this.ObtenerNumDiasNaturalesAnual(calculo);

                return this.concepto.Importe * diasNaturalesAnual;
            }

            // Outside settlements only the daily value is returned, and the days are left to the
            // caller.
            return this.concepto.Importe;
        }

        private decimal ObtenerNumDiasNaturalesAnual(ICalculoNomina calculo)
        {
            var fechaCalculo = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();

            var fechaHasta = fechaCalculo.AddYears(1).AddDays(-1).EndOfDay();
            var diasNaturalesEnAnualidad = (decimal) DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(fechaCalculo, fechaHasta);

            return diasNaturalesEnAnualidad;
        }
    }
}
