using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Tramo de rendimiento con los puntos de minoración por discapacidad de una tabla del IRPF
    /// foral. Los puntos de la entidad se reparten, de menor a mayor grado de discapacidad (33 y
    /// 65 %), en las columnas PuntosMinoracionPorPorcentajeDiscapacidad0 y 1, que el servicio vuelve
    /// a reunir por su prefijo.
    /// </summary>
    [MapFrom(typeof(MinoracionDiscapacitados))]
    public class MinoracionDiscapacitadosDto : BaseDto
    {
        public const string PuntosPorDiscapacidadPrefix = "PuntosMinoracionPorPorcentajeDiscapacidad";

        private decimal desdeRendimientoAnual;
        private decimal hastaRendimientoAnual;

        public MinoracionDiscapacitadosDto()
        {
        }

        /// <summary>
        /// Constructor con el que se proyecta la entidad.
        /// </summary>
        public MinoracionDiscapacitadosDto(IEnumerable<PuntosMinoracionPorDiscapacidadDto> puntosMinoracionPorPorcentajeDiscapacidad)
        {
            if (puntosMinoracionPorPorcentajeDiscapacidad == null) return;
            var puntos = puntosMinoracionPorPorcentajeDiscapacidad.OrderBy(p => p.PorcentajeDiscapacidad).ToList();
            PuntosMinoracionPorPorcentajeDiscapacidad0 = puntos.ElementAtOrDefault(0);
            PuntosMinoracionPorPorcentajeDiscapacidad1 = puntos.ElementAtOrDefault(1);
        }

        public decimal DesdeRendimientoAnual
        {
            get { return this.desdeRendimientoAnual; }
            set
            {
                if (value == this.desdeRendimientoAnual) return;
                this.desdeRendimientoAnual = value;
                this.NotifyOfPropertyChange(() => this.DesdeRendimientoAnual);
            }
        }

        public decimal HastaRendimientoAnual
        {
            get { return this.hastaRendimientoAnual; }
            set
            {
                if (value == this.hastaRendimientoAnual) return;
                this.hastaRendimientoAnual = value;
                this.NotifyOfPropertyChange(() => this.HastaRendimientoAnual);
            }
        }

        public PuntosMinoracionPorDiscapacidadDto PuntosMinoracionPorPorcentajeDiscapacidad0 { get; set; }

        public PuntosMinoracionPorDiscapacidadDto PuntosMinoracionPorPorcentajeDiscapacidad1 { get; set; }
    }
}
