namespace Ralrolio.Evolution.Reports
{
    /// <summary>Invoices of the professionals, one row per worker and company (ListadoDetalleActividadesEconomicasDto), a line per invoice.</summary>
    public class DetalleActividadesEconomicasReport : ReportBase
    {
        public DetalleActividadesEconomicasReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Ejercicio", "Periodo", "CodigoEmpresa", "NombreEmpresa", "NifEmpresa", "CodigoTrabajador", "NifTrabajador");
            AddDetailReport("Facturas", "NumFacturaDocumento", "FechaFactura", "FechaLiquidacion", "BaseRetencion", "PorcentajeRetencion", "ImporteRetencion");
        }
    }
}
