namespace Ralrolio.Evolution.Reports
{
    /// <summary>Notices listing: one row per notice falling due (AvisosVencimientosListadoDto).</summary>
    public class ListadoAvisosVencimientosReport : ReportBase
    {
        public ListadoAvisosVencimientosReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("NombreAgrupacion", "Empresa", "Centro", "Trabajador", "Ficha", "FechaAlta", "FechaBaja", "FechaAvisoVencimiento", "AvisoVencimiento");
        }
    }
}
