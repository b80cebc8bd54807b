/*
 * Validates a PuestoTrabajo by its Valor alone, which must lie from 1 to 999, so 0 and 1000 are
 * rejected.
 */
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para el maestro de puestos de trabajo
    /// </summary>
    public class PuestoTrabajoValidation : InternalAbstractValidator<PuestoTrabajo>
    {
        public IList<PuestoTrabajo> puestosTrabajo { get; set; }

        public PuestoTrabajoValidation()
        {
            // puestosTrabajo is set to an empty list, so it is not null once the validator exists.
            puestosTrabajo = new List<PuestoTrabajo>();

            // puesto
            RuleFor(puesto => puesto.Valor).GreaterThanOrEqualTo(1).LessThanOrEqualTo(999);
        }
    }
}
