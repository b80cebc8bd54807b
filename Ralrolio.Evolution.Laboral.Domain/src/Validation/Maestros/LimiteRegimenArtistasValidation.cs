/*
 * Requires that a LimiteRegimenArtistas range have DesdeRetribucion no greater than
 * HastaRetribucion.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class LimiteRegimenArtistasValidation : InternalAbstractValidator<LimiteRegimenArtistas>
    {

        public LimiteRegimenArtistasValidation()
        {
            RuleFor(x => x.DesdeRetribucion).LessThanOrEqualTo(x => x.HastaRetribucion);
            // This restates the rule above from the other side, so an inverted range such as 500
            // to 300 yields two errors, one per property.
            RuleFor(x => x.HastaRetribucion).GreaterThanOrEqualTo(x => x.DesdeRetribucion);
        }

      
    }

}
