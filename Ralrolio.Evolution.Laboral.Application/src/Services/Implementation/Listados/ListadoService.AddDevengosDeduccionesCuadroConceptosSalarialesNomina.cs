/*
 * Groups a payroll list by the calendar month of each entry's start date and, month by month,
 * fills the salary-concepts table with earnings, deductions and contribution bases.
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
        #region Cuadro Conceptos Salariales NOmina
		private void AddDevengosDeduccionesCuadroConceptosSalarialesNomina(ListadoCuadroConceptosSalarialesNominaDto listado, List<Domain.Entities.Nominas.Nomina> Nominas)
        {
            // Each payroll is cast to Sueldo, so any other Nomina type throws; grouping uses only
            // Month, so January of two different years shares one group.
            var nominasPorMes = Nominas.GroupBy(x => ((Sueldo)x).FechaInicio.Month).ToDictionary(x => x.Key, x => x.Select(z => z).ToList());
            foreach (var nominasMes in nominasPorMes)
            {
                // Both calculations receive the full list plus the current month's group, and run
                // in this order for each month.
                CalcularDevengosYDeduccionesNomina(listado, Nominas, nominasMes);
                CalcularBasesNomina(listado, Nominas, nominasMes);
            }
        }
        #endregion
    }
}
