using System.Collections.Generic;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Tramo de retribución de una tabla del IRPF foral. Los porcentajes por número de hijos de la
    /// entidad se reparten en una columna por número de hijos, de 0 a 10
    /// (PorcentajePorNumeroHijos0 ... PorcentajePorNumeroHijos10), que el servicio vuelve a reunir
    /// por su prefijo.
    /// </summary>
    [MapFrom(typeof(LineaPorcentajeIRPF))]
    public class LineaPorcentajeIRPFDto : BaseDto
    {
        public const string PorcentajePorNumeroHijosPrefix = "PorcentajePorNumeroHijos";

        private decimal desdeRetribucionBrutaAnual;
        private decimal hastaRetribucionBrutaAnual;

        public LineaPorcentajeIRPFDto()
        {
        }

        /// <summary>
        /// Constructor con el que se proyecta la entidad: cada porcentaje va a la columna de su
        /// número de hijos.
        /// </summary>
        public LineaPorcentajeIRPFDto(IEnumerable<PorcentajePorNumeroHijosDto> porcentajePorNumeroHijos)
        {
            if (porcentajePorNumeroHijos == null) return;
            foreach (var porcentaje in porcentajePorNumeroHijos)
            {
                var columna = GetType().GetProperty(PorcentajePorNumeroHijosPrefix + porcentaje.NumeroHijos);
                if (columna != null) columna.SetValue(this, porcentaje);
            }
        }

        public decimal DesdeRetribucionBrutaAnual
        {
            get { return this.desdeRetribucionBrutaAnual; }
            set
            {
                if (value == this.desdeRetribucionBrutaAnual) return;
                this.desdeRetribucionBrutaAnual = value;
                this.NotifyOfPropertyChange(() => this.DesdeRetribucionBrutaAnual);
            }
        }

        public decimal HastaRetribucionBrutaAnual
        {
            get { return this.hastaRetribucionBrutaAnual; }
            set
            {
                if (value == this.hastaRetribucionBrutaAnual) return;
                this.hastaRetribucionBrutaAnual = value;
                this.NotifyOfPropertyChange(() => this.HastaRetribucionBrutaAnual);
            }
        }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos0 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos1 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos2 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos3 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos4 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos5 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos6 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos7 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos8 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos9 { get; set; }

        public PorcentajePorNumeroHijosDto PorcentajePorNumeroHijos10 { get; set; }
    }
}
