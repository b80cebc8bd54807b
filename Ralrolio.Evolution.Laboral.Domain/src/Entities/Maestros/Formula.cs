using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Validation.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// A calculation formula identified by its integer Codigo. Expresion is evaluated at run time.
    /// </summary>
    [DataContract]
    public class Formula : ValidatableEntity
    {
        /// <summary>
        /// Código de la formula, este es un dato conocido por la aplicación
        /// </summary>
        [Clonable]
        [DomainSignature]
        [DataMember]
        public int Codigo { get;  set; }

        /// <summary>
        /// Descripcion de la formula para el usuario
        /// </summary>
        [DataMember]
        public string Descripcion { get; set; }

        /// <summary>
        /// Expresion que será evaluada en tiempo de ejecucion y nos permitirá obtener el valor de la formula.
        /// </summary>
        [DataMember]
        public string Expresion { get; set; }

        /// <summary>
        /// Metodo que realiza la validación con las reglas por defecto
        /// </summary>        
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            return new FormulaValidation().Validate(this);
        }

        /// <summary>
        /// Metodo que realiza la validación con las reglas indicadas como parámetro. El nombre abstracto de las reglas de validación deben coincidir con las indica en la clase de validación específica para la entidad.
        /// </summary>
        /// <param name="ruleSet">Reglas de validación abstractas. Pueden ser las reservadas "Default" y "Selected", o las que estén definidas como propiedades de constantes en la clase de validación.</param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<Formula>(new FormulaValidation(), this, null, ruleSet);
        }

        public override string ToString()
        {
            // Safe() is used so the text can still be built when Descripcion or Expresion is null.
            // Example: "3-Desc-Expr".
            return string.Format("{0}-{1}-{2}", this.Codigo, this.Descripcion.Safe(), this.Expresion.Safe());
        }
    }
}
