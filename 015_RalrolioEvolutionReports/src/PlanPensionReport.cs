namespace Ralrolio.Evolution.Reports
{
    /// <summary>Pension-plan contributions: the grouping caption as parameter, one row per plan or managing entity and centre, with its workers (ListadoTrabajadorPlanPension).</summary>
    public class PlanPensionReport : ReportBase
    {
        public PlanPensionReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("PlanOEntidad");
            AddDetail("EntidadOPlan", "NombreEmpresa", "CIF", "Centro.NombreCentro", "Periodo", "Trabajadores", "NumTrabajadores", "TotalAportacionEmpresa", "TotalAportacionTrabajador", "TotalAportacion");
        }
    }
}
