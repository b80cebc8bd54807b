/*
 * Returns the arrears pay entries (Sueldo) for the given workers and work centres, taken from
 * their DatosAtraso records. The two flags pick how records are matched: by an arrears interval
 * within the dates, or by accrual period. If both flags are set, only the first applies; if
 * neither is set, the result is an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private IEnumerable<Sueldo> GetAtrasosByTrabajadoresPeriodo(List<int> centrosID, IEnumerable<TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool IncluirAtrasoCalculado, bool IncluirAtrasoDevengado)
        {
            // The calculated-arrears test wins over the accrued one when both flags are true.
            if (IncluirAtrasoCalculado)
            {
                IEnumerable<DatosAtraso> q = null;
                var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
                // A record qualifies if at least one of its Atrasos lies wholly inside
                // [fechaInicio, fechaFin], its worker is in the list, and its Ficha has a
                // CentroTrabajo whose Id is in centrosID.
                q = RepositoryFactory.GetAll<DatosAtraso>()
                    .Where(x =>
                        x.Atrasos.Any(y => y.FechaInicio >= fechaInicio && y.FechaFin <= fechaFin) &&
                        trabajadoresId.Any(y => y == x.Trabajador.Id) &&
                        x.Ficha != null &&
                        x.Ficha.DatosIdentificacion != null &&
                        x.Ficha.DatosIdentificacion.CentroTrabajo != null &&
                        (x.Ficha != null ? centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id) : false)
                        ).ToList();

                // Returns every Atraso of each matching record, not only the in-range ones. For
                // example, a record with entries in March and June, queried for March, yields
                // both. Entries are sorted by FechaInicio, ascending.
                return q.SelectMany(x => x.Atrasos).OrderBy(x => x.FechaInicio).ToList();
            }
            else if (IncluirAtrasoDevengado)
            {
                IEnumerable<DatosAtraso> q = null;
                var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
                // Here a record matches on PeriodoDevengo alone, inclusive at both ends, with the
                // same worker and centre filters.
                q = RepositoryFactory.GetAll<DatosAtraso>()
                    .Where(x =>
                        x.PeriodoDevengo >= fechaInicio &&
                        x.PeriodoDevengo <= fechaFin &&
                        trabajadoresId.Any(y => y == x.Trabajador.Id) &&
                        x.Ficha != null &&
                        x.Ficha.DatosIdentificacion != null &&
                        x.Ficha.DatosIdentificacion.CentroTrabajo != null &&
                        (x.Ficha != null ? centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id) : false)
                        ).ToList();

                // Flattens and sorts the same way as the calculated branch.
                return q.SelectMany(x => x.Atrasos).OrderBy(x => x.FechaInicio).ToList();
            }
            else return new List<Sueldo>();
        }
    }
}
