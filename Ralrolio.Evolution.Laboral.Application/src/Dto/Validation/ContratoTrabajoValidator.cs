using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Validation
{
    /// <summary>
    /// Validates a ContratoTrabajoDto by the data annotations of the DTO and of the DTOs it carries
    /// (ToValidate); the message is the DTO's Error.
    /// </summary>
    public class ContratoTrabajoValidator : InternalAbstractValidator<ContratoTrabajoDto>
    {
        public ContratoTrabajoValidator()
        {
            RuleFor(x => x).Must(x => x.IsValid).WithName("ContratoTrabajo").WithMessage(x => x.Error);
        }
    }
}
