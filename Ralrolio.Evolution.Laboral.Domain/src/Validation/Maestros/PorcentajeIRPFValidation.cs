/*
 * Validates a PorcentajeIRPF table: positive year, start month 1 to 12, a defined Diputacion
 * value, and the line and MinoracionDiscapacitados validators run on every element of Lineas and
 * MinoracionDiscapacitados.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class PorcentajeIRPFValidation : InternalAbstractValidator<PorcentajeIRPF>
    {
        public PorcentajeIRPFValidation()
        {
            RuleFor(irpf => irpf.Anyo).GreaterThan(0);
            // Together with the next rule this allows 1 through 12; 13 fails only the LessThan
            // rule.
            RuleFor(irpf => irpf.MesInicioAplicacion).GreaterThan(0);
            RuleFor(irpf => irpf.MesInicioAplicacion).LessThan(13);
            // Diputacion must be one of the provinces (the first, Almería, is 0).
            RuleFor(irpf => irpf.Diputacion).IsInEnum();

            // LineaPorcentajeIRPFForalValidation is applied to every line whatever the Diputacion
            // value.
            RuleForEach(irpf => irpf.Lineas).SetValidator(
                new LineaPorcentajeIRPFForalValidation());
            RuleForEach(irpf => irpf.MinoracionDiscapacitados).SetValidator(
                new MinoracionDiscapacitadosValidation());
        }
    }
}
