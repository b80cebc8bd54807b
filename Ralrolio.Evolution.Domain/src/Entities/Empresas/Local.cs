/*
 * Stores a company's premises: cadastral reference, cadastral situation and a postal address split
 * into street kind, number, block, stair, floor and door. The street kind, number kind, number
 * qualifier and province are linked entities, while the other parts are plain strings.
 * LocalValidation checks the record. The overload with a rule-set name applies only that set,
 * through DefaultValidators.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    /// <summary>
    /// Premises of a company: cadastral reference and postal address.
    /// </summary>
    public class Local : ValidatableEntity
    {
        protected internal Local()
        {
        }

        public string ReferenciaCatastral { get; set; }

        public virtual SituacionCatastral Situacion { get; set; }

        public virtual TipoVia Via { get; set; }

        public string NombreVia { get; set; }

        public virtual TipoNumero TipoNumero { get; set; }

        public string Numero { get; set; }

        public virtual CalificacionNumero CalificacionNumero { get; set; }

        public string Bloque { get; set; }

        public string Portal { get; set; }

        public string Escalera { get; set; }

        public string Piso { get; set; }

        public string Puerta { get; set; }

        public string Complemento { get; set; }

        public string CodigoPostal { get; set; }

        /// <summary>
        /// The town is kept only as its numeric id, and Localidad holds a town name as text. This
        /// class does not link either of them to the Provincia reference.
        /// </summary>
        public int PoblacionId { get; set; }

        public virtual Provincia Provincia { get; set; }

        public string Localidad { get; set; }

        public override InternalValidationResult Validate()
        {
            return new LocalValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new LocalValidation(), this, ruleSet);
        }
    }
}
