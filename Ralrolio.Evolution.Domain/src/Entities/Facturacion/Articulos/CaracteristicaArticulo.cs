/*
 * Holds a company reference, a name, a description, a type, a table reference and three integer
 * settings. Validate and Validate(ruleSet) both hand the whole object to a new
 * CaracteristicaArticuloValidation instance: the first calls it directly, the second goes through
 * DefaultValidators with a rule-set name. WithCodigo and WithNombre change the instance in place
 * and return it, so setup calls can be chained.
 */
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class CaracteristicaArticulo : ValidatableEntity
    {
        #region Attributes

        private Empresa _empresa;
        private string _nombre;
        private string _descripcion;
        private TipoCaracteristicaArticulo _tipo;
        private TablaAplicacionArticulo _tabla;
        /// <summary>
        /// All three start at 0, and nothing in this class checks how they relate: a minimum of 5
        /// with a maximum of 2 is stored as given.
        /// </summary>
        private int _limiteMinimo, _limiteMaximo, _predeterminado;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so instances come only from this assembly or a derived type.
        /// </summary>
        protected internal CaracteristicaArticulo()
        {
        }
        #endregion

        public virtual Empresa Empresa
        {
            get { return this._empresa; }
            set { this._empresa = value; }
        }
        public string Nombre
        {
            get { return this._nombre; }
            set { this._nombre = value; }
        }

        public string Descripcion
        {
            get { return this._descripcion; }
            set { this._descripcion = value; }
        }

        public virtual TipoCaracteristicaArticulo Tipo
        {
            get { return this._tipo; }
            set { this._tipo = value; }
        }

        public virtual TablaAplicacionArticulo Tabla
        {
            get { return this._tabla; }
            set { this._tabla = value; }
        }

        public int LimiteMinimo
        {
            get { return this._limiteMinimo; }
            set { this._limiteMinimo = value; }
        }

        public int LimiteMaximo
        {
            get { return this._limiteMaximo; }
            set { this._limiteMaximo = value; }
        }

        public int Predeterminado
        {
            get { return this._predeterminado; }
            set { this._predeterminado = value; }
        }

        public override InternalValidationResult Validate()
        {
            // A new validator is built on every call, so no validator state carries over from one
            // call to the next.
            return new CaracteristicaArticuloValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Passes null as the third argument next to the rule-set name; which rules run for a
            // given ruleSet is decided inside DefaultValidators.
            return DefaultValidators.Validate(new CaracteristicaArticuloValidation(), this, null, ruleSet);
        }

        /// <summary>
        /// The code here is an integer written into the Id inherited from the base type, not a
        /// separate Codigo field, so WithCodigo(7) sets Id to 7.
        /// </summary>
        public CaracteristicaArticulo WithCodigo(int codigo)
        {
            this.Id = codigo;
            return this;
        }

        /// <summary>
        /// Returns this, so WithCodigo(7).WithNombre("Color") leaves Id 7 and Nombre "Color" on the
        /// same instance.
        /// </summary>
        public CaracteristicaArticulo WithNombre(string nombre)
        {
            this.Nombre = nombre;
            return this;
        }
    }
}
