using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities
{
    /// <summary>
    /// Representa departamento en que se ordena la empresa cliente.
    /// </summary>
    public class Departamento : ValidatableEntity
    {
        #region Constructors

        /// <summary>
        /// Reachable only within this assembly or from derived types.
        /// </summary>
        protected internal Departamento() { }

        #endregion

        #region Properties

        /// <summary>
        /// Empresa usuaria.
        /// </summary>
        public virtual Ralrolio.Evolution.Domain.Entities.Empresas.Empresa Empresa { get; set; }

        /// <summary>
        /// Codigo del departamento.
        /// </summary>
        [DomainSignature]
        [Clonable]
        public string Codigo { get; set; }

        /// <summary>
        /// Nombre del departamento.
        /// </summary>
        public string Descripcion { get; set; }

        /// <summary>
        /// Fecha de alta del departamento.
        /// </summary>
        public System.DateTime? FechaAlta { get; set; }

        /// <summary>
        /// Fecha de la última modificación del departamento.
        /// </summary>
        public System.DateTime? FechaUltimaModificacion { get; set; }

        /// <summary>
        /// Usuario que dio de alta el departamento.
        /// </summary>
        public string UsuarioAlta { get; set; }

        /// <summary>
        /// Usuario que realizó la última modificación del departamento.
        /// </summary>
        public string UsuarioModificacion { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Runs DepartamentoValidator with no rule set chosen.
        /// </summary>
        public override InternalValidationResult Validate()
        {
            return new DepartamentoValidator().Validate(this);
        }

        /// <summary>
        /// Uses the same validator, but goes through DefaultValidators with the given rule set
        /// name.
        /// </summary>
        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new DepartamentoValidator(), this, null, ruleSet);
        }

        #endregion

        #region FluentInterface

        /// <summary>
        /// Returns this so calls can be chained. No validation runs until Validate is called.
        /// </summary>
        public Departamento WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        /// <summary>
        /// Writes Descripcion, although the parameter and method use the English name.
        /// </summary>
        public Departamento WithDescription(string description)
        {
            this.Descripcion = description;
            return this;
        }
        #endregion
    }
}
