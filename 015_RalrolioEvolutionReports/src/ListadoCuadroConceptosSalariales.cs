namespace Ralrolio.Evolution.Reports
{
    /// <summary>Yearly salary-concept chart: one row per company and worker (ListadoCuadroConceptosSalarialesNominaDto).</summary>
    public class ListadoCuadroConceptosSalariales : ReportBase
    {
        public ListadoCuadroConceptosSalariales(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Ejercicio", "CodigoEmpresa", "NombreEmpresa", "CodigoTrabajador", "NombreTrabajador", "NifTrabajador");
        }
    }
}
