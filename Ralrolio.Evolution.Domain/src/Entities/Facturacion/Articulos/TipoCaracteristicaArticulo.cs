/*
 * Stores a string code, a description and a RealizarMovimientos flag on top of Entity, with plain
 * accessors and no validation of its own.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class TipoCaracteristicaArticulo : Entity
    {
        #region Attributes

        private string _codigo;
        private string _descripcion;
        /// <summary>
        /// A bool that starts as false until it is set.
        /// </summary>
        private bool _realizarMovimientos;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so only code in this assembly or a derived type can create an
        /// instance.
        /// </summary>
        protected internal TipoCaracteristicaArticulo()
        {
        }

        #endregion

        public string Codigo
        {
            get { return this._codigo; }
            set { this._codigo = value; }
        }

        public string Descripcion
        {
            get { return this._descripcion; }
            set { this._descripcion = value; }
        }

        public bool RealizarMovimientos
        {
            get { return this._realizarMovimientos; }
            set { this._realizarMovimientos = value; }
        }
    }
}
