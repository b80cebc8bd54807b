namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales
{
    /// <summary>
    /// Which people a filter screen loads for its selected centres.
    /// </summary>
    public enum TipoCargaTrabajadores
    {
        Trabajadores,
        Profesionales,
        /// <summary>Only the workers still in service (no leave date).</summary>
        TrabajadoresEnAlta,
        /// <summary>The workers with a settlement in the period.</summary>
        TrabajadoresCalculoFiniquito
    }
}
