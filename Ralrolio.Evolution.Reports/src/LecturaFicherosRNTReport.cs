namespace Ralrolio.Evolution.Reports
{
    /// <summary>Consolidated worker list (RNT) read back from the Social Security: the listed file's header as parameters, one row per worker line of its body (LineaRNT).</summary>
    public class LecturaFicherosRNTReport : ReportBase
    {
        public LecturaFicherosRNTReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("CodigoEmpresa", "RazonSocial", "CCC", "Periodo", "Tipo", "NumeroTrabajadores", "Autorizado");
            AddDetail("NafLRNT", "CafLRNT", "DiasCotizadosLRNT", "HorasCotizadasLRNT", "DescripcionLRNT", "ImporteLRNT");
        }
    }
}
