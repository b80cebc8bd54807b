namespace Ralrolio.Evolution.Reports
{
    /// <summary>Invoices of the professionals, one row per professional and company (ListadoDetalleActividadesEconomicasDto), a line per invoice.</summary>
    public class DetalleActividadesEconomicasReport : ReportBase
    {
        public DetalleActividadesEconomicasReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Ejercicio", "Periodo", "CodigoEmpresa", "NombreEmpresa", "NifEmpresa", "NombreTrabajador", "NifTrabajador");
            AddDetailReport("Facturas", "NumFacturaDocumento", "FechaFactura", "FechaLiquidacion", "BaseRetencion", "PorcentajeRetencion", "ImporteRetencion");
        }
    }
}
