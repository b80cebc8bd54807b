/*
 * Models a sales representative as a Persona tied to an Empresa, adding address, phone, email and
 * web fields. Name, surname and NIF/CIF come from Persona, and the fluent With methods let a
 * caller set them and the company in one chained expression before validation runs through
 * RepresentanteComercialValidator.
 */
using Ralrolio.Core.Infraestructure.Validation;

using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class RepresentanteComercial : Persona
    {
        #region Members

        /// <summary>
        /// Owning company; nothing here requires it, so it stays null until WithCompany or the
        /// setter assigns it.
        /// </summary>
        private Empresa _empresa;

        /// <summary>
        /// The address is kept as loose parts: two free-text lines, a postal-code string and
        /// separate Poblacion and Provincia references that this class does not cross-check.
        /// </summary>
        private string _domicilio1;
        private string _domicilio2;
        private string _codigoPostal;
        private Poblacion _poblacion;
        private Provincia _provincia;

        private string _telefono;
        private string _movil;

        private string _email;
        private string _web;

        #endregion

        #region Constructor

        protected internal RepresentanteComercial() { }
        #endregion

        #region Properties

        public virtual Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        public string Domicilio1
        {
            get { return _domicilio1; }
            set { _domicilio1 = value; }
        }

        public string Domicilio2
        {
            get { return _domicilio2; }
            set { _domicilio2 = value; }
        }

        public string CodigoPostal
        {
            get { return _codigoPostal; }
            set { _codigoPostal = value; }
        }

        public virtual Poblacion Poblacion
        {
            get { return _poblacion; }
            set { _poblacion = value; }
        }

        public virtual Provincia Provincia
        {
            get { return _provincia; }
            set { _provincia = value; }
        }

        public string Telefono
        {
            get { return _telefono; }
            set { _telefono = value; }
        }

        public string Movil
        {
            get { return _movil; }
            set { _movil = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Web
        {
            get { return _web; }
            set { _web = value; }
        }
        #endregion

        #region ValidatableEntity

        /// <summary>
        /// Overrides the ValidatableEntity member reached through Persona; a new validator is built
        /// on each call.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new RepresentanteComercialValidator().Validate(this);
        }

        /// <summary>
        /// The rule-set name and a null third argument go to
        /// DefaultValidators.Validate&lt;RepresentanteComercial&gt; with a fresh validator.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<RepresentanteComercial>(new RepresentanteComercialValidator(), this, null, ruleSet);
        }
        #endregion
        #region Fluent-API Methods

        /// <summary>
        /// Each With method sets one property and returns this same instance, so
        /// x.WithNIF(n).WithName(a).WithSurname(s) fills NifCif, Nombre and Apellido on one object.
        /// </summary>
        public RepresentanteComercial WithNIF(string nif)
        {
            NifCif = nif;
            return this;
        }
        /// <summary>
        /// Sets Nombre, which NombreCompleto reads; NombrePersona is left untouched.
        /// </summary>
        public RepresentanteComercial WithName(string name)
        {
            Nombre = name;
            return this;
        }
        public RepresentanteComercial WithSurname(string surname)
        {
            Apellido = surname;
            return this;
        }
        public RepresentanteComercial WithCompany(Empresa empresa)
        {
            Empresa = empresa;
            return this;
        }
        #endregion
    }
}
