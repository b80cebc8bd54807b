namespace Ralrolio.Evolution.Reports
{
    /// <summary>IRPF rates listing: one row per worker's record with its rate of each month (PorcentajeIRPFListadoDto).</summary>
    public class ListadoPorcentajeIRPFReport : ReportBase
    {
        public ListadoPorcentajeIRPFReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Trabajador", "Ficha", "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre",
                "Noviembre", "Diciembre");
        }
    }
}
