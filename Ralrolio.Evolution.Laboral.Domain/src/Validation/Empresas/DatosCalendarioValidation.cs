/*
 * Caps the working-calendar figures: hours per day at 24, days per week at 7, and yearly hours and
 * days at limits taken from the length of the current year. Each failure message is built from
 * translated labels plus the literal bound.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using FluentValidation;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class DatosCalendarioValidation : InternalAbstractValidator<DatosCalendario>
    {
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public DatosCalendarioValidation()
        {
            // Labels are translated once, in the constructor, so the messages keep the language
            // that was active when this instance was created.
            RuleFor(x => x.HorasTrabajo).LessThanOrEqualTo(Convert.ToDecimal(24)).WithMessage("'" + ResourceProviderFactory.TranslateLabel("HorasTrabajoDia") + "'" + ResourceProviderFactory.TranslateLabel("DebeSerMenorOIgualQue") + "24");
            RuleFor(x => x.DiasTrabajo).LessThanOrEqualTo(7).WithMessage("'" + ResourceProviderFactory.TranslateLabel("DiasAlaSemana") + "'" + ResourceProviderFactory.TranslateLabel("DebeSerMenorOIgualQue") + "7");
            // The day-of-year of 31 December gives the year's length, read from the clock when the
            // validator is built. A leap year gives 366, so the hour cap is 24 × 366 = 8784;
            // otherwise it is 365 days and 8760 hours.
            int diasDelAnyo = new DateTime(DateTime.Now.Year, 12, 31).DayOfYear;
            RuleFor(x => x.HorasTrabajoAnyo).LessThanOrEqualTo(Convert.ToDecimal(24 * diasDelAnyo)).WithMessage("'" + ResourceProviderFactory.TranslateLabel("HorasTrabajoEnElAnyo") + "'" + ResourceProviderFactory.TranslateLabel("DebeSerMenorOIgualQue") + "24x" + diasDelAnyo.ToString() + "=" + (diasDelAnyo*24).ToString());
            RuleFor(x => x.DiasTrabajoAnyo).LessThanOrEqualTo(diasDelAnyo).WithMessage("'" + ResourceProviderFactory.TranslateLabel("DiasTrabajoEnElAnyo") + "'" + ResourceProviderFactory.TranslateLabel("DebeSerMenorOIgualQue") + diasDelAnyo.ToString());
        }
    }
}
