namespace Ralrolio.Evolution.Reports
{
    /// <summary>Result of a worker's withholding (IRPF) calculation: the data of the calculation as parameters, one row per salary line (ObjetoStrSDecimalDto).</summary>
    public class ResultadoCalculoIRPFReport : ReportBase
    {
        public ResultadoCalculoIRPFReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("NifEmpresa", "NombreEmpresa", "CodigoEmpresa", "NifTrabajador", "NombreTrabajador", "CodigoTrabajador", "Periodo",
                "SITUACION_FAMILIAR", "DISCAPACIDAD", "CONTRATO", "RETRIBA", "RETRIB", "IMPORTEANUALRETENCION", "IRREGULAR1", "IRREGULAR2",
                "COTIZACIONES", "OTROS_GASTOS_DEDUCIBLES", "SalarioBrutoAnualEstimado", "MINPERFAA", "PERCIBIDO", "RETENIDO", "RETRIBAA",
                "BASEA", "RED20", "MINPER", "MINFA", "HIJOS", "DISDES", "MINAS", "DISAS", "CONYUGE", "ANUALIDADES", "PENSION",
                "BaseLiquidable", "TIPO", "CuotaRetencionesCalculada");
            AddDetail("Campo1", "Campo2");
        }
    }
}
