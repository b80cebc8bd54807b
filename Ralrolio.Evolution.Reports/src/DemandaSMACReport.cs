/*
 * Sets up the SMAC conciliation claim report. The culture code goes to ReportBase, and twenty
 * detail field names are registered, covering the worker, then the company, then the work centre.
 */
namespace Ralrolio.Evolution.Reports
{
    /// <summary>Conciliation claim (SMAC): one row per worker's record (DemandaSMACDto).</summary>
    public class DemandaSMACReport : ReportBase
    {
        public DemandaSMACReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("NombreCompletoTrabajador", "NifTrabajador", "TipoViaTrabajador", "DomicilioTrabajador", "PoblacionTrabajador", "ProvinciaTrabajador",
                "CodigoPostalTrabajador", "CategoriaTrabajador", "RetribucionTrabajador", "FechaAltaTrabajador", "RazonSocialEmpresa", "CifEmpresa",
                "TipoViaEmpresa", "DomicilioEmpresa", "PoblacionEmpresa", "ProvinciaEmpresa", "CodigoPostalEmpresa", "ActividadEmpresa", "NombreCentro", "DomicilioCentro");
        }
    }
}
