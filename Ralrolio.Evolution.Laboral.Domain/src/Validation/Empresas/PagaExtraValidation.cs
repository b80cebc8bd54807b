using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    /// <summary>
    /// An extra payment of an agreement needs its code and name, and the percentage when its IT
    /// discount goes by percentage.
    /// </summary>
    public class PagaExtraValidation : InternalAbstractValidator<PagaExtra>
    {
        public PagaExtraValidation()
        {
            RuleFor(x => x.Codigo).NotEmpty();
            RuleFor(x => x.Nombre).NotEmpty();
            RuleFor(x => x.PorcentajeDescuentoIT).NotNull().When(x => x.TipoDescuentoIt == TipoDescuentoIt.DescuentaSegunPorcentaje);
        }
    }
}
