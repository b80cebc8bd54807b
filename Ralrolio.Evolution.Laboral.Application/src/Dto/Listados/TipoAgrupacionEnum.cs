namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Enumerado que define el tipo de agrupación de un listado.
    /// </summary>
    /// <remarks>Se ha añadido el campo Valor para poder facilitar su uso en el cuadre contable.</remarks>
    public enum TipoAgrupacionEnum
    {
        /// <summary>
        /// Grupo de Tarifa
        /// </summary>
        GrupoTarifa,

        /// <summary>
        /// Categoría Profesional
        /// </summary>
        CategoriaProfesional,

        /// <summary>
        /// Puesto de trabajo
        /// </summary>
        PuestoTrabajo,

        /// <summary>
        /// Valor
        /// </summary>
        Valor
    }
}
