/*
 * Validates a pay bracket so that DesdeRetribucion never exceeds HastaRetribucion; equal bounds
 * pass.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class LimiteRegimenEmpleadosHogarValidation : InternalAbstractValidator<LimiteRegimenEmpleadosHogar>
    {
        public LimiteRegimenEmpleadosHogarValidation()
        {
            // Both rules state one condition from each side, so an inverted range such as 500 to
            // 300 reports an error on both properties.
            RuleFor(x => x.DesdeRetribucion).LessThanOrEqualTo(x => x.HastaRetribucion);
            RuleFor(x => x.HastaRetribucion).GreaterThanOrEqualTo(x => x.DesdeRetribucion);
        }
    }
}
