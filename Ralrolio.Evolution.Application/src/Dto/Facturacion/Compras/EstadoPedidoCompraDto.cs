/*
 * Gives purchase-order states a distinct contract type mapped to EstadoPedidoCompra, reusing the
 * code, description and ToString inherited from EstadoCicloCompraDto.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// Adds no members, so any change to state fields belongs in the base class.
    /// </summary>
    [MapFrom(typeof(EstadoPedidoCompra))]
    [DataContract(IsReference = true)]
    public class EstadoPedidoCompraDto : EstadoCicloCompraDto
    {
        #region Constructor

        /// <summary>
        /// <para type="description">Constructor del DTO EstadoPedidoCompra</para>
        /// </summary>
        public EstadoPedidoCompraDto() { }

        #endregion Constructor
    }
}
