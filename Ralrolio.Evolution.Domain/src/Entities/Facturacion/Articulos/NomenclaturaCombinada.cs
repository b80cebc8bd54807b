/*
 * Stores a string code, a description and a MasaNeta flag on top of Entity, with plain accessors
 * and no validation of its own.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class NomenclaturaCombinada : Entity
    {
        #region Attributes
        private string _codigo;
        private string _descripcion;
        /// <summary>
        /// A bool that starts as false until it is set.
        /// </summary>
        private bool _masaNeta;
        #endregion

        #region Constructor
        /// <summary>
        /// Protected internal, so only code in this assembly or a derived type can create an
        /// instance.
        /// </summary>
        protected internal NomenclaturaCombinada()
        {
        }
        #endregion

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

        public bool MasaNeta
        {
            get { return this._masaNeta; }
            set { _masaNeta = value; }
        }
    }
}
