namespace Ralrolio.Evolution.Reports
{
    /// <summary>Staff movements listing: one row per centre with its counts (MovimientoPersonalDto).</summary>
    public class ListadoMovimientoPersonalReport : ReportBase
    {
        public ListadoMovimientoPersonalReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Altas", "Bajas", "Excedencias", "TrabajadoresAlta", "TrabajadoresMinimoAlta");
        }
    }
}
