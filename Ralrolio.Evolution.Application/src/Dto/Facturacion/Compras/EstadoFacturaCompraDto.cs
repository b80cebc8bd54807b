/*
 * Gives invoice states their own contract type, mapped to EstadoFacturaCompra. It inherits Codigo,
 * Descripcion and ToString from EstadoCicloCompraDto.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// Declaring its own DataContract keeps this type distinct when serialized, while the base
    /// members still travel.
    /// </summary>
    [MapFrom(typeof(EstadoFacturaCompra))]
    [DataContract(IsReference = true)]
    public class EstadoFacturaCompraDto : EstadoCicloCompraDto
    {
        #region Constructor

        /// <summary>
        /// <para type="description">Constructor del DTO EstadoFacturaCompra</para>
        /// </summary>
        public EstadoFacturaCompraDto() { }

        #endregion Constructor
    }
}
