namespace Ralrolio.Core.Presentation.Restricters
{
    /// <summary>
    /// A screen whose editing the user's permissions can disable (see EditPermissionRestrictionAttribute).
    /// </summary>
    public interface IEditPermissionRestriction
    {
        bool EditDisabledByPermissions { get; set; }
    }
}
