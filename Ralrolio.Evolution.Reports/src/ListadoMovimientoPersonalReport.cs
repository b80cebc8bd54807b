namespace Ralrolio.Evolution.Reports
{
    /// <summary>Staff movements listing: one row per centre with its counts (MovimientoPersonalDto), a line per movement (worker, movement, date).</summary>
    public class ListadoMovimientoPersonalReport : ReportBase
    {
        public ListadoMovimientoPersonalReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Altas", "Bajas", "Excedencias", "TrabajadoresAlta", "TrabajadoresMinimoAlta");
            AddDetailReport("Lineas", "Trabajador", "Movimiento", "Fecha");
        }
    }
}
