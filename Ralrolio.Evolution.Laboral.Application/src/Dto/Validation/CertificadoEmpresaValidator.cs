using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Validation
{
    /// <summary>
    /// Validates a CertificadoEmpresaDto by the data annotations of the DTO and of the DTOs it carries
    /// (ToValidate); the message is the DTO's Error.
    /// </summary>
    public class CertificadoEmpresaValidator : InternalAbstractValidator<CertificadoEmpresaDto>
    {
        public CertificadoEmpresaValidator()
        {
            RuleFor(x => x).Must(x => x.IsValid).WithName("CertificadoEmpresa").WithMessage(x => x.Error);
        }
    }
}
