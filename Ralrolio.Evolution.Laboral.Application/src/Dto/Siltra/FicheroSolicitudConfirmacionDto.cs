using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    /// <summary>
    /// Información de una <see cref="FicheroDto">solicitud</see> de consulta de cotizacion SILTRA
    /// </summary>
    public class FicheroSolicitudConfirmacionDto : FicheroSolicitudDto
    {
        /// <summary>
        /// Single control date for the whole request.
        /// </summary>
        public DateTime FechaControl { get; set; }
    }
}
