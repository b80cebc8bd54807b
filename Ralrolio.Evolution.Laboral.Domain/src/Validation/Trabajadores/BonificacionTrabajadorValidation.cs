/*
 * Checks the order of a worker's bonus dates: the grant date must come before the expiry date, and
 * the suspension start before the suspension end.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Core.Infraestructure.Validation;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    public class BonificacionTrabajadorValidation : InternalAbstractValidator<BonificacionTrabajador>
    {
        public BonificacionTrabajadorValidation()
        {
            RuleFor(x => x.FechaConcesion).LessThan(x => x.FechaVencimiento);
            RuleFor(x => x.InicioSuspension).LessThan(x => x.FinSuspension);
        }
    }
}
