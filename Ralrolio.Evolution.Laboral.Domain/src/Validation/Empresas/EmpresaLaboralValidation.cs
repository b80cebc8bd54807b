using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    /// <summary>
    /// A labour company needs its company and main centre, and each of its centres is validated
    /// as a centre.
    /// </summary>
    public class EmpresaLaboralValidation : InternalAbstractValidator<EmpresaLaboral>
    {
        public EmpresaLaboralValidation()
        {
            RuleFor(x => x.Empresa).NotNull();
            RuleFor(x => x.MainCentro).NotNull();
            RuleForEach(x => x.Centros).SetValidator(new CentroValidation());
        }
    }
}
