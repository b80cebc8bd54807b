/*
 * Registers the fields each invoice row supplies to this listing: the professional's tax id and
 * name, the document number and dates, the IRPF perception key code, and the withholding base,
 * rate and amount.
 */
namespace Ralrolio.Evolution.Reports
{
    /// <summary>Professionals' invoices and documents with withholding: one row per invoice (FacturaProfesionalDto).</summary>
    public class ListadoFacturasYDocumentosConRetencionReport : ReportBase
    {
        public ListadoFacturasYDocumentosConRetencionReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Profesional.NifCif", "Profesional.Nombre", "NumFacturaDocumento", "FechaFactura", "FechaLiquidacion", "ClavePercepcionIrpf.Codigo",
                "BaseRetencion", "PorcentajeRetencion", "ImporteRetencion");
        }
    }
}
