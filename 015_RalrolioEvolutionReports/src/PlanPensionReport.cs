namespace Ralrolio.Evolution.Reports
{
    /// <summary>Pension-plan contributions: the grouping caption as parameter, one row per worker (ListadoTrabajadorPlanPension).</summary>
    public class PlanPensionReport : ReportBase
    {
        public PlanPensionReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("PlanOEntidad");
            AddDetail("EntidadOPlan", "NombreEmpresa", "Centro", "Periodo", "NIF", "NumeroSS", "NombreApellidos", "GrupoTarifa", "BCC", "AportacionEmpresa", "AportacionTrabajador");
        }
    }
}
