namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Pay register (equal-pay record): one row per company and period (RegistroRetributivoDto), under
    /// it a line per worker's pay concept, a line per worker's totals (the general information), and
    /// the men's and women's averages and medians by tariff group, job, category and value, in all and
    /// by kind of pay.
    /// </summary>
    public class DatosRegistroRetributivoReport : ReportBase
    {
        public DatosRegistroRetributivoReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("PeriodoInicial", "PeriodoFinal", "EmpresaLaboral.CodigoEmpresa", "EmpresaLaboral.NombreEmpresa", "TipoRetribucion");
            AddDetailReport("ConceptosRetributivos", "Trabajador", "Sexo", "Codigo", "Descripcion", "TipoConceptoString", "Retribucion");
            AddDetailReport("RegistrosInformacionGeneral", "CodigoTrabajador", "Sexo", "GrupoTarifa", "CategoriaProfesional", "PuestoTrabajo", "SalarioBase",
                "ComplementoSalarial", "ComplementoNoSalarial");
            foreach (string retribucion in new[] { "Totales", "", "Salario", "CompSalarial", "SalarioCompSalarial", "CompNoSalarial" })
                foreach (string agrupacion in new[] { "GrupoTarifa", "PuestoTrabajo", "CategoriaProfesional", "Valor" })
                    AddDetailReport("Retribuciones" + retribucion + agrupacion, "DescripcionAgrupacion", "DescripcionConcepto", "NumeroHombres", "NumeroMujeres",
                        "MediaHombre", "MediaMujer", "MediaBrecha", "MedianaHombre", "MedianaMujer", "MedianaBrecha");
        }
    }
}
