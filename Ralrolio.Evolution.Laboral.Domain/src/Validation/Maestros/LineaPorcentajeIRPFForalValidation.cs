/*
 * Holds two validators: LineaPorcentajeIRPFForalValidation caps both annual gross bounds of a
 * LineaPorcentajeIRPF and passes each PorcentajePorNumeroHijos element to
 * PorcentajePorNumeroHijosValidation, which rejects negative values.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class LineaPorcentajeIRPFForalValidation : InternalAbstractValidator<LineaPorcentajeIRPF>
    {
        public LineaPorcentajeIRPFForalValidation()
        {
            // The cap is inclusive: 999999 passes and 999999.01 fails.
            RuleFor(linea => linea.DesdeRetribucionBrutaAnual)
                .LessThanOrEqualTo(999999m);
            RuleFor(linea => linea.HastaRetribucionBrutaAnual)
                .LessThanOrEqualTo(999999m);
            RuleForEach(linea => linea.PorcentajePorNumeroHijos)
                .SetValidator(new PorcentajePorNumeroHijosValidation());
        }
    }

    /// <summary>
    /// Zero passes for both NumeroHijos and Porcentaje; only negatives are rejected.
    /// </summary>
    public class PorcentajePorNumeroHijosValidation : InternalAbstractValidator<PorcentajeIRPFPorNumeroHijos>
    {
        public PorcentajePorNumeroHijosValidation()
        {
            RuleFor(linea => linea.NumeroHijos).GreaterThanOrEqualTo(0);
            RuleFor(linea => linea.Porcentaje).GreaterThanOrEqualTo(0.0m);
        }
    }
}
