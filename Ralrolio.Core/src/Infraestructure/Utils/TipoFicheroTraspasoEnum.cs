namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// What a spreadsheet taken over holds.
    /// </summary>
    public enum TipoFicheroTraspasoEnum
    {
        Empresas,
        Trabajadores,
        Convenio,
        DatosEconomicosTrabajadores,
        AcumuladosEmpresas
    }
}
