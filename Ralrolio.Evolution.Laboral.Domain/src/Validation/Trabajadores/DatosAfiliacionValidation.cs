/*
 * Enforces consistency rules on a worker's affiliation data. Each property rule uses a private
 * predicate that reads the whole entity, so the property can be compared with related fields. A
 * working-day reduction needs a reduction type. The youth guarantee rules run in both directions,
 * so a resolution date and accredited beneficiary status must appear together.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    public class DatosAfiliacionValidation : InternalAbstractValidator<DatosAfiliacion>
    {
        public DatosAfiliacionValidation()
        {
            RuleFor(x => x.ReduccionJornada).Must(ValidarReduccionJornada).WithMessage(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("TipoReduccionRequired"));
            RuleFor(x => x.FechaResolucion).Must(ValidarFechaResolucion).WithMessage(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("BeneficiarioSistemaNacionalGarantiaJuvenilRequired"));
            RuleFor(x => x.BeneficiarioSistemaNacionalGarantiaJuvenil).Must(ValidarBeneficiarioSistemaNacionalGarantiaJuvenil).WithMessage(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("FechaResolucionGarantiaJuvenilRequired"));
        }

        /// <summary>
        /// Fails only when a resolution date is set and the beneficiary type is missing or is
        /// anything other than accredited; with no date the rule passes.
        /// </summary>
        private bool ValidarFechaResolucion(DatosAfiliacion datosAfiliacion, System.DateTime? fechaResolucion)
        {
            if (fechaResolucion.HasValue)
            {
                if (!datosAfiliacion.BeneficiarioSistemaNacionalGarantiaJuvenil.HasValue || (datosAfiliacion.BeneficiarioSistemaNacionalGarantiaJuvenil.HasValue && datosAfiliacion.BeneficiarioSistemaNacionalGarantiaJuvenil.Value != TipoBeneficiarioSistemaNacionalGarantiaJuvenil.BeneficiarioAcreditado))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors the date rule: an accredited beneficiary without a resolution date fails, and
        /// any other type, or none, passes.
        /// </summary>
        private bool ValidarBeneficiarioSistemaNacionalGarantiaJuvenil(DatosAfiliacion datosAfiliacion, TipoBeneficiarioSistemaNacionalGarantiaJuvenil? tipoBeneficiario)
        {
            if (tipoBeneficiario != null && tipoBeneficiario.Value == TipoBeneficiarioSistemaNacionalGarantiaJuvenil.BeneficiarioAcreditado)
            {
                if (!datosAfiliacion.FechaResolucion.HasValue)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A set reduction flag with a null reduction type fails; a false flag passes whatever the
        /// type.
        /// </summary>
        private bool ValidarReduccionJornada(DatosAfiliacion datosAfiliacion, bool reduccionJornada)
        {
            if (reduccionJornada && datosAfiliacion.TipoReduccionJornada == null)
            {
                return false;
            }

            return true;
        }
    }
}
