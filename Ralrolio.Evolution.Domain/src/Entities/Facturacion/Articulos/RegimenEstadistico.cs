/*
 * Stores a string code and a string description on top of Entity, with plain accessors and no
 * validation of its own.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class RegimenEstadistico : Entity
    {
        #region Attributes

        private string _codigo;
        private string _descripcion;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so only this assembly or a derived type can create instances.
        /// </summary>
        protected internal RegimenEstadistico() { }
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
    }
}
