/*
 * Validates a ColectivoIncentivado by requiring non-null Codigo and Descripcion; NotNull rejects
 * only null, so empty values still pass.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class ColectivoIncentivadoValidation : InternalAbstractValidator<ColectivoIncentivado>
    {
        public ColectivoIncentivadoValidation()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
