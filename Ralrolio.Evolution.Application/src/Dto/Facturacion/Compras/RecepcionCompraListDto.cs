namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Using Directives

    using Domain.Entities.Facturacion.Compras;
    using Core.Domain.Entities;

    #endregion

    /// <summary>
    /// Dto que representa la recepción de compra
    /// </summary>
    public class RecepcionCompraListDto : CicloCompraListDto
    {
        /// <summary>
        /// List-view form of the goods receipt, adding nothing to the shared list fields.
        /// </summary>
        public RecepcionCompraListDto()
        {
        }
    }
}
