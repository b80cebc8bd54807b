/*
 * Validates a LineaCodigoCNAE. Codigo must be non-empty and 1 to 5 characters long, and
 * Descripcion may be at most 150 characters. PorcentajesCNAE may not hold two entries for the same
 * Anyo, and each entry is also run through PorcentajeCNAEValidation.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using FluentValidation;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Domain.Validation
{
    public class LineaCodigoCNAEValidation : InternalAbstractValidator<LineaCodigoCNAE>
    {
        public LineaCodigoCNAEValidation()
        {
            RuleFor(codigoCNAE => codigoCNAE.Codigo)
                .NotEmpty();

            RuleFor(codigoCNAE => codigoCNAE.Codigo).Length(1, 5);
            // FluentValidation's Length skips null values, so a null Descripcion passes.
            RuleFor(codigoCNAE => codigoCNAE.Descripcion).Length(0, 150);

            RuleFor(codigoCNAE => codigoCNAE.PorcentajesCNAE)
                .Must(ThereAreNoDuplicates)
                    .WithMessage("No puede haber dos porcentajes CNAE para el mismo año.");
            RuleForEach(codigoCNAE => codigoCNAE.PorcentajesCNAE).SetValidator(new PorcentajeCNAEValidation());
        }

        /// <summary>
        /// Two entries clash when they share Anyo but have different Id values, so an entry never
        /// clashes with itself. For example, two entries with equal Anyo and Ids 1 and 2 make this
        /// return false.
        /// </summary>
        private bool ThereAreNoDuplicates(LineaCodigoCNAE lineaCodigoCnae, IList<PorcentajeCNAE> porcentajeCnaes)
        {
            foreach(var porcentaje in porcentajeCnaes)
            {
                List<PorcentajeCNAE> porcentajes = porcentajeCnaes.ToList();

                if (porcentajes.Exists(x => x.Anyo == porcentaje.Anyo && x.Id != porcentaje.Id))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
