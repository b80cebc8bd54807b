namespace Ralrolio.Evolution.Reports
{
    /// <summary>
    /// Notice of a longer or shorter working day: one page per worker (ComunicacionAmpliacionODisminucionDeJornada),
    /// the company and its centre, the worker, and the weekly hours before and after with their dates.
    /// </summary>
    public class AmpliacionODismunucionDeJornada : ReportBase
    {
        public AmpliacionODismunucionDeJornada(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("RazonSocial", "CifEmpresa", "CodigoProvincia", "NumeroCuentaCotizacion", "NumeroDigContr", "Regimen",
                "DomicilioCentroTrabajo", "PoblacionDomicilioCentroTrabajo", "NombreTrabajador", "Dni", "NafTrabajador",
                "AmpliacionOReduccion", "FechaDesde", "FechaHasta", "NumeroHorasAnterior", "NumeroHorasNuevo", "DuracionInicial");
        }
    }
}
