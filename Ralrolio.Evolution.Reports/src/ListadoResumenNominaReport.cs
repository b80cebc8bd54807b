namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Payroll summary: one group per company and centre (ListadoDetalleNominaDto) headed by the
    /// company's concepts (the listing's columns), then a line per worker (the centre's total last)
    /// with the amount of each concept under it.
    /// </summary>
    public class ListadoResumenNominaReport : ReportBase
    {
        public ListadoResumenNominaReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoEmpresa", "NombreEmpresa", "NombreCentro", "Periodo");
            AddDetailReport("ListaCSEmpresa", "CodigoCS", "NombreCS");
            AddDetailReport(AddDetailReport("Trabajadores", "CodigoTrabajador", "NombreTrabajador", "Apellido", "SegundoApellido", "NifCif").Bands,
                "ListaCSTrabajador", "CodigoCS", "NombreCS", "Importe");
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
