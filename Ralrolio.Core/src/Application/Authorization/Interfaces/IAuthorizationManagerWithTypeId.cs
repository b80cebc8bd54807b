namespace Ralrolio.Core.Application.Authorization.Interfaces
{
    /// <summary>
    /// The authorization manager of the entities keyed by <typeparamref name="TId"/>.
    /// </summary>
    public interface IAuthorizationManagerWithTypeId<TId>
    {
    }
}
