using System.Linq;
using EntityFramework.Utilities.Seeder;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// CSV load of the occupation codes (CNO), after their groups: the column GrupoCNO gives the
    /// code of the group each belongs to (the classification lists its codes through the groups).
    /// </summary>
    internal class CNOPopulater : CsvPopulater<CodigoCNO>
    {
        public override CsvColumnMapping<CodigoCNO>[] CustomMappings<TContext>(TContext context)
        {
            return new[]
            {
                new CsvColumnMapping<CodigoCNO>("GrupoCNO",
                    (cno, o) => cno.GrupoCNO = context.Set<GrupoCNO>().FirstOrDefault(g => g.Codigo == o.ToString()))
            };
        }
    }
}
