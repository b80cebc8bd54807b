namespace Ralrolio.Evolution.Reports
{
    /// <summary>Pension-plan contributions: the grouping caption as parameter, one row per plan or managing entity and centre, a line per worker with the contributions (ListadoTrabajadorPlanPension).</summary>
    public class PlanPensionReport : ReportBase
    {
        public PlanPensionReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("PlanOEntidad");
            AddDetail("EntidadOPlan", "NombreEmpresa", "CIF", "Centro.NombreCentro", "Periodo", "NumTrabajadores", "TotalAportacionEmpresa", "TotalAportacionTrabajador", "TotalAportacion");
            AddDetailReport("Trabajadores", "NIF", "NumeroSS", "NombreApellidos", "GrupoTarifa", "BCC", "AportacionEmpresa", "AportacionTrabajador", "TotalAportacion");
        }
    }
}
