/*
 * Turns one period date into a month's start and end dates and passes that range to the two-date
 * overload of GetEmpresasCentrosConNominas.
 */
using System;

using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using System.Data.SqlClient;
using Ralrolio.Evolution.Laboral.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency
    {
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentrosConNominas(DateTime periodo)
        {
            DateTime dtDesde = periodo.StartOfMonth();
            DateTime dtHasta = periodo.EndOfMonth();

            // The result of the date-range overload is returned as is, so any filtering or query
            // logic lives only in that overload.
            return GetEmpresasCentrosConNominas(dtDesde, dtHasta);
        }
 }
}
