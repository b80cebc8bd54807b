#region Using
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System.Configuration;
#endregion

namespace Ralrolio.Evolution.BoundedContext.Initializers
{
    /// <summary>
    /// The set-up of a database on a server the migrations can't serve (their SQL is SQL
    /// Server's): a new database gets the schema of the current model and the migrations' seed;
    /// an existing one gets the required data and the updates, as an up-to-date one does.
    /// </summary>
    public class RalrolioUnitOfWorkModelDatabaseInitializer
    {
        /// <summary>
        /// The value of the DatabaseInitializer setting that chooses this set-up.
        /// </summary>
        public const string Setting = "Model";

        public void InitializeDatabase ( RalrolioUnitOfWork context )
        {
            // In Update mode an existing database is dropped and rebuilt, as with the migrations.
            if ( ConfigurationManager.AppSettings [ "PopulationMode" ] == PopulationMode.Update.ToString () && context.Database.Exists () )
            {
                context.Database.Delete ();
            }

            var configuration = new Ralrolio.Evolution.BoundedContext.Migrations.Configuration ();
            if ( context.Database.Exists () )
            {
                configuration.NewMethod ( context , null );
            }
            else
            {
                context.Database.Create ();
                configuration.SeedCreatedDatabase ( context );
            }
        }
    }
}
