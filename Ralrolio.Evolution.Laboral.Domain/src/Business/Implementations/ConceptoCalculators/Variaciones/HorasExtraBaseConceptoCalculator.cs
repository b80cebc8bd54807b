/*
 * Prices the overtime, night and holiday hour concepts as an hour count times an hourly price. The
 * shared base class does the validation, price lookup and payroll-line creation. Each of the seven
 * subclasses supplies only which hour count to read from the calculation and which fixed hourly
 * value to read from the worker's concept data. The price is the worker's own entry for the
 * concept when one exists, and that entry must use calculation key H. Otherwise the fixed value is
 * used, and a missing fixed value counts as zero.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators.Variaciones {
    /// <summary>
    /// Subclasses must override both abstract members; every other step is shared.
    /// </summary>
    internal abstract class HorasExtraBaseConceptoCalculator : ConceptoSalarialCalculator {
        internal HorasExtraBaseConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        public override decimal DoCalcularImporte(ICalculoNomina calculo) {
            if (calculo == null) {
                throw new ArgumentNullException("calculo");
            }

            // A missing worker record stops the calculation, with the concept description included
            // in the message.
            if (calculo.Ficha == null) {
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("FichaNullXGenerarConceptoX"), this.concepto.Descripcion));
            }

            var importe = this.ObtenerImporte(calculo);
            // Example: 6 hours at 15 per hour gives 90.
            return this.ObtenerNumHorasExtra(calculo) * importe;
        }

        /// <summary>
        /// A worker-specific entry takes precedence over the fixed per-hour values held in the
        /// worker's concept data.
        /// </summary>
        private decimal ObtenerImporte(ICalculoNomina calculo) {
            var conceptoTrabajador = calculo.GetConceptoSalarialTrabajador(this.concepto);
            if (conceptoTrabajador != null) {
                // A worker entry with any calculation key other than H is rejected rather than
                // priced.
                if (conceptoTrabajador.ClaveCalculo != ClaveCalculoConceptoSalarial.H) {
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("ClaveCalculoNoDiferenteHCalcularConcepto"), this.concepto.Descripcion));
                }
                return conceptoTrabajador.Importe;
            }

            // Reached only when the worker has no entry for this concept.
            var datosConceptosTrabajador = calculo.Ficha.DatosConceptosSalariales;
            if (datosConceptosTrabajador == null) {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("DatosConceptosSalarialesNullGenerarConceptoDiasSancion"));
            }

            return this.ObtenerValorFijoPorHora(datosConceptosTrabajador);
        }

        /// <summary>
        /// The price and hour count are looked up separately for the line, and CalcularImporte
        /// produces the total from the same two values.
        /// </summary>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo) {
            var importeHora = this.ObtenerImporte(calculo);
            var numeroHoras = this.ObtenerNumHorasExtra(calculo);
            var importeTotal = this.CalcularImporte(calculo);
            return NominasFactory.CrearConceptoSalarialNomina(
                this.concepto.Codigo.ToString(),
                this.concepto.Descripcion,
                numeroHoras,
                importeHora,
                importeTotal,
                decimal.Zero,
                false,
                this.concepto.EsHoraExtra());
        }

        /// <summary>
        /// Returns the hour count this concept pays, read from the calculation.
        /// </summary>
        protected abstract decimal ObtenerNumHorasExtra(ICalculoNomina calculo);

        /// <summary>
        /// Returns the fixed per-hour value used when the worker has no own entry for the concept.
        /// </summary>
        protected abstract decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos);
    }

    /// <summary>
    /// Structural overtime, type 1.
    /// </summary>
    internal class HorasExtraEstructuralesTipo1ConceptoCalculator : HorasExtraBaseConceptoCalculator {
        internal HorasExtraEstructuralesTipo1ConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        protected override decimal ObtenerNumHorasExtra(ICalculoNomina calculo) {
            return calculo.HorasExtraEstructuralesTipo1;
        }

        protected override decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos) {
            // An unset value yields zero, so the total becomes zero whatever the hour count.
            return datosConceptos.HoraExtraEstructuralTipo1.GetValueOrDefault(decimal.Zero);
        }
    }

    /// <summary>
    /// Structural overtime, type 2, with the same zero default.
    /// </summary>
    internal class HorasExtraEstructuralesTipo2ConceptoCalculator : HorasExtraBaseConceptoCalculator {
        internal HorasExtraEstructuralesTipo2ConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        protected override decimal ObtenerNumHorasExtra(ICalculoNomina calculo) {
            return calculo.HorasExtraEstructuralesTipo2;
        }

        protected override decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos) {
            return datosConceptos.HoraExtraEstructuralTipo2.GetValueOrDefault(decimal.Zero);
        }
    }

    /// <summary>
    /// Ordinary overtime, type 1.
    /// </summary>
    internal class HorasExtraNormalesTipo1ConceptoCalculator : HorasExtraBaseConceptoCalculator {
        internal HorasExtraNormalesTipo1ConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        protected override decimal ObtenerNumHorasExtra(ICalculoNomina calculo) {
            return calculo.HorasExtraTipo1;
        }

        protected override decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos) {
            return datosConceptos.HoraExtraNormalTipo1.GetValueOrDefault(decimal.Zero);
        }
    }

    /// <summary>
    /// Ordinary overtime, type 2.
    /// </summary>
    internal class HorasExtraNormalesTipo2ConceptoCalculator : HorasExtraBaseConceptoCalculator {
        internal HorasExtraNormalesTipo2ConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        protected override decimal ObtenerNumHorasExtra(ICalculoNomina calculo) {
            return calculo.HorasExtraTipo2;
        }

        protected override decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos) {
            return datosConceptos.HoraExtraNormalTipo2.GetValueOrDefault(decimal.Zero);
        }
    }

    /// <summary>
    /// Holiday hours, priced from the holiday hour value.
    /// </summary>
    internal class HorasFestivasConceptoCalculator : HorasExtraBaseConceptoCalculator {
        internal HorasFestivasConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        protected override decimal ObtenerNumHorasExtra(ICalculoNomina calculo) {
            return calculo.HorasFestivas;
        }

        protected override decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos) {
            return datosConceptos.ValorHoraFestiva.GetValueOrDefault(decimal.Zero);
        }
    }

    /// <summary>
    /// Night hours on holidays, priced from the night-holiday hour value.
    /// </summary>
    internal class HorasFestivasNocturnasConceptoCalculator : HorasExtraBaseConceptoCalculator {
        internal HorasFestivasNocturnasConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        protected override decimal ObtenerNumHorasExtra(ICalculoNomina calculo) {
            return calculo.HorasFestivasNocturnas;
        }

        protected override decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos) {
            return datosConceptos.ValorHoraFestivaNocturna.GetValueOrDefault(decimal.Zero);
        }
    }

    /// <summary>
    /// Night hours, priced from the night hour value.
    /// </summary>
    internal class HorasNocturnasConceptoCalculator : HorasExtraBaseConceptoCalculator {
        internal HorasNocturnasConceptoCalculator(ConceptoSalarial concepto) : base(concepto) { }

        protected override decimal ObtenerNumHorasExtra(ICalculoNomina calculo) {
            return calculo.HorasNoturnas;
        }

        protected override decimal ObtenerValorFijoPorHora(DatosConceptosSalarialesTrabajador datosConceptos) {
            return datosConceptos.ValorHoraNocturna.GetValueOrDefault(decimal.Zero);
        }
    }
}
