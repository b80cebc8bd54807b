/*
 * DTO mapped from the purchases TipoOperacionCompraIGIC entity. It adds no members, inheriting
 * Codigo, Descripcion and ToString from TipoOperacionCompraDto in the Ventas namespace.
 */
namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    using Core.Domain.Entities;

    [MapFrom(typeof(Domain.Entities.Facturacion.Compras.TipoOperacionCompraIGIC))]
    public class TipoOperacionCompraIGICDto : Ventas.TipoOperacionCompraDto
    {
        #region Constructors

        /// <summary>
        /// Instantiates a new TipoOperacionCompraIGICDto
        /// </summary>
        public TipoOperacionCompraIGICDto()
        {
        }

        #endregion
    }
}
