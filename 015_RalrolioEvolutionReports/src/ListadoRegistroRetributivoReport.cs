namespace Ralrolio.Evolution.Reports
{
    /// <summary>Pay register by sex: one row per group of workers (ListadoDesgregacionSexoDto).</summary>
    public class ListadoRegistroRetributivoReport : ReportBase
    {
        public ListadoRegistroRetributivoReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("TituloListado", "NombreEmpresa", "Centro", "Periodo", "NombreAgrupacion");
        }
    }
}
