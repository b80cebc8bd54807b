using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;


namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    [DataContract]
    public class ClausulaContrato : ValidatableEntity
    {
        protected internal ClausulaContrato()
        {
        }

        /// <summary>
        /// Numero identifies the clause and is copied when it is cloned.
        /// </summary>
        [DomainSignature]
        [Clonable]
        [DataMember]
        public int Numero
        {
            get;
            set;
        }

        [DataMember]
        public string Titulo
        {
            get;
            set;
        }

        [DataMember]
        public string Descripcion { get; set; }

        [DataMember]
        public bool IsApplied { get; set; }

        /// <summary>
        /// EsMaestra and IsApplied are only stored here. No rule in this class reads them.
        /// </summary>
        [DataMember]
        public bool EsMaestra { get; set; }

        /// <summary>
        /// Metodo que realiza la validación con las reglas por defecto
        /// </summary>        
        /// <returns></returns>
        public override InternalValidationResult Validate()
        {
            // Default validation uses ClausulaContratoValidation.
            return new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.ClausulaContratoValidation().Validate(this);
        }

        /// <summary>
        /// Metodo que realiza la validación con las reglas indicadas como parámetro. El nombre abstracto de las reglas de validación deben coincidir con las indica en la clase de validación específica para la entidad.
        /// </summary>
        /// <param name="ruleSet">Reglas de validación abstractas. Pueden ser las reservadas "Default" y "Selected", o las que estén definidas como propiedades de constantes en la clase de validación.</param>
        /// <returns></returns>
        public override InternalValidationResult Validate(string ruleSet)
        {
            // Rule set validation uses the same validator as the default Validate.
            return Core.Infraestructure.Validation.DefaultValidators.Validate<ClausulaContrato>(new Ralrolio.Evolution.Laboral.Domain.Validation.Maestros.ClausulaContratoValidation(), this, null, ruleSet);
        }
    }
}
