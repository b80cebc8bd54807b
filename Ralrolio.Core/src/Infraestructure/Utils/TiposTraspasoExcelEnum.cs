namespace Ralrolio.Core.Infraestructure.Utils
{
    /// <summary>
    /// The program whose spreadsheets are taken over (the layout of their columns).
    /// </summary>
    public enum TiposTraspasoExcelEnum
    {
        SPM,
        Empresa
    }
}
