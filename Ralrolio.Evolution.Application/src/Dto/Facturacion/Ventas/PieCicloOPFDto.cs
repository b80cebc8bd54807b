using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion.Ventas;
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Ventas
{
    /// <summary>
    /// DTO para el pie de un C.O.P.F.
    /// </summary>
    [MapFrom(typeof(PieCicloOPF))]
    public class PieCicloOPFDto : BaseDto
    {
        /// <summary>
        /// PieImporte.
        /// </summary>
        private ObservableCollection<PieLineaImporteDto> pieImporte;

        /// <summary>
        /// PieImporte.
        /// </summary>
        public ObservableCollection<PieLineaImporteDto> PieImporte { get => pieImporte; set => pieImporte = value; }

        /// <summary>
        /// PieRetencion.
        /// </summary>
        private ObservableCollection<PieLineaRetencionDto> pieRetencion;

        /// <summary>
        /// PieRetencion.
        /// </summary>
        public ObservableCollection<PieLineaRetencionDto> PieRetencion { get => pieRetencion; set => pieRetencion = value; }

        /// <summary>
        /// TotalPie.
        /// </summary>
        private double totalPie;

        /// <summary>
        /// TotalPie.
        /// </summary>
        public double TotalPie { get => totalPie; set => totalPie = value; }
        
        /// <summary>
        /// TotalPie a string
        /// </summary>
        public string TotalPieToString
        {
            // Recomputed on every read from TotalPie, so it always matches the current total; it
            // raises no notification of its own when TotalPie changes.
            get
            {
                // The culture is fixed to es-ES whatever the machine culture is: 1234.5 shows as
                // "1.234,50", with a dot for thousands, a comma for decimals and two decimals from
                // "N". A new CultureInfo is built on every read.
                return this.TotalPie.ToString("N", new CultureInfo("es-ES"));
            }
        }
    }
}
