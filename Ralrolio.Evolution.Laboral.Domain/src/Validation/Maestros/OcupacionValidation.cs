/*
 * Requires an occupation code of one or two characters, limits the description to 120, and checks
 * each percentage entry with PorcentajeOcupacionValidation.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class OcupacionValidation : InternalAbstractValidator<Ocupacion>
    {
        public OcupacionValidation()
        {
            RuleFor(x => x.Codigo).NotEmpty();
            // This is a separate chain from NotEmpty, so an empty code reports two errors.
            RuleFor(x => x.Codigo).Length(1, 2);
            RuleFor(x => x.Descripcion).Length(0, 120);
            RuleForEach(x => x.PorcentajesOcupacion).SetValidator(new PorcentajeOcupacionValidation());
        }
    }
}
