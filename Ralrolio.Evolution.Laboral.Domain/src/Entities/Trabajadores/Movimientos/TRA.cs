using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Registro TRA de un fichero de movimientos.
    /// </summary>
    public class TRA : Entity
    {
        /// <summary>
        /// Cabeceras del segmento tra.
        /// </summary>
        public String CabeceraSegmentoTRA { get; set; }

        /// <summary>
        /// Naf.
        /// </summary>
        public String Naf { get; set; }

        /// <summary>
        /// Tipo identificacion.
        /// </summary>
        public String TipoIdentificador { get; set; }

        /// <summary>
        /// País.
        /// </summary>
        public String Pais { get; set; }

        /// <summary>
        /// Alfaclave.
        /// </summary>
        public String Alfaclave { get; set; }

        /// <summary>
        /// Reservado respuesta afiliación
        /// </summary>
        public String ReservadoRespuestaAfiliacion { get; set; }

        /// <summary>
        /// Decodificación código rotura control.
        /// </summary>
        public String DecodificacionCodigoRoturaControl { get; set; }

        /// <summary>
        /// Nacionalidad.
        /// </summary>
        public String Nacionalidad { get; set; }

        /// <summary>
        /// Indicadores Trabajador.
        /// </summary>
        public String IndicadoresTtrabajador { get; set; }

        /// <summary>
        /// Reservado.
        /// </summary>
        public String Reservado { get; set; }
    }
}
