using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using EntityFramework.Utilities.Seeder;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// CSV load of the rows of the file; the Regimen column holds the Social Security code of the
    /// regime each row belongs to (0111 for the general regime), which the calculation looks the
    /// rates up by.
    /// </summary>
    internal class CotizacionRegimenGeneralPopulater : CsvPopulater<CotizacionRegimenGeneral>
    {
        public override CsvColumnMapping<CotizacionRegimenGeneral>[] CustomMappings<TContext>(TContext context)
        {
            return new[] { RegimenMapping<CotizacionRegimenGeneral>(context) };
        }

        internal static CsvColumnMapping<T> RegimenMapping<T>(DbContext context) where T : BaseCotizacion
        {
            return new CsvColumnMapping<T>("Regimen", (cotizacion, o) =>
            {
                var codigo = o.ToString();
                cotizacion.Regimen = context.Set<Regimen>().FirstOrDefault(r => r.CodigoSeguridadSocial == codigo);
            });
        }
    }
}
