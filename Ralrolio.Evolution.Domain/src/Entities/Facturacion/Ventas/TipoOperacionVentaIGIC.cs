/*
 * Subclass of TipoOperacionVenta that adds no members; it differs from its base only by its type.
 */
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class TipoOperacionVentaIGIC :TipoOperacionVenta
    {
        #region Constructors
        protected internal TipoOperacionVentaIGIC()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        #endregion Public Properties
    }
}
