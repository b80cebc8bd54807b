/*
 * Validates a professional: the name is required, and a resident needs a domicile with a non-empty
 * postal code, reported with a translated required-field message.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using System.Globalization;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Profesionales
{
    public class ProfesionalValidation : InternalAbstractValidator<Profesional>
    {
        public ProfesionalValidation()
        {
            RuleFor(x => x.Nombre).NotNull();
            // The message is formatted once, when the validator is built, from the translated
            // labels and the culture current at that moment.
            RuleFor(x => x.DomicilioResidente).Must(ValidarCodigoPostal)
                .WithMessage(string.Format(CultureInfo.CurrentCulture, Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("IsRequired"), Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("CodigoPostal")));
        }

        /// <summary>
        /// Non-residents always pass; a resident fails when the domicile is null or its
        /// CodigoPostal is null or empty.
        /// </summary>
        private bool ValidarCodigoPostal(Profesional profesional, Ralrolio.Evolution.Domain.Entities.Empresas.Domicilio domicilioResidente)
        {
            if (profesional.Residente)
            {
                if (domicilioResidente != null)
                {
                    if (!string.IsNullOrEmpty(domicilioResidente.CodigoPostal))
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return true;

        }
    }
}
