/*
 * Validates a worker's extra-pay entry: the constructor registers one rule on ClaveCalculo, and
 * ValidarClaveCalculo decides it by also reading ImporteFijo from the same entry.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Core.Infraestructure.Validation;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores
{
    public class PagasExtraValidation : InternalAbstractValidator<PagaExtraTrabajador>
    {
        #region Constructors

        public PagasExtraValidation(Ficha ficha = null)
        {
            // The message label is translated once, when the validator is constructed, not on each
            // validation run.
            RuleFor(x => x.ClaveCalculo).Must(ValidarClaveCalculo).WithMessage(Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel("DebeIndicarImportePagaExtra"));
        }

        #endregion

        #region Operaciones privadas

        private bool ValidarClaveCalculo(PagaExtraTrabajador pagaExtra, ClaveCalculo? claveCalculo)
        {
            // A fixed amount is needed once a calculation key is chosen. With no key, the rule
            // passes whatever the amount is.
            if (claveCalculo.HasValue)
            {
                // For example, a set key with a null ImporteFijo returns false and reports the
                // DebeIndicarImportePagaExtra message.
                return pagaExtra.ImporteFijo.HasValue;
            }

            return true;
        }

        #endregion
    }
}
