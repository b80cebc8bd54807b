/*
 * Gives reception states a distinct contract type mapped to EstadoRecepcionCompra, with code,
 * description and ToString all inherited from EstadoCicloCompraDto.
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
    /// Adds no members; its separate type lets callers tell reception states apart from other
    /// purchase states.
    /// </summary>
    [MapFrom(typeof(EstadoRecepcionCompra))]
    [DataContract(IsReference = true)]
    public class EstadoRecepcionCompraDto : EstadoCicloCompraDto
    {
        #region Constructor

        /// <summary>
        /// <para type="description">Constructor del DTO EstadoRecepcionCompra</para>
        /// </summary>
        public EstadoRecepcionCompraDto() { }

        #endregion Constructor
    }
}
