/*
 * Operation type DTO mapped from the Ventas TipoOperacionCompra entity, holding a code and a
 * description. The purchase IVA and IGIC DTOs derive from this class.
 */
namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    #region Usings

    using Core.Application.Dto.Base;
    using Core.Domain.Entities;
    using Domain.Entities.Facturacion.Ventas;

    #endregion

    [MapFrom(typeof(TipoOperacionCompra))]
    public class TipoOperacionCompraDto : BaseDto
    {
        public TipoOperacionCompraDto()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public override string ToString()
        {
            // The description is the display text, so a null Descripcion yields null rather than
            // an empty string.
            return Descripcion;
        }
    }
}
