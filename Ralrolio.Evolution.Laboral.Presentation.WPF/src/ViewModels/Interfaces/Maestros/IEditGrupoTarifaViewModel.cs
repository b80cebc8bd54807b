namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Maestros
{
    /// <summary>
    /// The editor of a rate group's regime, shown and saved by the rate group header.
    /// </summary>
    public interface IEditGrupoTarifaViewModel
    {
        bool IsDirty { get; }

        bool Save();
    }
}
