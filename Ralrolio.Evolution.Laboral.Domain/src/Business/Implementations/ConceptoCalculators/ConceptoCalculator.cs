/*
 * Gives every concept calculator a shared skeleton. Subclasses supply the importe calculation, the
 * concept creation, the applicability test and the discount flag, and this base fixes how they are
 * combined. CrearConcepto runs the applicability test before building anything and turns the built
 * concept into a discount as its last step. The pagas/finiquitos entry point falls back to the
 * plain importe calculation by default.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    /// <summary>
    /// Implementación básica de <see cref="IConceptoCalculator" /> para reutilizar en todos los cálculos de conceptos salariales.
    /// </summary>
    public abstract class ConceptoCalculator : IConceptoCalculator
    {
        /// <inheritdoc />
        public abstract decimal CalcularImporte(ICalculoNomina calculo);

        /// <inheritdoc />
        public abstract decimal DoCalcularImporte(ICalculoNomina calculo);

        /// <inheritdoc />
        public abstract Concepto DoCrearConcepto(ICalculoNomina calculo);

        /// <inheritdoc />
        public abstract bool Aplica(ICalculoNomina calculo);

        /// <inheritdoc />
        protected abstract bool EsDescuento(ICalculoNomina calculo);

        /// <inheritdoc />
        public abstract IConceptoCalculator WithParticularidad(ParticularidadesEnum particularidad);

        /// <inheritdoc />
        public virtual decimal CalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            // Forwards every argument unchanged, so subclasses can override this to add checks
            // before the Do step, as the worker-level calculator does.
            return DoCalcularImporteConceptoPagasFiniquitos(calculo, dias, finiquito, vacaciones, pagaExtra, garantia, diaGarantia);
        }

        /// <inheritdoc />
        public virtual decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null, bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null)
        {
            // The default ignores dias and all the flags, so a subclass that does not override
            // this gives the same importe in pagas and finiquitos as in an ordinary payroll.
            return DoCalcularImporte(calculo);
        }

        /// <inheritdoc />
        public Concepto CrearConcepto(ICalculoNomina calculo)
        {
            // Returning null when Aplica is false, or when the subclass builds nothing, lets
            // callers skip the concept; only a non-null result reaches the discount check.
            if (!Aplica(calculo))
            {
                return null;
            }

            var result = DoCrearConcepto(calculo);
            if (result == null)
            {
                return null;
            }

            if (EsDescuento(calculo))
            {
                return result.ConvertirEnDescuento();
            }

            return result;
        }

        /// <inheritdoc />
        public bool ExcluidoReduccionSalarial { get; set; }
    }
}
