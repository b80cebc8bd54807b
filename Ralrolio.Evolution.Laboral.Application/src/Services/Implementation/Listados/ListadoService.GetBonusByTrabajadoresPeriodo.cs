/*
 * Gathers the Atrasos entries of Bonus records for given workers, work centres and a date range,
 * selected by compensation or accrual dates and ordered by start date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// If both flags are true only the calculated branch runs; if neither is, the result is
        /// empty.
        /// </summary>
        private IEnumerable<Sueldo> GetBonusByTrabajadoresPeriodo(List<int> centrosID, IEnumerable<TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool IncluirBonusCalculado, bool IncluirBonusDevengado)
        {
            // Ids are collected once so each filter compares against this list.
            var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
            if (IncluirBonusCalculado)
            {
                // The Bonus compensation range must lie inside the date range, then each entry
                // must too and must match a worker and a listed centre; entries lacking Ficha,
                // DatosIdentificacion or CentroTrabajo are dropped.
                return RepositoryFactory.GetAll<Bonus>().Where(d => d.FechaCompensacionDesde >= fechaInicio && d.FechaCompensacionHasta <= fechaFin)
                        .SelectMany(d => d.Atrasos).Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null
                        && x.Ficha.DatosIdentificacion != null && ((x.Ficha.DatosIdentificacion.CentroTrabajo != null) ? centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id) : false)).OrderBy(x => x.FechaInicio).ToList();
            }
            else if (IncluirBonusDevengado)
            {
                // Here worker and centre are checked on the Bonus, and all its Atrasos entries are
                // kept whatever their own dates.
                return RepositoryFactory.GetAll<Bonus>().Where(x => x.PeriodoDevengo >= fechaInicio
                            && x.PeriodoDevengo <= fechaFin && trabajadoresId.Any(y => y == x.Trabajador.Id) && x.Ficha != null
                            && x.Ficha.DatosIdentificacion != null && ((x.Ficha.DatosIdentificacion.CentroTrabajo != null) ? centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id) : false))
                            .SelectMany(x => x.Atrasos).OrderBy(x => x.FechaInicio).ToList();
            }
            else
                return new List<Sueldo>();
        }
    }
}
