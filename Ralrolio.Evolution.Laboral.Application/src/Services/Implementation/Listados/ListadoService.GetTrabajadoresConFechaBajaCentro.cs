/*
 * Wraps a single centre in a list and passes it, with the notification date type and period, to
 * the overload of GetTrabajadoresConFechaBaja that takes a list of centres.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
	public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
	{
		
		public IList<TrabajadorListadoDto> GetTrabajadoresConFechaBaja(CentroListadoDto centro, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
		{
			IList<CentroListadoDto> centros = new List<CentroListadoDto>();

			// A null centre leaves the list empty rather than adding a null entry; the list
			// overload decides what an empty list returns.
			if (centro != null)
			{
				centros.Add(centro);
			}

			return GetTrabajadoresConFechaBaja(centros, tipoFechaNotificacion, periodo);
		}
	}
}
