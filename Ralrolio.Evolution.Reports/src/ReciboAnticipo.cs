namespace Ralrolio.Evolution.Reports
{
    /// <summary>Advance receipt: one receipt per advance of the data source (ReciboAnticipoDto).</summary>
    public class ReciboAnticipo : ReportBase
    {
        public ReciboAnticipo(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("NombreEmpresa", "CifEmpresa", "NombreTrabajador", "DniTrabajador", "ImporteAnticipo");
        }
    }
}
