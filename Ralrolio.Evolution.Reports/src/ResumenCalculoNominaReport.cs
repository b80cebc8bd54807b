namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Calculation conditions of a payslip: one row per calculation (DatosCalculoNominaDto), under it
    /// its contribution sections, bonuses, extra pays, sick-leave periods and debts deducted.
    /// </summary>
    public class ResumenCalculoNominaReport : ReportBase
    {
        public ResumenCalculoNominaReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("FechaCalculo", "NombreEmpresa", "NombreCentro", "NombreTrabajador", "NombreRegimen", "Contrato", "Tarifa",
                "FechaInicio", "FechaFin", "BCC", "BCP", "DiasCotizados", "DiasDevengados");
            AddDetailReport("Tramos", "FechaInicioStr", "FechaFinStr", "TipoTramo", "TipoLiquidacion", "DiasCotizados", "BCC", "BCP");
            AddDetailReport("Bonificaciones", "Codigo", "Descripcion", "Periodo", "Importe");
            AddDetailReport("BonificacionesL13", "Codigo", "Descripcion", "Periodo", "Importe");
            AddDetailReport("ImportesPagaExtra", "Codigo", "Nombre", "ImporteTotal", "ImporteProrrateado");
            AddDetailReport("ImportesPeriodoIT", "Descripcion", "DiasBaja", "PrestacionEmpresa", "IndemnizacionINSS", "Garantia");
            AddDetailReport("Deudas", "Descripcion", "Importe", "ImportePendiente");
        }
    }
}
