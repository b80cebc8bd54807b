using System.Data.Entity;

namespace Ralrolio.Core.Infraestructure.Data.Initializers.Populaters
{
    /// <summary>
    /// Brings one kind of data of an existing database up to date.
    /// </summary>
    public interface IUpdater
    {
        void Update<TContext>(TContext context) where TContext : DbContext;
    }
}
