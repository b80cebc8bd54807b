/*
 * Checks a BaseCotizacion record: Ejercicio must lie from 1 to 9999, MesInicioAplicacion from 1 to
 * 12 (so 0 or 13 fail), and Regimen must not be null.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    /// <summary>
    /// Clase de validación para el maestro de base de cotización
    /// </summary>
    public class BaseCotizacionValidation : InternalAbstractValidator<BaseCotizacion>
    {
        public BaseCotizacionValidation()
        {
            RuleFor(cot => cot.Ejercicio).GreaterThan(0).LessThanOrEqualTo(9999);
            RuleFor(cot => cot.MesInicioAplicacion).GreaterThanOrEqualTo(1).LessThanOrEqualTo(12);
            RuleFor(cot => cot.Regimen).NotNull();
        }
    }
}
