namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    /// <summary>
    /// Define la estructura de un resultado de cálculo de una nómina.
    /// </summary>
    public enum ResultadoCalculoNomina
    {
        /// <summary>
        /// Se ha calculado
        /// </summary>
        Calculado,

        /// <summary>
        /// No se ha calculado debido a que el estado de la nomina tiene bloqueado el cálculo
        /// </summary>
        NoCalculado,

        /// <summary>
        /// Se ha producido algún error
        /// </summary>
        Error,

        /// <summary>
        /// No se ha calculado debido a que no se tienen los privilegios necesarios para realizar esta operación
        /// </summary>
        BloqueoCalculoNomina
    }
}
