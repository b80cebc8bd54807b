/*
 * Builds a fresh database for tests through Entity Framework. Any existing database is deleted and
 * a new one is created. Reference data is then loaded through a fixed sequence of populaters, a
 * few test rows are added, and everything is saved in one call. A start message is published once
 * the save has returned.
 */
using System;
using System.Data.Entity;
using System.Globalization;

using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;

using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Infraestructure.Data.Populaters;

using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters;


namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Initializers
{
    /// <summary>
    /// Implements the Entity Framework initializer contract for any DbContext type, so Entity
    /// Framework calls InitializeDatabase with the context.
    /// </summary>
    public class DropCreateSeedTestDatabase<TContext> : IDatabaseInitializer<TContext>
        where TContext : DbContext
	{
        /// <summary>
        /// The field is static in a generic class, so each closed TContext type gets its own logger
        /// instance.
        /// </summary>
        private static readonly ILogger Log = LoggerManager.GetLogger<DropCreateSeedTestDatabase<TContext>>();

        public virtual void InitializeDatabase(TContext context)
        {
            Log.Info(String.Format(CultureInfo.CurrentCulture, "Connection string is: {0}", context.Database.Connection.ConnectionString));

            // Both branches end in Create, so the seed always runs against a newly created, empty
            // schema.
            if (context.Database.Exists())
            {
                context.Database.Delete();
                context.Database.Create();
            }
            else
                context.Database.Create();
            
            // Seed only stages entities on the context. SaveChanges writes everything it left
            // pending in a single call.
            Seed(context);
			context.SaveChanges();

			// Reached only if SaveChanges returns without throwing. A failed save therefore
			// publishes no message.
			PublisherInicioViewMessage.Send();
		}

		/// <summary>
		/// Overrides replace the whole sequence, so a derived class must call base to keep the
		/// reference data.
		/// </summary>
		protected virtual void Seed(TContext context)
        {
            new PoblacionPopulater().Populate(context);
            new CalendarioPopulater().Populate(context);
            new PaisesPopulater().Populate(context);
            new ProvinciaPopulater().Populate(context);
            new OcupacionesPopulater().Populate(context);
            new ConceptosCRAPopulater().Populate(context);
            new ConceptosSalarialesPopulater().Populate(context);
            new ConceptosPagasGarantiasPopulater().Populate(context);
            new CodigosCNAEPopulater().Populate(context);
            new ContratoPopulater().Populate(context);
            new TiposAnotacionesPopulater().Populate(context);
            new EpigrafesPopulater().Populate(context);
            new TipoCondicionCalculoEmpresaPopulater().Populate(context);
            new PorcentajeIRPFPopulater().Populate(context);
            //Data test
            SeedGrupoTarifaMar(context);
        }

        #region Data Test Seed
        /// <summary>
        /// Stages five Regimen rows, four GrupoCotizacion rows, one ZonaPesca and one
        /// ModalidadPesca. None of them are saved here; they are persisted by the SaveChanges call
        /// in InitializeDatabase.
        /// </summary>
        private static void SeedGrupoTarifaMar(TContext context)
        {

            context.Set<Regimen>().Add(RegimenFactory.CreateRegimen(RegimenEnum.RD1047_2014));
            context.Set<Regimen>().Add(RegimenFactory.CreateRegimen(RegimenEnum.RG0111));
            context.Set<Regimen>().Add(RegimenFactory.CreateRegimen(RegimenEnum.RG0112));
            context.Set<Regimen>().Add(RegimenFactory.CreateRegimen(RegimenEnum.RG0521));
            context.Set<Regimen>().Add(RegimenFactory.CreateRegimen(RegimenEnum.RG0522));


            context.Set<GrupoCotizacion>().Add(GrupoTarifaFactory.CreateGrupoCotizacion(GrupoCotizacionEnum.D));
            context.Set<GrupoCotizacion>().Add(GrupoTarifaFactory.CreateGrupoCotizacion(GrupoCotizacionEnum.E));
            context.Set<GrupoCotizacion>().Add(GrupoTarifaFactory.CreateGrupoCotizacion(GrupoCotizacionEnum.F));
            context.Set<GrupoCotizacion>().Add(GrupoTarifaFactory.CreateGrupoCotizacion(GrupoCotizacionEnum.G));
            

            context.Set<ZonaPesca>().Add(GrupoTarifaFactory.CreateZonaPesca("Zona radioactiva"));
            context.Set<ModalidadPesca>().Add(GrupoTarifaFactory.CreateModalidadPesca("Pesca radioactiva"));
            
        }
        #endregion

    }
}
