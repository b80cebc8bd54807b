/*
 * Holds a sales operation type with a code and a description, and is the base for
 * TipoOperacionVentaIGIC and TipoOperacionVentaIVA.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class TipoOperacionVenta : Entity
    {
        private string codigo;
        private string descripcion;

        #region Constructors
        /// <summary>
        /// Protected internal, so the two subclasses and code in this assembly can construct it.
        /// </summary>
        protected internal TipoOperacionVenta()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }
        #endregion Public Properties
    }
}
