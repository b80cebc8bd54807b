/*
 * Links an item to a description and three counts on top of Entity, with plain accessors and no
 * validation or calculation between the values.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class PaqueteArticulo : Entity
    {
        #region Attributes

        private Articulo _articulo;
        private string _descripcion;
        /// <summary>
        /// Nullable, so "not given" stays distinct from 0; it starts as null.
        /// </summary>
        private int? _cantidad;
        /// <summary>
        /// Unlike Cantidad these two are non-nullable and start at 0, and nothing here ties them to
        /// Cantidad.
        /// </summary>
        private int _ordenado;
        private int _reservado;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so instances come only from this assembly or a derived type.
        /// </summary>
        protected internal PaqueteArticulo() { }

        #endregion

        #region Properties

        public virtual Articulo Articulo
        {
            get { return _articulo; }
            set { _articulo = value; }
        }

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        public int? Cantidad
        {
            get { return _cantidad; }
            set { _cantidad = value; }
        }

        public int Ordenado
        {
            get { return _ordenado; }
            set { _ordenado = value; }
        }

        public int Reservado
        {
            get { return _reservado; }
            set { _reservado = value; }
        }

        #endregion
    }
}
