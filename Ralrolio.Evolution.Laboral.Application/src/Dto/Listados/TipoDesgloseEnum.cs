namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Enumerado que define los desgloses posibles para los Listados.
    /// </summary>
    public enum TipoDesgloseEnum
    {
        /// <summary>
        /// Detalle: un trabajador por fila de listado. Esta es la opción por defecto.
        /// </summary>
        TipoDesglose_Detalle
    }
}
