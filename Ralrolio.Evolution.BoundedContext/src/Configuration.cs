/*
 * Runs the Entity Framework seed step for RalrolioUnitOfWork using every concrete IDatabaseSeeder
 * found among the module classes, sorted by Order. Required data is seeded on every run. The
 * PopulationMode app setting then selects either a full pass of install, update and test data
 * (UPDATE) or an update-only pass (SOLOADD). After either pass the setting is rewritten to UPDATE
 * in the executable's config file.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Migrations;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Modules;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;

namespace Ralrolio.Evolution.BoundedContext.Migrations
{
    /// <summary>
    /// Migrations configuration for RalrolioUnitOfWork; seeding behaviour depends on the
    /// PopulationMode app setting.
    /// </summary>
    public sealed class Configuration : DbMigrationsConfiguration<RalrolioUnitOfWork>
    {
        /// <summary>
        /// Schema changes must come from explicit migrations; the data-loss flag only matters for
        /// automatic ones.
        /// </summary>
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            AutomaticMigrationDataLossAllowed = true;
        }

        protected override void Seed(RalrolioUnitOfWork context)
        {
            // The mode is read once. The later rewrite by DisablePopulateMode does not change this
            // local, so at most one of the two branches below runs.
            var populationMode = ConfigurationManager.AppSettings["PopulationMode"];
            var seeders = GetDatabaseSeeders();

            // RequiredData runs for every seeder before any other stage, in every mode, including
            // an unset or unrecognised one.
            foreach (var seeder in seeders)
                seeder.RequiredData(context);

            // Enum names are compared as ordinal strings, so the setting must match the member
            // name exactly, case included.
            if (populationMode == PopulationMode.UPDATE.ToString())
            {
                // Stages run seeder by seeder: each seeder finishes install, update and test data
                // before the next one starts.
                foreach (var seeder in seeders)
                {
                    LoggerManager.GetLogger<Configuration>().Debug("Seeding {0} install data", seeder);
                    seeder.InstallData(context);

                    LoggerManager.GetLogger<Configuration>().Debug("Seeding {0} updating data", seeder);
                    seeder.UpdateData(context);

                    LoggerManager.GetLogger<Configuration>().Debug("Seeding {0} test or development data", seeder);
                    seeder.TestOrDevelopmentData(context);
                }

                DisablePopulateMode();
            }

            // Passing the already primed list keeps NewMethod from running RequiredData a second
            // time.
            if (populationMode == PopulationMode.SOLOADD.ToString())
                NewMethod(context, seeders);
        }
        
        /// <summary>
        /// The seed of a database created from the model rather than by the migrations.
        /// </summary>
        internal void SeedCreatedDatabase(RalrolioUnitOfWork context)
        {
            // Lets code in the same assembly reuse the protected Seed, so a database built from
            // the model gets the same mode-dependent data.
            Seed(context);
        }

        /// <summary>
        /// Update-only seeding pass. Given a null list, it discovers the seeders itself and runs
        /// RequiredData first, so outside callers get the same precondition Seed provides.
        /// </summary>
        public void NewMethod(RalrolioUnitOfWork context, IList<IDatabaseSeeder> seeders)
        {
            if (seeders == null)
            {
                seeders = GetDatabaseSeeders();
                foreach (var seeder in seeders)
                    seeder.RequiredData(context);
            }

            foreach (var seeder in seeders)
            {
                LoggerManager.GetLogger<Configuration>().Debug("Seeding {0} updating data", seeder);
                seeder.UpdateData(context);
            }

            DisablePopulateMode();
        }

        private void DisablePopulateMode()
        {
            var populationMode = ConfigurationManager.AppSettings["PopulationMode"];

            // When the setting is missing or empty, nothing is written, so later runs keep seeding
            // required data only.
            if (!string.IsNullOrEmpty(populationMode))
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                configFile.AppSettings.Settings["PopulationMode"].Value = "UPDATE";

                configFile.Save(ConfigurationSaveMode.Modified);

                // Without the refresh, later AppSettings reads in this process would return the
                // cached old value.
                ConfigurationManager.RefreshSection("appSettings");
            }
        }

        private IList<IDatabaseSeeder> GetDatabaseSeeders()
        {
            // Only concrete, non-generic classes qualify, because each one must be instantiable
            // through Activator.
            var databaseSeederTypes = Modules.AllClasses.Where(x => typeof(IDatabaseSeeder).IsAssignableFrom(x)
                                                                    && (x.IsClass && !x.IsAbstract && !x.IsGenericTypeDefinition));

            IList<IDatabaseSeeder> seeders = new List<IDatabaseSeeder>();

            foreach (var type in databaseSeederTypes)
            {
                // Each type needs a public parameterless constructor; otherwise Activator throws
                // and seeding stops.
                var instance = (IDatabaseSeeder)Activator.CreateInstance(type);
                seeders.Add(instance);
            }

            // OrderBy is stable, so seeders with equal Order keep their discovery order. For
            // example, Orders 2, 1, 2 run as 1 first, then the two 2s in the order they were
            // found.
            var orderedList = seeders.OrderBy(x => x.Order).ToList();

            return orderedList;
        }
    }
}
