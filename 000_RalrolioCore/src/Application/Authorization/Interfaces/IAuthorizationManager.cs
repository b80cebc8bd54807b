namespace Ralrolio.Core.Application.Authorization.Interfaces
{
    public interface IAuthorizationManager { }
}
