namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    using System;
    using System.Text;

    /// <summary>
    /// Dto para la exportación de ficheros.
    /// </summary>
    public class ExportDataDto
    {
        /// <summary>
        /// Descripción.
        /// </summary>
        public string Descripcion { get; set; }

        /// <summary>
        /// Fecha de envio.
        /// </summary>
        public DateTime FechaEnvio { get; set; }

        /// <summary>
        /// Fecha de recepción.
        /// </summary>
        public DateTime? FechaRecepcion { get; set; }

        /// <summary>
        /// Icono de estado del envío.
        /// </summary>
        public string EstadoIcon
        {
            get
            {
                var path = new StringBuilder("pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/");
                // Estado has only two outcomes, so a file that was sent but not yet received shows
                // the orange icon.
                if (Estado == EstadoEnvioEnum.Recibido)
                {
                    path.Append("Ok-24.png");
                }
                else
                {
                    path.Append("ErrorOrange.png");
                }
                return path.ToString();
            }
        }

        /// <summary>
        /// Estado del envío.
        /// </summary>
        public EstadoEnvioEnum Estado
        {
            get
            {
                // Estado depends only on FechaRecepcion: any reception date means Recibido, none
                // means Enviado. FechaEnvio plays no part.
                return FechaRecepcion.HasValue ? EstadoEnvioEnum.Recibido : EstadoEnvioEnum.Enviado;
            }
        }
    }
}
