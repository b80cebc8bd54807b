/*
 * Stores a string code and a description on top of the plain Entity base. Unlike the validatable
 * classes beside it, it has no Validate overrides.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Validation.Facturacion.Articulos;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class TablaAplicacionArticulo : Entity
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
        protected internal TablaAplicacionArticulo()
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
