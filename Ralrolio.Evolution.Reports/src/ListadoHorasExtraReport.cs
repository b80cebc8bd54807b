namespace Ralrolio.Evolution.Reports
{
    /// <summary>Overtime listing: one row per worker and month with overtime (ListadoHorasExtraTrabajadorDto).</summary>
    public class ListadoHorasExtraReport : ReportBase
    {
        public ListadoHorasExtraReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Nif", "Trabajador", "Periodo", "HorasExtra");
        }
    }
}
