/*
 * Seeds GrupoTarifaRegimenArtistas entities from CSV through CsvPopulater, changing only how the
 * Regimen_Id column is read. Each cell of that column goes to AssignGrupoTarifaRegimen, which
 * turns the numeric code into a query for the matching Regimen and attaches that entity to the
 * row's item. Regimen rows therefore have to be stored before this populater runs.
 */
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using EntityFramework.Utilities.Seeder;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    internal class GrupoTarifaRegimenArtistasPopulater : CsvPopulater<GrupoTarifaRegimenArtistas>
    {
        public override void PopulateWithAssociateObject<TContext>(TContext context)
        {
            base.PopulateWithAssociateObject(context);
        }

        /// <summary>
        /// The delegate gets the row's item by ref along with the raw cell value. It captures
        /// context, so every row's lookup goes through the context passed here.
        /// </summary>
        public override CsvColumnMapping<GrupoTarifaRegimenArtistas>[] CustomMappings<TContext>(TContext context)
        {
            return new[]
            {
                
                new CsvColumnMapping<GrupoTarifaRegimenArtistas>("Regimen_Id", delegate(ref GrupoTarifaRegimenArtistas item, object o)
                {
                    item = AssignGrupoTarifaRegimen(ref item, o, context); 
                })
            };
        }

        private static GrupoTarifaRegimenArtistas AssignGrupoTarifaRegimen<TContext>(ref GrupoTarifaRegimenArtistas grupoTarifa, object o, TContext context) where TContext : DbContext
        {
            // Only the codes 1, 2, 3, 9, 11 and 13 are handled. Any other text, including a code
            // with spaces around it, falls through and leaves Regimen unchanged. For example, a
            // cell holding 9 links the EmpleadosHogar regimen.
            switch (o.ToString())
            {
                case ("1"):
                    // FirstOrDefault returns null when no stored Regimen has this Value, so a
                    // missing master row gives a null Regimen rather than an exception.
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?) x.Value == (int) RegimenEnum.General);
                    break;

                case ("2"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?) x.Value ==
                                                                                     (int) RegimenEnum.Artistas);
                    break;

                case ("3"):
                    grupoTarifa.Regimen =
                        context.Set<Regimen>().FirstOrDefault(x =>
                            (int?) x.Value == (int) RegimenEnum.Taurinos);
                    break;

                case ("9"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?) x.Value == (int) RegimenEnum.EmpleadosHogar);
                    break;

                case ("11"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?) x.Value == (int) RegimenEnum.Agrario);
                    break;

                case ("13"):
                    grupoTarifa.Regimen = context.Set<Regimen>().FirstOrDefault(x => (int?) x.Value == (int) RegimenEnum.Mar);
                    break;
            }
            return grupoTarifa;
        }
    }
}
