/*
 * Purchase order DTO mapped from PedidoCompra. It extends CicloCompraDto with the order date, a
 * CrearRecepcionCompra flag and an optional linked RecepcionCompraDto.
 */
namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Using Directives

    using Domain.Entities.Facturacion.Compras;
    using Core.Domain.Entities;
    using Maestros;

    #endregion

    [MapFrom(typeof(PedidoCompra))]
    public class PedidoCompraDto : CicloCompraDto
    {
        #region Constructors

        public PedidoCompraDto()
        {
        }

        #endregion

        public bool CrearRecepcionCompra { get; set; }
        public RecepcionCompraDto RecepcionCompra { get; set; }
        public System.DateTime? FechaPedido { get; set; }
    }
}
