/*
 * Models a storage location that belongs to an Empresa, with a code, a name, an optional
 * Domicilio, lists of Ubicacion and PaqueteArticulo, and several boolean options. Validation is
 * handed to AlmacenValidator. The With methods each set one property and return the same instance,
 * so calls chain, as in WithCodigo("A1").WithNombre("Central"), before Validate checks the result.
 */
namespace Ralrolio.Evolution.Domain.Entities.Facturacion
{
    using System.Collections.Generic;
    using Ralrolio.Core.Infraestructure.Validation;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos;
    using Ralrolio.Evolution.Domain.Validation.Facturacion;

    /// <summary>
    /// ValidatableEntity supplies the Validate contract that both overrides below fulfil.
    /// </summary>
    public class Almacen : ValidatableEntity
    {
        private string codigo;
        private string nombre;
        private Domicilio domicilio;
        private Empresa empresa;
        /// <summary>
        /// The constructor creates neither collection, so Ubicaciones and PaquetesArticulos stay
        /// null until assigned, and callers must set them before adding items.
        /// </summary>
        private IList<Ubicacion> ubicaciones;
        private bool noUsarEnCalculoDeNecesidades;
        private bool permiteRechazos;
        private bool permiteUbicaciones;
        private bool esAlmacenDeDeposito;
        private bool noEsAlmacenDeExteriores;
        private bool disponibleParaConsumo;
        private IList<PaqueteArticulo> paquetesArticulos;

        protected internal Almacen() : base() { }

        #region Properties

        public string Codigo
        {
            get { return this.codigo; }
            set { this.codigo = value; }
        }

        public string Nombre
        {
            get { return this.nombre; }
            set { this.nombre = value; }
        }

        /// <summary>
        /// The reference and collection properties are virtual so a derived type can override them,
        /// while the scalar properties are not.
        /// </summary>
        public virtual Domicilio Domicilio
        {
            get { return this.domicilio; }
            set { this.domicilio = value; }
        }

        public virtual Empresa Empresa
        {
            get { return this.empresa; }
            set { this.empresa = value; }
        }

        public virtual IList<Ubicacion> Ubicaciones
        {
            get { return this.ubicaciones; }
            set { this.ubicaciones = value; }
        }

        public bool NoUsarEnCalculoDeNecesidades
        {
            get { return this.noUsarEnCalculoDeNecesidades; }
            set { this.noUsarEnCalculoDeNecesidades = value; }
        }

        public bool PermiteRechazos
        {
            get { return this.permiteRechazos; }
            set { this.permiteRechazos = value; }
        }

        public bool PermiteUbicaciones
        {
            get { return this.permiteUbicaciones; }
            set { this.permiteUbicaciones = value; }
        }

        public bool EsAlmacenDeDeposito
        {
            get { return this.esAlmacenDeDeposito; }
            set { this.esAlmacenDeDeposito = value; }
        }

        public bool NoEsAlmacenDeExteriores
        {
            get { return this.noEsAlmacenDeExteriores; }
            set { this.noEsAlmacenDeExteriores = value; }
        }

        public bool DisponibleParaConsumo
        {
            get { return this.disponibleParaConsumo; }
            set { this.disponibleParaConsumo = value; }
        }

        public virtual IList<PaqueteArticulo> PaquetesArticulos
        {
            get { return this.paquetesArticulos; }
            set { this.paquetesArticulos = value; }
        }

        #endregion Properties

        /// <summary>
        /// Applies the validator's default rules to this instance. A new AlmacenValidator is
        /// created on each call, so no validator state carries over between calls.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new AlmacenValidator().Validate(this);
        }

        /// <summary>
        /// Limits validation to the named rule set through DefaultValidators. The null argument is
        /// passed straight through, and its meaning is defined there.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate<Almacen>(
                new AlmacenValidator(), this, null, ruleSet);
        }

        /// <summary>
        /// Assigns through the property and returns this rather than a copy, so a whole chain
        /// changes one object.
        /// </summary>
        public Almacen WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        public Almacen WithNombre(string nombre)
        {
            this.Nombre = nombre;
            return this;
        }

        public Almacen WithCompany(Empresa empresa)
        {
            this.Empresa = empresa;
            return this;
        }

        /// <summary>
        /// With Codigo "A1" and Nombre "Central" this returns "A1 - Central". A null part formats
        /// as an empty string, giving "A1 - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Codigo, this.Nombre);
        }
    }
}
