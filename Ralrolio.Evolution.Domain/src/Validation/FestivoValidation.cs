/*
 * Validates a Festivo's Fecha, which must be non-null and differ from the default DateTime. The
 * overload that takes a Calendario also requires the date's year to match that calendar.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class FestivoValidation : InternalAbstractValidator<Festivo>
    {
        public FestivoValidation()
        {
            RuleFor(x => x.Fecha).NotNull();
            // An unset DateTime holds the default value, so a Festivo whose Fecha was never
            // assigned fails here.
            RuleFor(x => x.Fecha).NotEqual(new System.DateTime());
        }

        public FestivoValidation(Calendario calendario)
        {
            RuleFor(x => x.Fecha).NotNull();
            RuleFor(x => x.Fecha).NotEqual(new System.DateTime());

            // Anyo is read once, when the validator is built, so a Fecha from any other year
            // fails.
            RuleFor(x => x.Fecha.Year).Equal(calendario.Anyo);
        }
    }
}
