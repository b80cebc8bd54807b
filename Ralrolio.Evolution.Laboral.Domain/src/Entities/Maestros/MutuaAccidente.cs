using System.ComponentModel.DataAnnotations.Schema;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Core.Domain.Entities;
    using Core.Infraestructure.Validation;
    using Validation.Maestros;

    /// <summary>
    /// Mutua Accidente
    /// </summary>
    public class MutuaAccidente : ValidatableEntity
    {
        protected internal MutuaAccidente() { }
        /// <summary>
        /// Gets or sets the clave.
        /// </summary>
        /// <value>The clave.</value>
        [DomainSignature]
        public string Codigo { get; set; }

        /// <summary>
        /// Gets or sets the nif cif.
        /// </summary>
        /// <value>The nif cif.</value>
        public string NIFCIF { get; set; }

        /// <summary>
        /// Gets or sets the nombre.
        /// </summary>
        /// <value>The nombre.</value>
        public string Nombre { get; set; }

        /// <summary>
        /// Gets or sets the tipo via.
        /// </summary>
        /// <value>The tipo via.</value>
        [ForeignKey("Via")]
        public int? Via_Id { get; set; }

        /// <summary>
        /// Gets or sets the tipo via.
        /// </summary>
        /// <value>The tipo via.</value>
        public virtual TipoVia Via { get; set; }

        /// <summary>
        /// Gets or sets the domicilio.
        /// </summary>
        /// <value>The domicilio.</value>
        public string Domicilio { get; set; }

        /// <summary>
        /// Gets or sets the codigo postal.
        /// </summary>
        /// <value>The codigo postal.</value>
        public string CodigoPostal { get; set; }

        /// <summary>
        /// Gets or sets the poblacion id.
        /// </summary>
        /// <value>The poblacion id.</value>
        [ForeignKey("Poblacion")]
        public int? Poblacion_Id { get; set; }

        /// <summary>
        /// Gets or sets the poblacion.
        /// </summary>
        /// <value>The poblacion.</value>
        public virtual Poblacion Poblacion { get; set; }

        /// <summary>
        /// Gets or sets the provincia id.
        /// </summary>
        /// <value>The provincia id.</value>
        [ForeignKey("Provincia")]
        public int? Provincia_Id { get; set; }

        /// <summary>
        /// Gets or sets the provincia.
        /// </summary>
        /// <value>The provincia.</value>
        public virtual Provincia Provincia { get; set; }

        /// <summary>
        /// Gets or sets the telefono.
        /// </summary>
        /// <value>The telefono.</value>
        public string Telefono { get; set; }

        /// <summary>
        /// Gets or sets the fax.
        /// </summary>
        /// <value>The fax.</value>
        public string Fax { get; set; }

        public override InternalValidationResult Validate()
        {
            return new MutuaAccidenteValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new MutuaAccidenteValidation(), this, null, ruleSet);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Codigo, this.Nombre);
        }
    }
}
