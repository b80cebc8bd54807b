namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales
{
    /// <summary>
    /// Which people a filter screen loads for its selected centres.
    /// </summary>
    public enum TipoCargaTrabajadores
    {
        Trabajadores,
        Profesionales
    }
}
