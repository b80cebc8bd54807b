namespace Ralrolio.Evolution.Reports
{
    /// <summary>Pay register (equal-pay record): one row per company and period (RegistroRetributivoDto).</summary>
    public class DatosRegistroRetributivoReport : ReportBase
    {
        public DatosRegistroRetributivoReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("PeriodoInicial", "PeriodoFinal", "EmpresaLaboral.CodigoEmpresa", "EmpresaLaboral.NombreEmpresa", "TipoRetribucion", "ConceptosRetributivos", "InformacionGeneral");
        }
    }
}
