/*
 * One bracket of the artists' regime, from DesdeRetribucion to HastaRetribucion, with its daily
 * contribution, tied to a GrupoTarifaRegimenArtistas, a year and a Regimen. Checking is handed to
 * LimiteRegimenArtistasValidation, either with all rules or with a named rule set passed to
 * DefaultValidators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class LimiteRegimenArtistas : ValidatableEntity
    {
        protected internal LimiteRegimenArtistas() { }

        public decimal DesdeRetribucion { get; set; }
       
        public decimal HastaRetribucion { get; set; }
       
        public decimal CotizacionDiaria { get; set; }
        public virtual GrupoTarifaRegimenArtistas GrupoTarifa { get; set; }
        public int Anyo { get; set; }
		public virtual Regimen Regimen { get; set; }
       

        public override InternalValidationResult Validate()
        {
            return new LimiteRegimenArtistasValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new LimiteRegimenArtistasValidation(), this, null, ruleSet);
        }
    }
}
