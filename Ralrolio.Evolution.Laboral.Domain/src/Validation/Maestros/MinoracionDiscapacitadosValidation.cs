/*
 * Validates a MinoracionDiscapacitados bracket: both annual yield bounds are capped at 999999, and
 * each PuntosMinoracionPorPorcentajeDiscapacidad element goes to the second validator here, which
 * keeps PorcentajeDiscapacidad within 0 to 100 and Puntos within 0 to 9999.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class MinoracionDiscapacitadosValidation : InternalAbstractValidator<MinoracionDiscapacitados>
    {
        public MinoracionDiscapacitadosValidation()
        {
            RuleFor(minoracion => minoracion.DesdeRendimientoAnual)
                .LessThanOrEqualTo(999999m);

            RuleFor(minoracion => minoracion.HastaRendimientoAnual)
                .LessThanOrEqualTo(999999m);
            // A null collection is skipped; each element is validated on its own.
            RuleForEach(minoracion => minoracion.PuntosMinoracionPorPorcentajeDiscapacidad)
                .SetValidator(new PuntosMinoracionPorPorcentajeDiscapacidadValidation());
        }
    }

    public class PuntosMinoracionPorPorcentajeDiscapacidadValidation : InternalAbstractValidator<PuntosMinoracionPorDiscapacidad>
    {
        public PuntosMinoracionPorPorcentajeDiscapacidadValidation()
        {
            // The lower and upper bounds are separate rules, so each failing side gives its own
            // error: 100 passes, 101 fails only the upper one.
            RuleFor(puntos => puntos.PorcentajeDiscapacidad)
              .GreaterThanOrEqualTo(0);

            RuleFor(dictElem => dictElem.PorcentajeDiscapacidad).LessThanOrEqualTo(100);

            // Both ends are inclusive: 0 and 9999 pass, -1 and 10000 fail.
            RuleFor(puntos => puntos.Puntos).GreaterThanOrEqualTo(0);
            RuleFor(dictElem => dictElem.Puntos).LessThanOrEqualTo(9999);
        }
    }

}
