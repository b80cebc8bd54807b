namespace Ralrolio.Evolution.Reports
{
    /// <summary>Contribution settlement receipt (RLC) read back from the Social Security: header data as parameters, one row per body line (InfoLineaDCLDto).</summary>
    public class LecturaFicherosRLCReport : ReportBase
    {
        public LecturaFicherosRLCReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("RazonSocial", "CCC", "CodigoEmpresario", "PeriodoLiquidacion", "CalificadorLiquidacion", "NumeroLiquidacion",
                "NumeroTrabajadores", "EntidadATEP", "ModalidadPago", "NumeroAutorizacion", "Referencia", "Huella", "Fecha", "Hora",
                "LiquidoTotales");
            AddDetail("Descripcion", "Base", "Importe", "BaseAplicacion", "ImporteCuotaAplicacion");
        }
    }
}
