/*
 * Chooses how the Ralrolio database is prepared at startup from two app settings, then hands the
 * work to Entity Framework's migrate-to-latest logic or to the model-based initializer.
 * PopulationMode Update rebuilds from scratch: an existing database is dropped and recreated
 * through all migrations. Any other mode compares the greatest migration Id compiled into loaded
 * BoundedContext assemblies with the greatest Id in __MigrationHistory. It migrates when they
 * differ, and otherwise calls NewMethod on a migrations Configuration aimed at the same
 * connection.
 */
#region Using
using Ralrolio.Evolution.BoundedContext.Migrations;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using System.Data.Entity; 
#endregion

namespace Ralrolio.Evolution.BoundedContext.Initializers
{
    public class RalrolioUnitOfWorkDatabaseInitalizer : MigrateDatabaseToLatestVersion<RalrolioUnitOfWork, Ralrolio.Evolution.BoundedContext.Migrations.Configuration>
    {

        public override void InitializeDatabase ( RalrolioUnitOfWork context )
        {
            // The migrations carry SQL Server's SQL: on another server the setting
            // DatabaseInitializer "Model" creates the schema from the current model instead.
            if ( ConfigurationManager.AppSettings [ "DatabaseInitializer" ] == RalrolioUnitOfWorkModelDatabaseInitializer.Setting )
            {
                // The return keeps the population logic below from also running after the model
                // initializer.
                new RalrolioUnitOfWorkModelDatabaseInitializer ().InitializeDatabase ( context );
                return;
            }
            #region poblamiento
            string modoPoblamiento = ConfigurationManager.AppSettings [ "PopulationMode" ];
            if ( modoPoblamiento == PopulationMode.Update.ToString () && context.Database.Exists () )
            {
                // Single-user mode with immediate rollback disconnects other sessions so the
                // Delete is not blocked. The name is bracket-quoted with ] doubled, and no
                // transaction is opened because SQL Server refuses ALTER DATABASE inside one.
                context.Database.ExecuteSqlCommand ( TransactionalBehavior.DoNotEnsureTransaction , "ALTER DATABASE [" + context.Database.Connection.Database.Replace ( "]" , "]]" ) + "] SET SINGLE_USER WITH ROLLBACK IMMEDIATE" );
                context.Database.Delete ();
                base.InitializeDatabase ( context );
            }
            else if ( modoPoblamiento == PopulationMode.Update.ToString () )
            {
                base.InitializeDatabase ( context );
            }
            else
            {
                IList<string> migrations = new List<string> ();
                var assemblies = AppDomain.CurrentDomain.GetAssemblies ();
                if ( assemblies != null )
                {
                    foreach ( var assy in assemblies )
                    {
                        if ( assy.GetName ().Name.Contains ( "BoundedContext" ) )
                        {
                            var t = assy.GetTypes ();
                            if ( t != null )
                            {
                                foreach ( Type type in t )
                                {
                                    // Each matching type is instantiated only to read its Id, so
                                    // these types need a public parameterless constructor.
                                    if ( typeof ( IMigrationMetadata ).IsAssignableFrom ( type ) )
                                    {
                                        migrations.Add ( ( ( IMigrationMetadata ) Activator.CreateInstance ( type ) ).Id );
                                    }

                                }
                            }

                        }
                    }
                }
                // Ids compare as plain strings, so with Ids A_x and B_y the result is B_y; it is
                // null when no migration type was found.
                string migracionMaxima = migrations.OrderBy ( x => x ).LastOrDefault ();
                var query = context.Database.SqlQuery ( typeof ( string ) , "select max(migrationId) MigrationId from __MigrationHistory" );
                string migracionActual = string.Empty;
                // A failed query, for example on a database with no history table yet, leaves the
                // empty string, which then triggers a full migration.
                try
                {
                    migracionActual = ( query.Cast<string> () ).FirstOrDefault ();
                }
                catch ( Exception )
                {
                }
                // Contains rather than equality treats the database as current when its recorded
                // Id includes the newest compiled one.
                if ( string.IsNullOrEmpty ( migracionActual ) || !migracionActual.Contains ( migracionMaxima ) )
                {
                    try
                    {
                        base.InitializeDatabase ( context );
                    }
                    catch ( Exception ex )
                    {
                        // Failures are logged as fatal and not rethrown, so startup continues with
                        // whatever schema exists.
                        LoggerManager.GetLogger<RalrolioUnitOfWorkDatabaseInitalizer> ().Fatal ( ex.Message , ex );
                    }

                }
                else
                {
                    var migrator = new Ralrolio.Evolution.BoundedContext.Migrations.Configuration ()
                    {
                        TargetDatabase = new System.Data.Entity.Infrastructure.DbConnectionInfo ( context.Database.Connection.ConnectionString ,
                      "System.Data.SqlClient" )
                    };
                    migrator.NewMethod(context, null);
                }
            }
            #endregion
        }
    }
}
