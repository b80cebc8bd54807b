namespace Ralrolio.Evolution.Reports
{
    /// <summary>Contribution sections of a period: company and period as parameters, one row per section (TramoListadoDto).</summary>
    public class ListadoTramosPeriodo : ReportBase
    {
        public ListadoTramosPeriodo(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("Empresa", "Periodo");
            AddDetail("CCC", "Centro", "Trabajador", "NIFTrabajador", "NAFTrabajador");
        }
    }
}
