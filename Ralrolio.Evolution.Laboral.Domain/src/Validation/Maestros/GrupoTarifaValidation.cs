/*
 * Checks a GrupoTarifa's year and starting month ranges, requires a Regimen, and runs
 * LimiteGrupoTarifaValidation on each element of Limites.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Maestros
{
    public class GrupoTarifaValidation : InternalAbstractValidator<GrupoTarifa>
    {

        public GrupoTarifaValidation()
        {
            // Bounds are inclusive at the top: 9999 passes, while 0 and 10000 fail.
            RuleFor(x => x.Anyo).GreaterThan(0).LessThanOrEqualTo(9999);
            RuleFor(x => x.MesInicioAplicacion).GreaterThan(0).LessThanOrEqualTo(12);
            RuleFor(x => x.Regimen).NotNull();
            // A null Limites collection is skipped rather than reported.
            RuleForEach(x => x.Limites).SetValidator(new LimiteGrupoTarifaValidation());
            

        }

      
    }

}
