namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Enumerado que define los valores que representan la propiedad Listado Dias y Horas TipoMostrar.
    /// </summary>
    public enum TipoListadoDiasYHorasEnum
    {
        /// <summary>
        /// Define un tipo de listado que solo muestre el periodo especificado.
        /// </summary>
        MostrarPorPeriodo,

        /// <summary>
        /// Define un tipo de listado que muestre todos los datos.
        /// </summary>
        MostrarTodo
    }
}
