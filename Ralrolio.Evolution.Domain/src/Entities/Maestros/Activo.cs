namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Whether a catalogue entry is still in use.
    /// </summary>
    public enum Activo
    {
        Activo,
        Inactivo
    }
}
