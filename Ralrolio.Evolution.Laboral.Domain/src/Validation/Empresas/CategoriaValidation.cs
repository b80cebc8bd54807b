/*
 * Validates a Categoria: its code and year must be non-empty and non-negative, both dates must be
 * set, and each seniority line is checked by LineaAntiguedadCategoriaValidation.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    public class CategoriaValidation : InternalAbstractValidator<Categoria>
    {
        public CategoriaValidation()
        {
            // NotEmpty rejects the default value, so a code of 0 fails here even though
            // GreaterThanOrEqualTo(0) accepts it.
            RuleFor(x => x.Codigo).NotEmpty().GreaterThanOrEqualTo(0);
            RuleFor(x => x.Anyo).NotEmpty().GreaterThanOrEqualTo(0);
            RuleFor(x => x.FechaInicio).NotEmpty();
            RuleFor(x => x.FechaFin).NotEmpty();
            RuleForEach(x => x.DatosAntiguedad.Lineas).SetValidator(new LineaAntiguedadCategoriaValidation());
        }
    }
}
