using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Domain.Validation
{
    /// <summary>
    /// The fiscal year's values are plain settings with no rule between them (see
    /// <see cref="EjercicioFiscal"/>), so every fiscal year is valid.
    /// </summary>
    public class EjercicioFiscalValidation : InternalAbstractValidator<EjercicioFiscal>
    {
    }
}
