/*
 * Groups the extra-pay receipts by the month they start in and, for each month, adds that month's
 * earnings and deductions and then its bases to the listing.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Metodos Privados

        #region Métodos para obtener las paga extras del listado

        private void AddDevengosDeduccionesCuadroConceptosSalarialesPagaExtra(ListadoCuadroConceptosSalarialesNominaDto listado, List<ReciboPagaExtra> pagaExtra)
        {
            // The key is only the month number, 1 to 12, so receipts from the same month of
            // different years share one group.
            Dictionary<int, List<ReciboPagaExtra>> pagaExtrasPorMes = pagaExtra.GroupBy(x => x.FechaInicio.Month).ToDictionary(x => x.Key, x => x.ToList());
            foreach (var item in pagaExtrasPorMes)
            {
                // Each call gets the whole receipt list plus the current month's group, and
                // earnings and deductions are added before the bases.
                CalcularDevengosYDeduccionesPagaExtra(listado, pagaExtra, item);
                CalcularBasesPagaExtra(listado, pagaExtra, item);
            }
        }
        #endregion

        #endregion
    }
}
