/*
 * Computes a salary concept whose amount is the units entered for the period times a unit price.
 * Units are looked up in the calculation's special-concept units by the master concept's code. The
 * unit price comes from the concept's formula when there is one, and from its fixed Importe
 * otherwise. Units, unit price and total are kept in instance fields, so the payroll line reuses
 * the figures from the first computation. A later call with a different calculation therefore
 * returns the first total. When no units are entered, the amount is zero and no line is created.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones
{
    internal class UnidadesVariablesConceptoCalculator : ConceptoSalarialTrabajadorCalculator
    {
        /// <summary>
        /// Stays null until a computation finds units, so a run with no units leaves nothing cached
        /// and retries on the next call.
        /// </summary>
        private decimal? importeCalculado;
        private decimal unidades;
        private decimal importeUnidad;

        internal UnidadesVariablesConceptoCalculator(ConceptoSalarialTrabajador concepto) : base(concepto)
        {

        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // The cached total is returned regardless of which calculation is passed in.
            if (importeCalculado.HasValue) {
                return importeCalculado.Value;
            }

            if (!ExistenUnidadesInformadasParaElConcepto(calculo)) {
                return decimal.Zero;
            }
            // Only the first matching entry counts: with two entries of 3 and 2 units, 3 is used.
            // The existence check above guarantees a match, so unidadConcepto is not null here.
            var unidadConcepto = calculo.UnidadesConceptosSalarialesEspeciales
                .FirstOrDefault(x => x.Concepto != null && x.Concepto.Codigo == concepto.ConceptoSalarialMaestro.Codigo);
            unidades = unidadConcepto.Unidades;
            if (concepto.Formula != null)
            {
                // The formula result is taken as the price of one unit, not as the total.
                importeUnidad = new FormulaCalculator(concepto).CalcularImporte(calculo);
            }
            else
            {
                importeUnidad = concepto.Importe;
            }
            // For example, 4 units at 12.50 give 50.00.
            importeCalculado = unidades * importeUnidad;
            return importeCalculado.Value;
        }

        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            // Returns null, so no payroll line is produced when no units are entered.
            if (!ExistenUnidadesInformadasParaElConcepto(calculo)) {
                return default;
            }
            // The amount is computed first when not yet cached, because the line below reads
            // unidades, importeUnidad and importeCalculado.
            if (!importeCalculado.HasValue) {
                CalcularImporte(calculo);
            }

            // Units become the quantity, the unit price is passed next, and the total is passed as
            // devengo with zero deduction and no percentage flag. The concept's calculation key is
            // passed as well.
            return NominasFactory.CrearConceptoSalarialNomina(concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                concepto.ConceptoSalarialMaestro.Descripcion,
                unidades,
                importeUnidad,
                importeCalculado.Value,
                decimal.Zero,
                false,
                concepto.EsHoraExtra(),
                claveCalculo: concepto.ClaveCalculo);
        }

        /// <summary>
        /// Checks two things: that the list is non-empty, and that some entry with a non-null
        /// Concepto carries this concept's master code. Entries whose Concepto is null are skipped.
        /// </summary>
        private bool ExistenUnidadesInformadasParaElConcepto(ICalculoNomina calculo) {
            if (!calculo.UnidadesConceptosSalarialesEspeciales.Any()) {
                return false;
            }

            if (!calculo.UnidadesConceptosSalarialesEspeciales
                    .Where(x => x.Concepto != null && x.Concepto.Codigo == concepto.ConceptoSalarialMaestro.Codigo)
                    .Any())
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Gives a per-day amount outside settlements. A total of 50 with dias 10 yields 5. A
        /// settlement, or null or zero days, yields zero, and the vacation, extra-pay and guarantee
        /// arguments are not used.
        /// </summary>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(
            ICalculoNomina calculo,
            decimal? dias = null,
            bool finiquito = false,
            bool vacaciones = false,
            bool pagaExtra = false,
            bool garantia = false,
            DateTime? diaGarantia = default)
        {
            // The zero check on dias prevents a division by zero below.
            if (!finiquito && dias != null && dias != decimal.Zero)
            {
                var importe = CalcularImporte(calculo);

                return importe / dias.Value;

            }
            return decimal.Zero;
        }
    }
}
