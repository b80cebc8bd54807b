using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Validation
{
    /// <summary>
    /// A department needs its code and description, as the other catalogue validators do.
    /// </summary>
    public class DepartamentoValidator : InternalAbstractValidator<Departamento>
    {
        public DepartamentoValidator()
        {
            RuleFor(x => x.Codigo).NotNull();
            RuleFor(x => x.Descripcion).NotNull();
        }
    }
}
