/*
 * Validates a Contrato: Codigo from 1 to 999, RealDecreto at most 80 characters, and each clause
 * in Clausulas through ClausulaContratoMaestroValidation.
 */
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class ContratoValidation : InternalAbstractValidator<Contrato>
    {
        public ContratoValidation()
        {
            RuleFor(x => x.Codigo).GreaterThan(0).LessThanOrEqualTo(999);
            RuleFor(x => x.Descripcion).Length(0, 80);
            RuleFor(x => x.RealDecreto).Length(0, 80);

            RuleForEach(x => x.Clausulas).SetValidator(new ClausulaContratoMaestroValidation());

            // Both this rule and the earlier 80-character rule run on Descripcion, so a
            // 76-character text already fails.
            RuleFor(porcentaje => porcentaje.Descripcion).Length(0, 75);
        }
    }
}
