/*
 * Validates one LimiteGrupoTarifa entry: GrupoCotizacion must be positive and each maximum must
 * not fall below its matching minimum.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class LimiteGrupoTarifaValidation : InternalAbstractValidator<LimiteGrupoTarifa>
    {

        public LimiteGrupoTarifaValidation()
        {
            RuleFor(x => x.GrupoCotizacion).GreaterThan(0);
            // MinimoDia is read from the same instance, so equal minimum and maximum pass.
            RuleFor(x => x.MaximoDia).GreaterThanOrEqualTo(x => x.MinimoDia);
            RuleFor(x => x.MaximoMes).GreaterThanOrEqualTo(x => x.MinimoMes);
        }

      
    }

}
