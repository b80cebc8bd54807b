/*
 * Holds a tax record with an order string and a description, and uses the description as its text
 * form.
 */
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion
{
    public class Impuesto : Entity
    {
        private string orden;
        private string descripcion;

        #region Constructors
        /// <summary>
        /// Only derived types or code in this assembly can call this constructor.
        /// </summary>
        protected internal Impuesto()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        public string Orden
        {
            get { return orden; }
            set { orden = value; }
        }
        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Formats only Descripcion; a null description gives an empty string, because
        /// string.Format writes null arguments as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.Descripcion);
        }
        #endregion Public Methods
    }
}
