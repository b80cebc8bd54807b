namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Using Directives

    using Domain.Entities.Facturacion.Compras;
    using Core.Domain.Entities;

    #endregion

    /// <summary>
    /// Dto que representa el pedido de compra
    /// </summary>
    public class PedidoCompraListDto : CicloCompraListDto
    {
        #region Constructors

        /// <summary>
        /// List-view form of the purchase order, with no fields beyond the shared purchase-cycle
        /// list ones.
        /// </summary>
        public PedidoCompraListDto()
        {
        }

        #endregion
    }
}
