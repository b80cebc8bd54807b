namespace Ralrolio.Evolution.Reports
{
    /// <summary>Yearly register of economic-activity withholdings of a company: company, year and tax id as parameters, one row per recipient (RegistroModeloDto).</summary>
    public class ActividadesEconomicasReport : ReportBase
    {
        public ActividadesEconomicasReport(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("NombreEmpresa", "Ejercicio", "Cif");
            AddDetail("NIF", "NombreCompleto", "Clave", "Subclave", "Percepcion", "Retenciones", "Valoracion", "IngresoACuenta", "IngresoACuentaRepercutido");
        }
    }
}
