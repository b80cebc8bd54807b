namespace Ralrolio.Evolution.Domain.Entities.Authorization
{
    /// <summary>
    /// The module a permission belongs to.
    /// </summary>
    public enum ModulePermissions
    {
        Laboral,
        AsesorDesk,
        Maestros
    }
}
