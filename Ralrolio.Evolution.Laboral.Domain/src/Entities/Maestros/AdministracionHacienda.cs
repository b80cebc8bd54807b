/*
 * Holds a tax administration office record with a code, a name, address parts, phone and fax, and
 * checks itself through AdministracionHaciendaValidation. ToString joins the code and the name.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Core.Domain.Entities;
    using Core.Infraestructure.Validation;
    using Validation.Maestros;

    public class AdministracionHacienda : ValidatableEntity
    {
        protected internal AdministracionHacienda() { }
        [DomainSignature]
        public string Codigo { get; set; }

        public string Administracion { get; set; }

        public virtual TipoVia Via { get; set; }

        public string Domicilio { get; set; }

        public string CodigoPostal { get; set; }

        public virtual Poblacion Poblacion { get; set; }

        public virtual Provincia Provincia { get; set; }

        public string Telefono { get; set; }

        public string Fax { get; set; }

        public override InternalValidationResult Validate()
        {
            return new AdministracionHaciendaValidation().Validate(this);
        }

        /// <summary>
        /// Uses the same validator as the parameterless overload, but hands it to DefaultValidators
        /// along with the rule set name and a null third argument.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new AdministracionHaciendaValidation(), this, null, ruleSet);
        }

        public override string ToString()
        {
            // Formats with the current culture. Codigo "01" and Administracion "Centro" give "01 -
            // Centro", and a null part leaves that side empty.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", this.Codigo, this.Administracion);
        }


    }
}
