namespace Ralrolio.Evolution.Reports
{
    /// <summary>Debts of the workers (garnishments, loans, advances): title and period as parameters, one row per worker's debt (DeudaBaseDto), a line per amount deducted.</summary>
    public class ListadoDeudasReport : ReportBase
    {
        public ListadoDeudasReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("Titulo", "LabelPeriodo", "Periodo");
            AddDetail("CodigoEmpresa", "NombreEmpresa", "CodigoTrabajador", "NombreTrabajador", "Apellido", "SegundoApellido", "NifTrabajador");
            AddDetailReport("Descuentos", "Periodo", "Fecha", "Descripcion", "Importe", "ImportePendiente");
        }
    }
}
