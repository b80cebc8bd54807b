/*
 * Purchase reception DTO mapped from RecepcionCompra. It extends CicloCompraDto with the reception
 * date, a CrearFacturaCompra flag and an optional linked FacturaCompraDto.
 */
namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Using Directives

    using Core.Domain.Entities;
    using Domain.Entities.Facturacion.Compras;
    using Maestros;

    #endregion

    [MapFrom(typeof(RecepcionCompra))]
    public class RecepcionCompraDto : CicloCompraDto
    {
        public RecepcionCompraDto()
        {
        }

        public bool CrearFacturaCompra { get; set; }
        public FacturaCompraDto FacturaCompra { get; set; }
        public System.DateTime? FechaRecepcion { get; set; }
    }
}
