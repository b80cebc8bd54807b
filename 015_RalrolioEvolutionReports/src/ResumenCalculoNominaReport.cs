namespace Ralrolio.Evolution.Reports
{
    /// <summary>Calculation conditions of a payslip: one row per calculation (DatosCalculoNominaDto).</summary>
    public class ResumenCalculoNominaReport : ReportBase
    {
        public ResumenCalculoNominaReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("FechaCalculo", "NombreEmpresa", "NombreCentro", "NombreTrabajador", "NombreRegimen", "Contrato", "Tarifa",
                "FechaInicio", "FechaFin", "BCC", "BCP", "DiasCotizados", "DiasDevengados");
        }
    }
}
