namespace Ralrolio.Evolution.Reports
{
    /// <summary>Variations listing: one row per variation of a worker's record (VariacionesListadoDto).</summary>
    public class ListadoVariacionesReport : ReportBase
    {
        public ListadoVariacionesReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Trabajador", "Ficha", "FechaEnListado", "Variacion");
        }
    }
}
