using System.Data.Entity;

namespace Ralrolio.Core.Infraestructure.Data
{
    /// <summary>
    /// A module's filling of the database, run by ascending Order: the data every installation
    /// needs, the data of a new installation, the updates of an existing one, and the sample data
    /// of a test or development database.
    /// </summary>
    public interface IDatabaseSeeder
    {
        int Order { get; }

        void RequiredData<TContext>(TContext context) where TContext : DbContext;

        void InstallData<TContext>(TContext context) where TContext : DbContext;

        void UpdateData<TContext>(TContext context) where TContext : DbContext;

        void TestOrDevelopmentData<TContext>(TContext context) where TContext : DbContext;
    }
}
