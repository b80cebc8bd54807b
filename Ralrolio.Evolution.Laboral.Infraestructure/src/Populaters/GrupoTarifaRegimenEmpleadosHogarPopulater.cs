/*
 * Loads GrupoTarifaRegimenEmpleadosHogar rows from CSV with CsvPopulater and replaces only the
 * handling of the Regimen_Id column. That column's cell text is converted into a query against the
 * context's Regimen set. The entity found becomes the item's Regimen, so the Regimen master data
 * must already exist in the store for the link to resolve.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class GrupoTarifaRegimenEmpleadosHogarPopulater : CsvPopulater<GrupoTarifaRegimenEmpleadosHogar>
    {
        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            base.PopulateWithAssociateObject(context);
        }

        /// <summary>
        /// The anonymous delegate writes back to the item passed by ref and closes over context, so
        /// every CSV row is resolved against that same context.
        /// </summary>
        public override CsvColumnMapping<GrupoTarifaRegimenEmpleadosHogar>[] CustomMappings<TContext>(TContext context)
        {
            return new[]
            {
                new CsvColumnMapping<GrupoTarifaRegimenEmpleadosHogar>("Regimen_Id", delegate(ref GrupoTarifaRegimenEmpleadosHogar item, object o)
                {
                    item = AssignGrupoTarifaRegimen(ref item, o, context);
                })
            };
        }

        private static GrupoTarifaRegimenEmpleadosHogar AssignGrupoTarifaRegimen<TContext>(ref GrupoTarifaRegimenEmpleadosHogar grupoTarifa, object o, TContext context) where TContext : DbContext
        {
            // Matching is by exact string, so case order has no effect and 11 never matches the 1
            // branch. Unlisted codes skip every branch and leave Regimen as it was. For example, a
            // cell holding 13 attaches the Mar regimen.
            switch (o.ToString())
            {
                case ("1"):
                    // When the store holds no Regimen with this Value, FirstOrDefault yields null
                    // and the item ends up with no regimen.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.General); 
                    break;

                case ("2"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value ==
                                                                                     (int)RegimenEnum.Artistas);
                    break;

                case ("9"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.EmpleadosHogar);
                    break;

                case ("3"):
                    grupoTarifa.Regimen =
                       context.Set<Regimen>().FirstOrDefault(x =>
                            (int?)x.Value == (int)RegimenEnum.Taurinos);
                    break;

                case ("11"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?)x.Value == (int)RegimenEnum.Agrario); 
                    break;

                case ("13"):
                    grupoTarifa.Regimen =
                        context.Set<Regimen>()
                            .FirstOrDefault(x => (int?) x.Value == (int) RegimenEnum.Mar);
                    break;
            }
            // The same instance is returned so the delegate can assign it back to its ref item.
            return grupoTarifa;
        }
    }
}
