using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;


namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    [DataContract]
    public class ClausulaAsignadaContrato:ValidatableEntity
    {
        public ClausulaAsignadaContrato()
            : base()
        {
        }

        [Clonable]
        [DataMember]
        public virtual ClausulaContrato ClausulaAsignada { get; set; }

        /// <summary>
        /// Metodo que realiza la validación con las reglas por defecto
        /// </summary>        
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // This uses ClausulaContratoMaestroValidation and not the validator of
            // ClausulaContrato.
            return new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.ClausulaContratoMaestroValidation().Validate(this);
        }

        /// <summary>
        /// Metodo que realiza la validación con las reglas indicadas como parámetro. El nombre abstracto de las reglas de validación deben coincidir con las indica en la clase de validación específica para la entidad.
        /// </summary>
        /// <param name="ruleSet">Reglas de validación abstractas. Pueden ser las reservadas "Default" y "Selected", o las que estén definidas como propiedades de constantes en la clase de validación.</param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            // Unlike the other entities, this passes the rule set as a single-element array, using
            // another overload of Validate.
            return Core.Infraestructure.Validation.DefaultValidators.Validate<ClausulaAsignadaContrato>(new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.ClausulaContratoMaestroValidation(), this,new string[]{ruleSet});
        }
    }
}
