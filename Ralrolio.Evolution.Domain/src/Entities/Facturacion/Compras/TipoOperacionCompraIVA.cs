/*
 * IVA variant of TipoOperacionCompra; it adds no members, so only its runtime type tells it apart
 * from the IGIC variant.
 */
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using Ralrolio.Core.Infraestructure.Validation;
using FluentValidation;

namespace Ralrolio.Evolution.Domain.Entities.Facturacion.Compras
{
    public class TipoOperacionCompraIVA : TipoOperacionCompra
    {
        #region Constructors

        protected internal TipoOperacionCompraIVA()
        {
        }

        #endregion
    }
}
