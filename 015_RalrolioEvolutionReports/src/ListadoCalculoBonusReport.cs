namespace Ralrolio.Evolution.Reports
{
    /// <summary>Bonus calculation listing: one row per worker and period (BonusListadoDto).</summary>
    public class ListadoCalculoBonusReport : ReportBase
    {
        public ListadoCalculoBonusReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Periodo", "Empresa", "Trabajador", "Atrasos");
        }
    }
}
