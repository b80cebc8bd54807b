using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Apellidos y nombre
    /// </summary>
    public class AYN : Entity
    {
        /// <summary>
        /// Cabecera del Segmento AYN (3)
        /// </summary>
        public string CabeceraSegmentoAYN { get; set; }

        /// <summary>
        /// Primer apellido (24)
        /// </summary>
        public string PrimerApellido { get; set; }

        /// <summary>
        /// Segundo Apellido (24)
        /// </summary>
        public string SegundoApellido { get; set; }

        /// <summary>
        /// Nombre (20).
        ///	Solo caracteres alfabéticos y
        ///	blancos.Porejemplo:"JuanAntonioMaria".
        /// </summary>
        public string Nombre { get; set; }

        /// <summary>
        /// Reservado (32)
        /// </summary>
        public string Reservado { get; set; }
    }
}
