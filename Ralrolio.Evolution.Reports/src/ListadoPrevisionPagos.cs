namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Payment forecast: one group per company of the data source (ListadoPrevisionPagosDto), headed by
    /// its name and period (the service sets no date), with a line per worker and kind of payment and
    /// the totals per kind of payment.
    /// </summary>
    public class ListadoPrevisionPagos : ReportBase
    {
        public ListadoPrevisionPagos(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("NombreEmpresa", "Periodo");
            AddDetailReport("ListaTrabajadoresPagas", "NombreTrabajador", "TipoPaga", "Importe", "CosteTC1");
            AddDetailReport("ListaTotales", "TipoPaga", "Importe", "CosteTC1");
        }
    }
}
