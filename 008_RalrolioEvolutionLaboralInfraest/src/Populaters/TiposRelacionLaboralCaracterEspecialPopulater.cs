using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System.Collections.Generic;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Seeds the catalogue of special employment relationship types, pairing each official contract
    /// code with its enum member.
    /// </summary>
    public class TiposRelacionLaboralCaracterEspecialPopulater : IPopulater
    {
        /// <summary>
        /// Like the other catalogue, this builds every row, adds them all and saves once. Entity
        /// Framework makes that one transaction, so a failing row stops the whole catalogue from
        /// being stored. No existing rows are checked, so this should run only against an empty
        /// table; running it again would insert every code a second time. This populater sends no
        /// progress message of its own.
        /// </summary>
        public void Populate<TContext>(TContext context)
            where TContext : DbContext
        {
            // Each contract code is passed as a four-digit string, so leading zeros are kept:
            // "0100" stays "0100" rather than becoming 100. The code and the enum member are
            // paired only by the order of the factory's arguments, not by the member name. For
            // example, code "0100" goes with TIPOCONTRATO_100, whose name has three digits. To add
            // or change a code, edit the string and the enum argument on the same line. Keep the
            // list in ascending code order so gaps and repeats stay easy to spot; as listed, 9917
            // and 9919 do not appear. The list order is also the order in which rows are added to
            // the set.
            IList<TipoRelacionLaboralCaracterEspecial> collection = new List<TipoRelacionLaboralCaracterEspecial>()
            {
                TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0100", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_100)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0301", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0301)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0302", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0302)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0303", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0303)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0304", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0304)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0409", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0409)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0500", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0500)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0501", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0501)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0600", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0600)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0601", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0601)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0602", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0602)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0700", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0700)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0800", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0800)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0900", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_0900)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9901", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9901)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9902", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9902)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9903", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9903)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9904", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9904)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9905", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9905)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9906", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9906)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9907", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9907)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9908", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9908)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9909", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9909)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9910", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9910)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9911", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9911)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9912", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9912)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9913", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9913)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9914", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9914)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9915", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9915)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9916", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9916)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9918", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9918)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9920", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9920)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9921", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9921)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9922", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9922)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9923", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9923)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9924", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9924)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9925", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9925)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9926", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9926)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9927", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9927)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9928", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9928)
                ,TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9929", TipoRelacionLaboralCaracterEspecialEnum.TIPOCONTRATO_9929)
            };

            ((DbContext)context).Set<TipoRelacionLaboralCaracterEspecial>().AddRange(collection);
            ((DbContext)context).SaveChanges();
        }
    }
}
