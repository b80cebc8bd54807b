using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class LimiteRegimenEmpleadosHogar: ValidatableEntity
    {
        protected internal LimiteRegimenEmpleadosHogar()
            : base()
        {
        }
        /// <summary>
        /// DesdeRetribucion and HastaRetribucion mark a pay band for one group and year. Any range
        /// rules are left to LimiteRegimenEmpleadosHogarValidation.
        /// </summary>
        public decimal DesdeRetribucion { get; set; }
        public decimal HastaRetribucion { get; set; }
        public decimal CotizacionMensual { get; set; }
        public virtual GrupoTarifaRegimenEmpleadosHogar GrupoTarifa { get; set; }
        public int Anyo { get; set; }
        public virtual Regimen Regimen { get; set; }
        /// <summary>
        /// Default validation uses LimiteRegimenEmpleadosHogarValidation.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.LimiteRegimenEmpleadosHogarValidation().Validate(this);
        }

        /// <summary>
        /// Metodo que realiza la validación con las reglas indicadas como parámetro. El nombre abstracto de las reglas de validación deben coincidir con las indica en la clase de validación específica para la entidad.
        /// </summary>
        /// <param name="ruleSet">Reglas de validación abstractas. Pueden ser las reservadas "Default" y "Selected", o las que estén definidas como propiedades de constantes en la clase de validación.</param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return Core.Infraestructure.Validation.DefaultValidators.Validate<LimiteRegimenEmpleadosHogar>(new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.LimiteRegimenEmpleadosHogarValidation(), this, null, ruleSet);
        }
    }
}
