/*
 * Loads GrupoTarifaRegimenMar rows from CSV through CsvPopulater, with one custom mapping that
 * turns the Regimen_Id cell into a Regimen entity. CustomMappings builds a delegate that captures
 * the context, and the seeder calls it with each row's cell value, which AssignGrupoTarifaRegimen
 * switches on. Every lookup queries Regimen rows already in the database, so Regimen and, for
 * codes 13 to 16, its GrupoCotizacion must be seeded first. Codes not listed leave Regimen as it
 * was.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Loads tariff groups for the sea-workers regime from CSV, resolving Regimen_Id to a Regimen
    /// entity.
    /// </summary>
    internal class GrupoTarifaRegimenMarPopulater : CsvPopulater<GrupoTarifaRegimenMar>
    {
        /// <summary>
        /// Delegates to the base CSV load unchanged; the Regimen resolution comes only from
        /// CustomMappings.
        /// </summary>
        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            base.PopulateWithAssociateObject(context);
        }

        /// <summary>
        /// The context passed here is captured by the delegate, so every row's lookup runs against
        /// this same context.
        /// </summary>
        public override CsvColumnMapping<GrupoTarifaRegimenMar>[] CustomMappings<TContext>(TContext context)
        {
            return new[]
            {
                new CsvColumnMapping<GrupoTarifaRegimenMar>("Regimen_Id", delegate(ref GrupoTarifaRegimenMar item, object o)
                {
                    // The helper mutates the item through ref and returns that same instance.
                    item = AssignGrupoTarifaRegimen(ref item, o, context); 
                })
            };
        }

        /// <summary>
        /// Codes 1–11 match on regime value alone; codes 13–16 also require a contribution group,
        /// since several Regimen rows share AgrarioCuentaAjena.
        /// </summary>
        private static GrupoTarifaRegimenMar AssignGrupoTarifaRegimen<TContext>(ref GrupoTarifaRegimenMar grupoTarifa, object o, TContext context) where TContext : DbContext
        {
            // Matching is on the exact string, so "13" matches but "013" or "13 " does not.
            switch (o.ToString())
            {
                case ("1"):
                    // FirstOrDefault gives null when no matching Regimen exists, and each case
                    // runs its own query for every row.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.General); 
                    break;

                case ("2"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value ==
                                                                                     (int)RegimenEnum.Artistas); 
                    break;

                case ("3"):
                    grupoTarifa.Regimen =
                       context.Set<Regimen>().FirstOrDefault(x =>
                            (int?)x.Value == (int)RegimenEnum.Taurinos);
                    break;

                case ("9"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.EmpleadosHogar); 
                    break;

                case ("11"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.Agrario);
                    break;

                // Codes 13, 14, 15 and 16 select AgrarioCuentaAjena with Cotizable, NoCotizable,
                // IncluidoRetiro and SinDerechoCobro respectively.
                case ("13"):
                    // Filtering through x.GrupoCotizacion.Value is translated to SQL, where a
                    // Regimen without a group simply does not match instead of throwing.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.Mar &&
                        ((int?)x.GrupoCotizacion.Value == (int)GrupoCotizacionEnum.GrupoI)); 
                    break;

                case ("14"):
                    // For example, a cell of "14" selects the Regimen whose Value is Mar and whose
                    // GrupoCotizacion value is GrupoIIA; codes 13 to 16 share the Mar value and
                    // differ only in the group.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.Mar &&
                        ((int?)x.GrupoCotizacion.Value == (int)GrupoCotizacionEnum.GrupoIIA)); 
                    break;

                case ("15"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.Mar &&
                        ((int?)x.GrupoCotizacion.Value == (int)GrupoCotizacionEnum.GrupoIIB)); 
                    break;

                case ("16"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.Mar &&
                        ((int?)x.GrupoCotizacion.Value == (int)GrupoCotizacionEnum.GrupoIII));
                    break;
            }
            // The item passed in is returned, whether or not a case matched.
            return grupoTarifa;
        }
    }
}
