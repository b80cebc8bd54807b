namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Yearly salary-concept chart: one row per company and worker (ListadoCuadroConceptosSalarialesNominaDto),
    /// under it a line per concept, deduction, base, total and day or hour count with its figure of each month and the year's.
    /// </summary>
    public class ListadoCuadroConceptosSalariales : ReportBase
    {
        private static readonly string[] Meses = { "NombreCS", "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre",
            "Octubre", "Noviembre", "Diciembre", "Total" };

        public ListadoCuadroConceptosSalariales(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Ejercicio", "CodigoEmpresa", "NombreEmpresa", "CodigoTrabajador", "NombreTrabajador", "NifTrabajador");
            foreach (string lista in new[] { "ConceptosSalarialesNomina", "CSDescuentos", "TotalNeto", "CSBases", "TotalCosteEmpresa", "OtrosCS", "DiasYHoras" })
                AddDetailReport(lista, Meses);
        }
    }
}
