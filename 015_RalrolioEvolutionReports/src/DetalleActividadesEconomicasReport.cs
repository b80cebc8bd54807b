namespace Ralrolio.Evolution.Reports
{
    /// <summary>Invoices of the professionals, one row per worker and company (ListadoDetalleActividadesEconomicasDto).</summary>
    public class DetalleActividadesEconomicasReport : ReportBase
    {
        public DetalleActividadesEconomicasReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Ejercicio", "Periodo", "CodigoEmpresa", "NombreEmpresa", "NifEmpresa", "CodigoTrabajador", "NifTrabajador", "Facturas");
        }
    }
}
