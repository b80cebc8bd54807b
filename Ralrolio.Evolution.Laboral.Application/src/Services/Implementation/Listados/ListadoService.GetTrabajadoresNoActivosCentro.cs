/*
 * Wraps an optional single centre in a list and hands it, with the same period and agreement, to
 * the list-based overload of GetTrabajadoresNoActivos, which produces the result.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados {
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped {
        #region Member

        public IList<TrabajadorListadoDto> GetTrabajadoresNoActivos(CentroListadoDto centro, DateTime periodo,
            ConvenioListDto convenio) {
            var centros = new List<CentroListadoDto>();

            // A null centre is not added, so the overload receives an empty list rather than a
            // list holding null.
            if (centro != null) {
                centros.Add(centro);
            }

            // The result comes straight from the list overload, unchanged.
            return GetTrabajadoresNoActivos(centros, periodo, convenio);
        }
        #endregion
    }
}
