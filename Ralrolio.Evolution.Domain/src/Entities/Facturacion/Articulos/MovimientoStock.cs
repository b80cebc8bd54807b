/*
 * Records one stock movement for a company: a code, a description, an optional date, a movement
 * type, a free-text origin, source and destination warehouses, the item, a quantity, a price and
 * notes. The properties are plain stores with no cross-checks between them. Both Validate
 * overloads return a new InternalValidationResult without calling any validator or reading any
 * field.
 */
using System;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class MovimientoStock : ValidatableEntity
    {
        #region Attributes

        private Empresa _empresa;
        private string _codigo;
        private string _descripcion;
        /// <summary>
        /// Nullable, so a movement can exist with no date; it starts as null.
        /// </summary>
        private DateTime? _fecha;
        private TipoMovimientoStock _tipoMovimiento;
        /// <summary>
        /// A free-text string, separate from the AlmacenOrigen warehouse reference below.
        /// </summary>
        private string _origen;
        /// <summary>
        /// Origin and destination are held independently; nothing here stops them from being null
        /// or the same warehouse.
        /// </summary>
        private Almacen _almacenOrigen;
        private Almacen _almacenDestino;
        private Articulo _articulo;
        /// <summary>
        /// Both are doubles that start at 0; no sign or range is enforced in this class, so a
        /// negative quantity is stored as given.
        /// </summary>
        private double _cantidad;
        private double _precio;
        private string _observaciones;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so only this assembly or a derived type can create instances.
        /// </summary>
        protected internal MovimientoStock() { }
        #endregion

        public virtual Empresa Empresa
        {
            get { return _empresa; }
            set { _empresa = value; }
        }

        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public DateTime? Fecha
        {
            get { return _fecha; }
            set { _fecha = value; }
        }

        public virtual TipoMovimientoStock Tipo
        {
            get { return _tipoMovimiento; }
            set { _tipoMovimiento = value; }
        }

        public string Origen
        {
            get { return _origen; }
            set { _origen = value; }
        }

        public virtual Almacen AlmacenOrigen
        {
            get { return _almacenOrigen; }
            set { _almacenOrigen = value; }
        }

        public virtual Almacen AlmacenDestino
        {
            get { return _almacenDestino; }
            set { _almacenDestino = value; }
        }

        public virtual Articulo Articulo
        {
            get { return _articulo; }
            set { _articulo = value; }
        }

        public double Cantidad
        {
            get { return _cantidad; }
            set { _cantidad = value; }
        }

        public double Precio
        {
            get { return _precio; }
            set { _precio = value; }
        }

        public string Observaciones
        {
            get { return _observaciones; }
            set { _observaciones = value; }
        }

        public override InternalValidationResult Validate()
        {
            // Builds a fresh result on each call without looking at the movement's fields.
            return new InternalValidationResult();
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // The ruleSet argument is not read; the result is the same as from the parameterless
            // overload.
            return new InternalValidationResult();
        }
    }
}
