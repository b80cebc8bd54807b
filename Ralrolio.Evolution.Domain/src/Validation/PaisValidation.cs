/*
 * Bounds a Pais's fields: CodigoISO must be 1 to 2 characters and Nombre 1 to 150.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class PaisValidation : InternalAbstractValidator<Pais>
    {
        public PaisValidation()
        {
            RuleFor(x => x.CodigoISO).Length(1, 2);
            // ExclusiveBetween leaves out both ends, so a Codigo of 1 or 999 fails.
            RuleFor(x => x.Codigo).ExclusiveBetween(1, 999);
            RuleFor(x => x.Nombre).Length(1, 150);
        }
    }
}
