/*
 * Requires the authorization key of an AutorizadoSistemaRed to be present and between one and
 * eight characters long.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class AutorizadoSistemaRedValidation : InternalAbstractValidator<AutorizadoSistemaRed>
    {
        public AutorizadoSistemaRedValidation()
        {
            RuleFor(x => x.ClaveAutorizacion).NotEmpty().Length(1, 8);
        }
    }
}
