namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Enumerado que define los valores que representan las posibles propiedades de EstadoEnvio.
    /// </summary>
    public enum EstadoEnvioEnum
    {
        /// <summary>
        /// Define un estado de envio efectuado.
        /// </summary>
        Enviado,

        /// <summary>
        /// Define un estado de envio pendiente.
        /// </summary>
        Pendiente,

        /// <summary>
        /// Define un estado de envio recepionado.
        /// </summary>
        Recibido
    }
}
