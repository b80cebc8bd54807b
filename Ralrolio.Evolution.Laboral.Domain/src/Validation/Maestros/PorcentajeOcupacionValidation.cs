/*
 * Keeps the IMS and IT percentages each within 0–100, requires a positive year, and also requires
 * their sum to stay within 0–100.
 */
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class PorcentajeOcupacionValidation : InternalAbstractValidator<PorcentajeOcupacion>
    {
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public PorcentajeOcupacionValidation()
        {
            RuleFor(porcentaje => porcentaje.PorcentajeIMS).GreaterThanOrEqualTo(0).LessThanOrEqualTo(100);
            RuleFor(porcentaje => porcentaje.PorcentajeIT).GreaterThanOrEqualTo(0).LessThanOrEqualTo(100);
            RuleFor(porcentaje => porcentaje.Anyo).GreaterThan(0);
            // The sum check is attached to Anyo, so its error is reported against the year. For
            // example, IMS 60 and IT 50 each pass on their own but add up to 110 and fail.
            RuleFor(porcentaje => porcentaje.Anyo).Must(ValidarSumaPorcentajes).WithMessage(ResourceProviderFactory.TranslateDialogLabel("SumaPorcentajes0y100", null));
        }

        private bool ValidarSumaPorcentajes(PorcentajeOcupacion porcentajeOcupacion, int anyo)
        {
            return porcentajeOcupacion.PorcentajeIMS + porcentajeOcupacion.PorcentajeIT >= 0 &&
                   porcentajeOcupacion.PorcentajeIMS + porcentajeOcupacion.PorcentajeIT <= 100;
        }
    }
}
