/*
 * One percentage for a given number of children inside a LineaPorcentajeIRPF. Its checks run
 * through PorcentajePorNumeroHijosValidation, and the owning line's add method keeps repeated
 * entries out.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class PorcentajeIRPFPorNumeroHijos : ValidatableEntity
    {
        protected internal PorcentajeIRPFPorNumeroHijos() { }

        public int NumeroHijos { get; set; }

        public decimal Porcentaje { get; set; }

        public virtual LineaPorcentajeIRPF LineaPorcentajeIrpf { get; set; }

        public override InternalValidationResult Validate()
        {
            return new PorcentajePorNumeroHijosValidation().Validate(this);
        }

        /// <summary>
        /// The rule set variant of validation, which passes the set name on to DefaultValidators.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PorcentajePorNumeroHijosValidation(), this, null, ruleSet);
        }
    }
}
