namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Speccion: 05/2011_LQ01320_LQ01329_GestionPersonal_Manual_Usuario
    /// Enumerado que define el tipo de querys de listado de sociedades.
    /// </summary>
    public enum TipoAgrupacionSociedades
    {
        /// <summary>
        /// Categoría Profesional
        /// </summary>
        TipoListadoDeSociedadesEnum_Categoria,

        /// <summary>
        /// Puesto de trabajo
        /// </summary>
        TipoListadoDeSociedadesEnum_PuestoTrabajo,

        /// <summary>
        /// Departamento
        /// </summary>
        TipoListadoDeSociedadesEnum_departamento,

        /// <summary>
        /// Código del Contrato
        /// </summary>
        TipoListadoDeSociedadesEnum_CodigoContrato,

        /// <summary>
        /// Código de la Nacionalidad
        /// </summary>
        TipoListadoDeSociedadesEnum_Nacionalidad,

        /// <summary>
        /// Guarda los datos del Centro trabajo
        /// </summary>
        TipoListadoDeSociedadesEnum_Centro,

        /// <summary>
        /// Guarda los datos del código CNO
        /// </summary>
        TipoListadoDeSociedadesEnum_CodigoCNO
    }
}
