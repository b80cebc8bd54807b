using System.Data.Entity;

namespace Ralrolio.Core.Infraestructure.Data.Initializers.Populaters
{
    /// <summary>
    /// Fills the database with one kind of data.
    /// </summary>
    public interface IPopulater
    {
        void Populate<TContext>(TContext context) where TContext : DbContext;
    }
}
