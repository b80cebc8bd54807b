using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Bases Cotización Maternidad/Paternidad (según R.D. 297/19)
    /// </summary>
    public class BMP : Entity
    {
        /// <summary>
        /// Cabecera del Segmento BMP (3)
        /// </summary>
        public string CabeceraSegmentoBMP { get; set; }

        /// <summary>
        /// Año de la base de cotización.
        /// </summary>
        public int Anyo { get; set; }

        /// <summary>
        /// Mes de la base de cotización.
        /// </summary>
        public int Mes { get; set; }

        /// <summary>
        /// Base cotización Contingencias Comunes.
        /// </summary>
        public decimal BasesContingenciasComunes { get; set; }

        /// <summary>
        /// Base cotización Accidedetes de Trabajado.
        /// </summary>
        public decimal BaseAccidentesTrabajo { get; set; }

        /// <summary>
        /// Número Días Cotizados.
        /// </summary>
        public int NumeroDias { get; set; }

        /// <summary>
        /// Reservado (70)
        /// </summary>
        public string Reservado { get; set; }
    }
}
