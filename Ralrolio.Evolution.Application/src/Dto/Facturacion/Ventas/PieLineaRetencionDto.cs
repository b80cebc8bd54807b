using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// DTO para las lineas de pie de retenciones de C.O.P.F.
    /// </summary>
    [MapFrom(typeof(PieLineaRetencion))]
    public class PieLineaRetencionDto : BaseDto
    {
        /// <summary>
        /// BaseRetencion.
        /// </summary>
        private double baseRetencion;

        /// <summary>
        /// BaseRetencion.
        /// </summary>
        public double BaseRetencion { get => baseRetencion; set => baseRetencion = value; }

        /// <summary>
        /// Retencion.
        /// </summary>
        private double retencion;

        /// <summary>
        /// Retencion.
        /// </summary>
        public double Retencion { get => retencion; set => retencion = value; }

        /// <summary>
        /// ImporteRetencion.
        /// </summary>
        private double importeRetencion;

        /// <summary>
        /// ImporteRetencion.
        /// </summary>
        public double ImporteRetencion { get => importeRetencion; set => importeRetencion = value; }
    }
}
