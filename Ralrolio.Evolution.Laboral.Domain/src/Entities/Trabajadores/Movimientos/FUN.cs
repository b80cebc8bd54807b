using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Descripción de funciones.
    /// </summary>
    public class FUN : Entity
    {
        /// <summary>
        /// Cabecera del segmento FUN (3)
        /// </summary>
        public string CabeceraSegmentoFUN { get; set; }

        /// <summary>
        /// Descripción de funciones.
        /// </summary>
        public string DescripcionFunciones { get; set; }
    }
}
