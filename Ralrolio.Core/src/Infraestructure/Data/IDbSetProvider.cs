using System.Data.Entity;

namespace Ralrolio.Core.Infraestructure.Data
{
    /// <summary>
    /// A module's share of the model: adds its entities and their mapping to the one context.
    /// </summary>
    public interface IDbSetProvider
    {
        void OnModelCreating(DbModelBuilder modelBuilder);
    }
}
