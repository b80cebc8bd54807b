/*
 * The points granted for a disability percentage within a MinoracionDiscapacitados band, with both
 * values stored as whole numbers. Validation uses
 * PuntosMinoracionPorPorcentajeDiscapacidadValidation, and the owning band's add method refuses an
 * entry the band already contains.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class PuntosMinoracionPorDiscapacidad : ValidatableEntity
    {
        protected internal PuntosMinoracionPorDiscapacidad() { }

        public int PorcentajeDiscapacidad { get; set; }

        public int Puntos { get; set; }

        public virtual MinoracionDiscapacitados MinoracionDiscapacitados { get; set; }

        public override InternalValidationResult Validate()
        {
            return new PuntosMinoracionPorPorcentajeDiscapacidadValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new PuntosMinoracionPorPorcentajeDiscapacidadValidation(), this, null, ruleSet);
        }
    }
}
