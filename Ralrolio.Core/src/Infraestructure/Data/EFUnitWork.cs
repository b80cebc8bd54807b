using System.Data.Entity;
using Ralrolio.Core.Domain;

namespace Ralrolio.Core.Infraestructure.Data
{
    /// <summary>
    /// The Entity Framework unit of work: the context every repository of a resolve shares.
    /// </summary>
    public class EFUnitWork : DbContext, IUnitOfWork
    {
        public EFUnitWork(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
        }

        public string GetConnectionString()
        {
            return Database.Connection.ConnectionString;
        }
    }
}
