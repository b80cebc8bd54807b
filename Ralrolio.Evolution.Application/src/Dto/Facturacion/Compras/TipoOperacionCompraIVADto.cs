/*
 * DTO mapped from the purchases TipoOperacionCompraIVA entity. Like the IGIC variant, it only
 * inherits Codigo, Descripcion and ToString from TipoOperacionCompraDto.
 */
namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Usings

    using Core.Domain.Entities;
    using Dto.Maestros;

    #endregion

    [MapFrom(typeof(Domain.Entities.Facturacion.Compras.TipoOperacionCompraIVA))]
    public class TipoOperacionCompraIVADto : Ventas.TipoOperacionCompraDto
    {
        #region Constructors

        public TipoOperacionCompraIVADto()
        {
        }

        #endregion
    }
}
