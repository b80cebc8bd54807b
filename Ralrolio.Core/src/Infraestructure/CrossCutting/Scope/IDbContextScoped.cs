namespace Ralrolio.Core.Infraestructure.CrossCutting.Scope
{
    /// <summary>
    /// Marks a class that the container registers against its interfaces and that works on the
    /// data context of its resolve: everything resolved with it shares that one context.
    /// </summary>
    public interface IDbContextScoped
    {
    }
}
