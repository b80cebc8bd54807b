using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Validation
{
    /// <summary>
    /// An activity heading needs its code and name, as the other catalogue validators do.
    /// </summary>
    public class EpigrafeValidation : InternalAbstractValidator<Epigrafe>
    {
        public EpigrafeValidation()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Nombre).NotNull();
        }
    }
}
