/*
 * Adds no members to TipoOperacionVenta, so only the type itself tells it apart from
 * TipoOperacionVentaIGIC.
 */
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas
{
    public class TipoOperacionVentaIVA : TipoOperacionVenta
    {
        #region Constructors
        protected internal TipoOperacionVentaIVA()
        {
           
        }
        #endregion Constructors

        #region Public Properties
        #endregion Public Properties
    }
}
