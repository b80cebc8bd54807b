/*
 * IGIC variant of TipoOperacionCompra; it adds no members, so only its runtime type tells it apart
 * from the IVA variant.
 */
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Core.Infraestructure.Validation;
using FluentValidation;


namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Compras
{
    public class TipoOperacionCompraIGIC : TipoOperacionCompra
    {
        #region Constructors

        protected internal TipoOperacionCompraIGIC()
        {
        }

        #endregion
    }
}
