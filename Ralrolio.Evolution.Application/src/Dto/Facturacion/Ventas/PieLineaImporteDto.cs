using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// DTO para la línea de pie de importe de un C.O.P.F.
    /// </summary>
    [MapFrom(typeof(PieLineaImporte))]
    public class PieLineaImporteDto : BaseDto
    {
        /// <summary>
        /// Importe.
        /// </summary>
        private double importe;

        /// <summary>
        /// Importe.
        /// </summary>
        public double Importe { get => importe; set => importe = value; }

        /// <summary>
        /// DtoProntoPago.
        /// </summary>
        private double dtoProntoPago;

        /// <summary>
        /// DtoProntoPago.
        /// </summary>
        public double DtoProntoPago { get => dtoProntoPago; set => dtoProntoPago = value; }

        /// <summary>
        /// DtosComerciales.
        /// </summary>
        private double dtosComerciales;

        /// <summary>
        /// DtosComerciales.
        /// </summary>
        public double DtosComerciales { get => dtosComerciales; set => dtosComerciales = value; }

        /// <summary>
        /// Descuento.
        /// </summary>
        private double descuento;

        /// <summary>
        /// Descuento.
        /// </summary>
        public double Descuento { get => descuento; set => descuento = value; }

        /// <summary>
        /// BaseImponible.
        /// </summary>
        private double baseImponible;

        /// <summary>
        /// BaseImponible.
        /// </summary>
        public double BaseImponible { get => baseImponible; set => baseImponible = value; }

        /// <summary>
        /// IVA.
        /// </summary>
        private double iVA;

        /// <summary>
        /// IVA.
        /// </summary>
        public double IVA { get => iVA; set => iVA = value; }

        /// <summary>
        /// CuotaIVA.
        /// </summary>
        private double cuotaIVA;

        /// <summary>
        /// CuotaIVA.
        /// </summary>
        public double CuotaIVA { get => cuotaIVA; set => cuotaIVA = value; }

        /// <summary>
        /// RecargoEquivalencia.
        /// </summary>
        private double recargoEquivalencia;

        /// <summary>
        /// RecargoEquivalencia.
        /// </summary>
        public double RecargoEquivalencia { get => recargoEquivalencia; set => recargoEquivalencia = value; }

        /// <summary>
        /// CuotaRecargoEquivalencia.
        /// </summary>
        private double cuotaRecargoEquivalencia;

        /// <summary>
        /// CuotaRecargoEquivalencia.
        /// </summary>
        public double CuotaRecargoEquivalencia { get => cuotaRecargoEquivalencia; set => cuotaRecargoEquivalencia = value; }

        /// <summary>
        /// Total.
        /// </summary>
        private double total;

        /// <summary>
        /// Total.
        /// </summary>
        public double Total { get => total; set => total = value; }
    }
}
