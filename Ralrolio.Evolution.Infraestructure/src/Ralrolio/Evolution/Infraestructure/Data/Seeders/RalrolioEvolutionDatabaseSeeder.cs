/*
 * Seeds the Evolution module's data through the IDatabaseSeeder hooks, each of which works on any
 * Entity Framework DbContext. RequiredData runs the role and preference populaters directly. It
 * sends the menu options and the monthly and quarterly periods through
 * RalrolioDatabaseSeederHelper, together with this seeder's HistoricoUpdater rows. It adds users
 * only when the PopulationMode setting names Development. InstallData runs a long fixed sequence
 * of reference-data populaters, ending with the billing article and document-state data.
 * TestOrDevelopmentData runs EmpresaPopulater, and UpdateData leaves the context untouched.
 */
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Evolution.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Infraestructure.Data.Populaters.Facturacion;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Infraestructure.Data.Seeders
{
    public class RalrolioEvolutionDatabaseSeeder : IDatabaseSeeder
    {
        public int Order => 1;

        /// <summary>
        /// Used twice in RequiredData: it selects this seeder's HistoricoUpdater rows, and it is
        /// passed to every EjecutarPopulate call.
        /// </summary>
        public string Prefijo => "Evolution_";


        public void RequiredData<TContext>(TContext context)
            where TContext : DbContext
        {
            RalrolioDatabaseSeederHelper ralrolioDatabaseSeederHelper = new RalrolioDatabaseSeederHelper();
            // ToList runs the query once, so every EjecutarPopulate call below gets the same
            // snapshot of history rows whose Updater starts with "Evolution_". Rows from other
            // seeders' prefixes are left out.
            var updaters = context.Set<Domain.Entities.HistoricoUpdater>().Where(h => h.Updater.StartsWith(Prefijo)).ToList();

            // This populater and PreferenciaPopulater run on every RequiredData call without going
            // through the helper, so no history row is read or passed for them here.
            new RolePopulater().Populate(context);

            // The common preferences, with the folders the printouts are written to.
            new PreferenciaPopulater().Populate(context);

            string nombreVersion = Core.Domain.VariablesAccesibles.Version;
            // This is the only helper call that passes the current version name; the two period
            // calls below pass string.Empty instead.
            ralrolioDatabaseSeederHelper.EjecutarPopulate(Prefijo, updaters, context, typeof(MenuOptionsPopulater), nombreVersion);

            // The periods of the periodic tax returns (months and quarters): the returns are calculated
            // for them and no screen enters them. Once, as recorded in the updaters' history.
            ralrolioDatabaseSeederHelper.EjecutarPopulate(Prefijo, updaters, context, typeof(PeriodoMensualPopulater), string.Empty);
            // Uses the same updaters list as the monthly call just above it.
            ralrolioDatabaseSeederHelper.EjecutarPopulate(Prefijo, updaters, context, typeof(PeriodoTrimestralPopulater), string.Empty);

            // The plain string comparison is case-sensitive against the enum name "Development". A
            // missing PopulationMode key makes AppSettings return null, which never matches, so no
            // users are populated.
            if (System.Configuration.ConfigurationManager.AppSettings["PopulationMode"]
                    == Core.Infraestructure.Data.Initializers.Populaters.PopulationMode.Development.ToString())
                new UsersPopulater().Populate(context);

        }

        /// <summary>
        /// Each populater is created fresh and run in the order written against the same context.
        /// Unlike RequiredData, none of these calls is gated by the updater history or by
        /// configuration.
        /// </summary>
        public void InstallData<TContext>(TContext context)
            where TContext : DbContext
        {         

            //PopulaterCalendario
            new CalendarioPopulater().Populate(context);

            //PopulaterCalificacionNumero
            new CalificacionNumeroPopulater().Populate(context);

            //PopulaterCodigosCNAE
            new CodigosCNAEPopulater().Populate(context);

            //PopulaterCuentaContable
            new CuentaContablePopulater().Populate(context);

            //PopulaterCuentaContableProcedencia
            new CuentaContableProcedenciaPopulater().Populate(context);

            //PopulaterEpigrafes
            new EpigrafesPopulater().Populate(context);

            //PopulaterERAR
            new ERARPopulater().Populate(context);

            //PopulaterEstado
            new EstadoPopulater().Populate(context);

            //PopulaterIRPF
            new IRPFPopulater().Populate(context);

            //PopulaterPaises
            new PaisesPopulater().Populate(context);

            //PopulaterPlanContable
            new PlanContablePopulater().Populate(context);

            //PopulaterPoblacion
            new PoblacionPopulater().Populate(context);

            //PopulaterPorte
            new PortePopulater().Populate(context);

            //PopulaterProvincia
            new ProvinciaPopulater().Populate(context);

            //PopulaterSituacionCatastral
            new SituacionCatastralPopulater().Populate(context);

            //PopulaterTipoActividad
            new TipoActividadPopulater().Populate(context);

            //PopulaterTipoEntidad
            new TipoEntidadPopulater().Populate(context);

            //PopulaterTipoIGIC
            new TipoIGICPopulater().Populate(context);

            //PopulaterTipoIVA
            new TipoIVAPopulater().Populate(context);

            //PopulaterTipoNumero
            new TipoNumeroPopulater().Populate(context);

            //PopulaterTiposVia
            new TiposViaPopulater().Populate(context);

            //PopulaterIdentificacionFiscal
            new IdentificacionFiscalPopulater().Populate(context);

            new TipoDireccionPopulater().Populate(context);

            new TipoFormatoImpresionPopulater().Populate(context);

            new TipoDocumentoPopulater().Populate(context);

            new IntervaloTiempoPopulater().Populate(context);

            new MonedaPopulater().Populate(context);

            new IdiomaPopulater().Populate(context);

            new UnidadDeMedidaPopulater().Populate(context);

            new BancoPopulater().Populate(context);

            new RecargoIVAPopulater().Populate(context);

            new IVAPopulater().Populate(context);

            new IGICPopulater().Populate(context);

            new TipoFacturaRectificativaPopulater().Populate(context);



            #region Facturación
            // Article catalogue data for billing. The nine Articulos populaters run first, then
            // ImpuestoPopulater, then the CicloOPF states.
            new Populaters.Facturacion.Articulos.ABCPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.TipoAsignacionPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.TablaAplicacionArticuloPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.TipoCaracteristicaArticuloPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.NomenclaturaCombinadaPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.RegimenEstadisticoPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.NaturalezaTransaccionPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.EstadoArticuloPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.TipoMovimientoStockPopulater().Populate(context);

            new ImpuestoPopulater().Populate(context);

            // The CicloOPF section runs the shipping-route populater first. It then runs the
            // header states for Albaran, Factura, Oferta and Pedido, followed by the matching line
            // states.
            new Populaters.Facturacion.Articulos.CicloOPF.ViaEnvioPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoAlbaranPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoFacturaPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoOfertaPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoPedidoPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoLineaAlbaranPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoLineaFacturaPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoLineaOfertaPopulater().Populate(context);
            new Populaters.Facturacion.Articulos.CicloOPF.EstadoLineaPedidoPopulater().Populate(context);
            #endregion



        }

        /// <summary>
        /// Has an empty body, so it changes nothing in the context; all history-tracked populating
        /// for this seeder goes through RequiredData.
        /// </summary>
        public void UpdateData<TContext>(TContext context)
            where TContext : DbContext
        {
        }

        public void TestOrDevelopmentData<TContext>(TContext context)
            where TContext : DbContext
        {
            // This is the only populater run by this hook. It is separate from the UsersPopulater
            // call in RequiredData, which depends on the PopulationMode setting.
            new EmpresaPopulater().Populate(context);
        }

    }
}
