namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Enumerado que define el tipo de querys.
    /// </summary>
    public enum TipoCategoriaDepartamento
    {
        /// <summary>
        /// Departamento
        /// </summary>
        Departamento,

        /// <summary>
        /// Categoría Profesional
        /// </summary>
        Categoria,

        /// <summary>
        /// Puesto de trabajo
        /// </summary>
        PuestoTrabajo,

        /// <summary>
        /// GrupoTarifa
        /// </summary>
        GrupoTarifa
    }
}
