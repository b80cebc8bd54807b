using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Empresas
{
    /// <summary>
    /// A guarantee line covers the days DelDia to AlDia, and one of formula type needs its formula.
    /// </summary>
    public class LineaGarantiaItValidation : InternalAbstractValidator<LineaGarantiaIt>
    {
        public LineaGarantiaItValidation()
        {
            RuleFor(x => x.AlDia).GreaterThanOrEqualTo(x => x.DelDia);
            RuleFor(x => x.Formula).NotNull().When(x => x.TipoImporte == TipoImporte.Formula);
        }
    }
}
