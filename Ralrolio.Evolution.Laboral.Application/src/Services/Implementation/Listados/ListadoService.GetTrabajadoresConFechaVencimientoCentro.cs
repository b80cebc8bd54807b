/*
 * Adapts a single center to the list-based query by wrapping it in a list and delegating to the
 * overload that takes a list of centers.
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
        public IList<TrabajadorListadoDto> GetTrabajadoresConFechaVencimiento(CentroListadoDto centro, TipoFechaNotificacionEnum tipoFechaNotificacion, DateTime periodo)
        {
            IList<CentroListadoDto> listCentros = new List<CentroListadoDto>();
            // A null center leaves the list empty rather than adding a null entry, so the list
            // overload receives zero centers.
            if (centro != null) listCentros.Add(centro);

            // The notification type and period pass through unchanged.
            return GetTrabajadoresConFechaVencimiento(listCentros, tipoFechaNotificacion, periodo);
        }
    }
}
