using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Fechas de control a nivel de empresa para trabajadores con contrato eventual
    /// </summary>
    public class FCE : Entity
    {
        /// <summary>
        /// Cabecera del segmento FCE (3)
        /// </summary>
        public string CabeceraSegmentoFCE { get; set; }

        /// <summary>
        /// Fecha de Inicio
        /// </summary>
        public DateTime FechaInicio { get; set; }

        /// <summary>
        /// Fecha Fin
        /// </summary>
        public DateTime FechaFin { get; set; }

        /// <summary>
        /// Fecha de Inicio Nueva
        /// </summary>
        public Nullable<DateTime> FechaIinicioNueva { get; set; }

        /// <summary>
        /// Fecha Fin nueva
        /// </summary>
        public Nullable<DateTime> FechaFinNueva { get; set; }

        /// <summary>
        /// Reservado (88)
        /// </summary>
        public string Reservado { get; set; }
    }
}
