/*
 * Represents a purchase invoice as a full purchase cycle plus an invoice date, mapped to
 * FacturaCompra. Every header field, line and total comes from CicloCompraDto, and the class also
 * declares IFacturaDto.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Interfaces;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Compras;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Compras
{
    #region Referencias

    #endregion Referencias

    /// <summary>
    /// FechaFactura is nullable although its summary calls it obligatory, and unlike several
    /// inherited setters it raises no change notification.
    /// </summary>
    [MapFrom(typeof(FacturaCompra))]
    [DataContract(IsReference = true)]
    public class FacturaCompraDto : CicloCompraDto, IFacturaDto
    {
        #region Propiedades

        /// <summary>
        /// Fecha de factura
        /// DATE Obligatoria
        /// </summary>
        [DataMember]
        public Nullable<DateTime> FechaFactura { get; set; }

        #endregion Propiedades

        #region Constructor

        /// <summary>
        /// <para type="description">
        /// Constructor 
        /// </para>
        /// </summary>
        public FacturaCompraDto()
        {
        }

        #endregion Constructor
    }
}
