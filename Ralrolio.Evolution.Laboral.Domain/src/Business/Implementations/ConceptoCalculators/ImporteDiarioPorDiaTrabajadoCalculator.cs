using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Core.Infraestructure.Utils;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Pays the concept's daily amount once per Monday-to-Friday day accrued in the period, for
    /// example 22 days at 3.50 gives 77.00.
    /// </summary>
    internal class ImporteDiarioPorDiaTrabajadoCalculator : ConceptoSalarialTrabajadorCalculator
    {
        #region Members

        /// <summary>
        /// Cached weekday count, filled on first use so the amount and the payslip line use the
        /// same figure.
        /// </summary>
        decimal? diasTrabajados = null;

        #endregion

        #region Constructors

        internal ImporteDiarioPorDiaTrabajadoCalculator(ConceptoSalarialTrabajador concepto)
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

            return this.ObtenerDiasTrabajados(calculo) * this.concepto.Importe;
        }

        private decimal ObtenerDiasTrabajados(ICalculoNomina calculo)
        {
            // Once cached, the count is never recomputed; the calculator is tied to one
            // calculation.
            if (this.diasTrabajados != null)
            {
                return (decimal)this.diasTrabajados;
            }

            this.diasTrabajados = calculo.DiasLunesAViernes;

            // Si realmente el concepto se debe cargar y el tramo incluye días de IT o vacaciones hay que añadir los días al cálculo
            if (this.HasGarantizarBrutosLiquidosEnITyVacaciones && calculo.AplicaParticularidad(Calculos.Particularidades.ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones))
            {
                // Sick-leave weekdays are added only when the concept guarantees gross pay and the
                // calculation applies that rule.
                this.diasTrabajados += calculo.DiasLunesAViernesDeBaja;
            }

            return (decimal)this.diasTrabajados;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            decimal importe = this.CalcularImporte(calculo);

            // Returns the cached count, so the line's units always match the count used for the
            // amount.
            decimal diasDevengados = this.ObtenerDiasTrabajados(calculo);
            
            return Ralrolio.Evolution.Laboral.Domain.Factories.Nominas.NominasFactory.CrearConceptoSalarialNomina(
                this.concepto.ConceptoSalarialMaestro.Codigo.ToString(), this.concepto.ConceptoSalarialMaestro.Descripcion, diasDevengados,
                this.concepto.Importe, importe, decimal.Zero, false, this.concepto.EsHoraExtra(), null, this.concepto.ClaveCalculo);
        }

        /// <summary>
        /// Calcula el importe del concepto para el finiquito o pagas
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // Para el correcto cálculo de las pagas extras pedimos el importe el día del vencimiento. Supone un cambio únicamente
            // para conceptos basados en días trabajados (si tenemos ImporteDiario por Salario mensual - este concepto-, ImporteDiario por Días Trabajados, Trienios, Formulas, 
            // Porcentajes y Permanencias hay que tenerlo en cuenta a la hora de añadir nuevos conceptos de este tipo
            if (finiquito)
            {
                // Nos aseguramos que los días trabajados sean siempre los anuales y no los del período
                decimal diasTrabajadosAnuales = this.ObtenerDiasTrabajadosAnuales(calculo);

                return this.concepto.Importe * diasTrabajadosAnuales;
            }
            // For a guarantee, only the single guarantee day is counted, so the result is the
            // daily amount times zero or one.
            if (garantia && diaGarantia.HasValue)
            {
                decimal diasTrabajadosAnuales = (decimal)calculo.ObtenerNumeroDiasDevengadosLunesAViernes(((DateTime)diaGarantia).StartOfDay(), ((DateTime)diaGarantia).EndOfDay());

                return this.concepto.Importe * diasTrabajadosAnuales;
            }

            // Paid-extra and other requests get the plain daily amount with no division by days.
            return this.concepto.Importe;
        }

        protected override decimal ObtenerDiasTrabajadosAnuales(ICalculoNomina calculo)
        {
            // Needs the centre calendar for the year the period starts in; without one a
            // NoHayCalendarioException is thrown.
            Entities.Empresas.DatosCalendario calendario = calculo.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculo.FechaInicio.Year).FirstOrDefault();

            if (calendario == null)
            {
                throw new Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas.NoHayCalendarioException(calculo.FechaInicio.Year);
            }

            DateTime inicioAnio = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            // The range covers 1 January to 31 December of that year, including the last day up to
            // its end.
            DateTime finAnio = inicioAnio.AddYears(1).AddDays(-1).EndOfDay();

            // Se pueden devengar días como baja, días petición o días permiso, y se contabilizan igualmente como trabajados
            return (decimal)calculo.Ficha.DatosContrato.ObtenerNumeroDiasLunesAViernesConDistribucionJornada(calendario, inicioAnio, finAnio);
        }

        #endregion
    }
}
