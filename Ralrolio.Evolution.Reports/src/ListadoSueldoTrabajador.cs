namespace Ralrolio.Evolution.Reports
{
    /// <summary>Salary history of a worker's record: company, centre and worker as parameters, one row per payslip (SueldoTrabajadorListadoDto).</summary>
    public class ListadoSueldoTrabajador : ReportBase
    {
        public ListadoSueldoTrabajador(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("Empresa", "Centro", "Trabajador");
            AddDetail("Periodo", "BrutoNomina", "BrutoPagaExtra", "DescuentosSS", "DescuentosIRPF", "DescuentosOtros", "NetoNomina", "NetoPagaExtra");
        }
    }

    /// <summary>Contribution segments of a worker's record in a month: the salary history's parameters, one row per segment (TramoDto).</summary>
    public class ListadoModificacionTramosReport : ReportBase
    {
        public ListadoModificacionTramosReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("Empresa", "Centro", "Trabajador");
            AddDetail("Periodo", "FechaInicioStr", "FechaFinStr", "TipoTramo", "TipoLiquidacion", "DiasCotizados", "BCCTotal", "BCPTotal", "Estado");
        }
    }
}
