namespace Ralrolio.Evolution.Reports
{
    /// <summary>Bonus calculation listing: one row per worker and period (BonusListadoDto), a line per bonus.</summary>
    public class ListadoCalculoBonusReport : ReportBase
    {
        public ListadoCalculoBonusReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Periodo", "Empresa", "Trabajador");
            AddDetailReport("Atrasos", "NumeroBonus", "Motivo", "Devengo", "FechaControl", "DescuentoIRPF", "CosteTC1", "TotalCosteEmpresa");
        }
    }
}
