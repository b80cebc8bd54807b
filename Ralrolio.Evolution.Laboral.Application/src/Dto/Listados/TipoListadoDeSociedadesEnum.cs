namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    ///     Spección: 05/2011_LQ01320_LQ01329_GestionPersonal_Manual_Usuario.
    ///     Enumerado que define los valores para los tipos de Listado de Sociedades.
    /// </summary>
    public enum TipoListadoDeSociedadesEnum
    {
        /// <summary>
        ///     Listado básico
        /// </summary>
        ListadoSociedades = 1,

        /// <summary>
        ///     Listado de impuesto de sociedades con con cuentas contables
        /// </summary>
        ImpuestoSociedadesYCuentas = 3
    }
}
