/*
 * Stores a string code and a string description on top of Entity, with plain get and set accessors
 * and no validation or other behavior of its own.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class ABC : Entity
    {
        #region Attributes
        private string _codigo;
        private string _descripcion;
        #endregion

        #region Constructor
        /// <summary>
        /// Protected internal, so only code in this assembly or a derived type can create an
        /// instance.
        /// </summary>
        protected internal ABC()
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
    }
}
