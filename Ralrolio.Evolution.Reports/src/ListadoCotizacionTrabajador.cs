/*
 * Sets up a worker's contributions listing. The culture code goes to ReportBase, and ten detail
 * fields are registered: the period, its day counts, then the Base amounts.
 */
namespace Ralrolio.Evolution.Reports
{
    /// <summary>A worker's contributions: one row per period (CotizacionTrabajadorListadoDto).</summary>
    public class ListadoCotizacionTrabajador : ReportBase
    {
        public ListadoCotizacionTrabajador(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Periodo", "DiasDevengados", "DiasCotizados", "DiasIT", "BaseSeguridadSocial", "BaseAccidentes",
                "BaseITSeguridadSocial", "BaseITAccidentes", "BaseHorasExtras", "BaseHorasExtrasEstructurales");
        }
    }
}
