using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Otros Datos
    /// </summary>
    public class ODT : Entity
    {
        /// <summary>
        /// Cabecera del Segmento ODT (3)
        /// </summary>
        public string CabeceraSegmentoODT { get; set; }

        /// <summary>
        /// Puesto Actual
        /// </summary>
        public string PuestoTrabajo { get; set; }

        /// <summary>
        /// Reservado (56)
        /// </summary>
        public string Reservado { get; set; }
    }
}
