using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para el maestro de tipos de bonificación
    /// </summary>
    public class TipoBonificacionValidation : InternalAbstractValidator<BonificacionTipo>
    {
        /// <summary>
        /// Only null is rejected here. An empty code or description still passes.
        /// </summary>
        public TipoBonificacionValidation()
		{
			RuleFor(x => x.Codigo).NotNull();
			RuleFor(x => x.Descripcion).NotNull();
		}
    }
}
