namespace Ralrolio.Evolution.Reports
{
    /// <summary>Pay register by sex: one row per company and centre (ListadoDesgregacionSexoDto), a line per group of workers with its men and women and their pay.</summary>
    public class ListadoRegistroRetributivoReport : ReportBase
    {
        public ListadoRegistroRetributivoReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("TituloListado", "NombreEmpresa", "Centro", "Periodo", "NombreAgrupacion");
            AddDetailReport("Agrupaciones", "Nombrenodo", "NumeroHombres", "NumeroMujeres", "SalariosHombre", "SalariosMujer", "ComplementosSalarialesHombre",
                "ComplementosSalarialesMujer", "ComplementosNoSalarialesHombre", "ComplementosNoSalarialesMujer");
        }
    }
}
