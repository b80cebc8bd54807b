namespace Ralrolio.Evolution.Reports
{
    /// <summary>Payroll summary: one row per worker with the concepts of its pay documents (ListadoDetalleNominaDto).</summary>
    public class ListadoResumenNominaReport : ReportBase
    {
        public ListadoResumenNominaReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoEmpresa", "NombreEmpresa", "NombreCentro", "Periodo", "CodigoTrabajador", "NombreTrabajador", "Apellido", "SegundoApellido", "NifCif");
        }
    }

    /// <summary>Calculations listing of a user-defined template, over the same rows as the payroll summary.</summary>
    public class ListadoPlantillaDeCalculosReport : ListadoResumenNominaReport
    {
        public ListadoPlantillaDeCalculosReport(string cultureCode = "") : base(cultureCode) { }
    }

    /// <summary>Payroll detail: the summary's rows, with the codes of the earnings and deductions shown as columns.</summary>
    public class ListadoDetalleNominaReport : ListadoResumenNominaReport
    {
        public ListadoDetalleNominaReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("CodigosDevengos", "CodigosDescuentos");
        }
    }
}
