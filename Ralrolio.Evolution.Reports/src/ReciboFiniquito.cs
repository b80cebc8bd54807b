namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Settlement receipt: for each payslip of the data source (NominaDto) that carries a settlement,
    /// the settlement's receipt in the payslip's fields, with a line per concept of the settlement.
    /// </summary>
    public class ReciboFiniquito : ReportBase
    {
        public ReciboFiniquito(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("ReciboFiniquito.NombreEmpresa", "ReciboFiniquito.NifCifEmpresa", "ReciboFiniquito.NombreTrabajador",
                "ReciboFiniquito.Apellido", "ReciboFiniquito.SegundoApellido",
                "ReciboFiniquito.NifNieTrabajador", "ReciboFiniquito.PeriodoLiquidacion", "ReciboFiniquito.TotalDevengos",
                "ReciboFiniquito.TotalDeducciones", "ReciboFiniquito.LiquidoPercibir");
            AddDetailReport("ReciboFiniquito.ConceptosSalarialesUnificados", "Codigo", "Descripcion", "Devengo", "Deduccion");
        }
    }
}
