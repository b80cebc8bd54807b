/*
 * Wraps one optional centre in a list and hands it, with the period and agreement, to the
 * list-based GetTrabajadores overload.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<TrabajadorListadoDto> GetTrabajadores(CentroListadoDto centro, DateTime periodo, ConvenioListDto convenio)
        {
            IList<CentroListadoDto> centros = new List<CentroListadoDto>();
            // A null centre is left out, so the list overload gets an empty list instead of a list
            // holding a null entry.
            if (centro != null)
                centros.Add(centro);
            // The caller gets back the list overload's result unchanged.
            return GetTrabajadores(centros, periodo, convenio);
        }
    }
}
