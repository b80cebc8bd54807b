namespace Ralrolio.Core.Presentation.Restricters
{
    /// <summary>
    /// A screen whose opening depends on the user's permissions (see AccessPermissionRestrictionAttribute).
    /// </summary>
    public interface IPermissionRestriction
    {
    }
}
