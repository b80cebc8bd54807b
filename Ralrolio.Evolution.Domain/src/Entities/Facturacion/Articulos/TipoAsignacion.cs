/*
 * Stores a string code and a name, rather than a description, on top of Entity, with plain
 * accessors and no validation.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Articulos
{
    public class TipoAsignacion : Entity
    {
        #region Attributes

        private string _codigo;
        private string _nombre;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so only this assembly or a derived type can create instances.
        /// </summary>
        protected internal TipoAsignacion() { }

        #endregion

        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }

        public string Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }
    }
}
