using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Annotation that may be tied to a company, a work centre, a worker and a type. Its rules live
    /// in AnotacionValidation.
    /// </summary>
    public class Anotacion : ValidatableEntity
    {
        protected internal Anotacion()
        {
        }

        public string Descripcion { get; set; }
        public System.Nullable<System.DateTime> Fecha { get; set; }
        public virtual EmpresaLaboral EmpresaLaboral { get; set; }
        public virtual Centro Centro { get; set; }
        public virtual Trabajador Trabajador { get; set; }
        public virtual TipoAnotacion TipoAnotacion { get; set; }

        /// <summary>
        /// Metodo que realiza la validación con las reglas por defecto
        /// </summary>        
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // A new validator instance is created on every call, so no validator state is shared
            // between entities.
            return new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.AnotacionValidation().Validate(this);
        }

        /// <summary>
        /// Metodo que realiza la validación con las reglas indicadas como parámetro. El nombre abstracto de las reglas de validación deben coincidir con las indica en la clase de validación específica para la entidad.
        /// </summary>
        /// <param name="ruleSet">Reglas de validación abstractas. Pueden ser las reservadas "Default" y "Selected", o las que estén definidas como propiedades de constantes en la clase de validación.</param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            // The null argument is passed in the position before the rule set. The rule set name
            // must match one defined in AnotacionValidation.
            return Core.Infraestructure.Validation.DefaultValidators.Validate<Anotacion>(new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.AnotacionValidation(), this, null, ruleSet);
        }
    }
}
