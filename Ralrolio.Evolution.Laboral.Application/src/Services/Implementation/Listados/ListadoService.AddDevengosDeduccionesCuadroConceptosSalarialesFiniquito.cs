/*
 * Adds finiquito receipts to a salary-concepts listing one month at a time. The receipts are
 * grouped by the month of their start date, and for each month two helpers run in turn: first
 * devengos and deducciones, then bases.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.Eventing.Reader;
using System.Data.Common;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Path = System.IO.Path;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
	public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
	{
		#region Métodos

		private void AddDevengosDeduccionesCuadroConceptosSalarialesFiniquito(ListadoCuadroConceptosSalarialesNominaDto listado, List<ReciboFiniquito> finiquitos)
        {
            // The key is only the month number (1–12), so receipts starting in March of two
            // different years share one group. An empty list gives no groups, and nothing is
            // added.
            var agrupados = finiquitos.GroupBy(x => x.FechaInicio.Month).ToDictionary(x => x.Key, x => x.ToList());
            foreach (var item in agrupados)
            {
	            // Each helper gets the whole receipt list as well as the current month's group.
	            // For each month, devengos and deducciones are calculated before bases.
	            CalcularDevengosYDeduccionesFiniquitos(listado, finiquitos, item);
	            CalcularBasesFiniquito(listado, finiquitos, item);
			}
        }

		#endregion
    }
}
