namespace Ralrolio.Evolution.Domain.Entities.Authorization
{
    /// <summary>
    /// The section of the menu a permission belongs to.
    /// </summary>
    public enum SectionPermissions
    {
        Datos,
        NominasYAnticipos,
        CeseEnDropbox,
        Informes,
        Fiscalidad,
        Tablas,
        ParametrizacionGenerica,
        Porcentajes,
        Configuraciones,
        AyudaOnLine,
        Consultas,
        Nominas
    }
}
