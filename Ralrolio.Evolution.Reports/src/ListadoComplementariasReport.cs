namespace Ralrolio.Evolution.Reports
{
    /// <summary>Supplementary contribution settlements: one row per worker (DatosLiquidacionDto), a line per month settled.</summary>
    public class ListadoComplementariasReport : ReportBase
    {
        public ListadoComplementariasReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Empresa.Codigo", "Empresa.NombreEmpresa", "Trabajador.CodigoTrabajador", "Trabajador.NombreCompleto", "PeriodoDevengo");
            AddDetailReport("Liquidaciones", "MesAnyo", "BCCAlta", "BCPAlta", "DtoCC", "DtoCP", "CosteEmpresaSegSocial");
        }
    }
}
