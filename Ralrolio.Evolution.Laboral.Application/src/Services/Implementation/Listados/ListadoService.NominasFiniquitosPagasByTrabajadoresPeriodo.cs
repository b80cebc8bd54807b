/*
 * Fetches the payroll records of a set of workers over a period, in three kinds (nominas,
 * finiquito receipts and extra-pay receipts), each returned as Sueldo items sorted by FechaInicio.
 * The three methods apply the same filter independently and share only RepositoryFactory, so they
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// A nomina is kept only when its whole span lies inside the period: FechaInicio on or
        /// after fechaInicio and FechaFin on or before fechaFin. A nomina that starts one day
        /// before fechaInicio is dropped even if it ends inside the period.
        /// </summary>
        private IEnumerable<Sueldo> GetNominasByTrabajadoresPeriodo(List<int> centrosID, IEnumerable<TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin)
        {
            // Projects the worker ids once, so the filter compares each record's Trabajador.Id
            // against plain ints. An empty worker list yields no results.
            var trabajadoresId = trabajadores.Select(x => x.Id).ToList();

            // Records with no Ficha, DatosIdentificacion or CentroTrabajo are excluded rather than
            // failing. The results are materialized first and then sorted in memory; LINQ's
            // OrderBy is stable, so nominas with equal FechaInicio keep their fetched order.
            var nominas = RepositoryFactory
                .GetAll<Nomina>()
                .Where(x => (x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin
                                                          && trabajadoresId.Any(y => y == x.Trabajador.Id)
                                                          && x.Ficha != null
                                                          && x.Ficha.DatosIdentificacion != null
                                                          && (x.Ficha.DatosIdentificacion.CentroTrabajo != null
                                                              && centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id) ? true : false)))
                .ToList()
                .OrderBy(x => x.FechaInicio)
                .ToList();

            return nominas;
        }

        /// <summary>
        /// Uses the same period, worker and work-centre filter as the nominas. The conditional
        /// yields false whenever the Ficha chain is incomplete.
        /// </summary>
        private IEnumerable<Sueldo> GetFiniquitosByTrabajadoresPeriodo(List<int> centrosID,
            IEnumerable<TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin)
        {
            var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
            // Unlike the nominas query, the ordering is applied before ToList.
            return RepositoryFactory.GetAll<ReciboFiniquito>()
                .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin &&
                            trabajadoresId.Any(y => y == x.Trabajador.Id) &&
                            (x.Ficha != null && x.Ficha.DatosIdentificacion != null &&
                             x.Ficha.DatosIdentificacion.CentroTrabajo != null
                                ? centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)
                                : false)).OrderBy(x => x.FechaInicio).ToList();
        }

        private IEnumerable<Sueldo> GetPagasExtrasByTrabajadoresPeriodo(List<int> centrosID,
            IEnumerable<TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin)
        {
            var trabajadoresId = trabajadores.Select(x => x.Id).ToList();
            // An empty centrosID matches no record, so the result is empty.
            return RepositoryFactory.GetAll<ReciboPagaExtra>()
                .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin &&
                            trabajadoresId.Any(y => y == x.Trabajador.Id) &&
                            (x.Ficha != null && x.Ficha.DatosIdentificacion != null &&
                             x.Ficha.DatosIdentificacion.CentroTrabajo != null
                                ? centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id)
                                : false)).OrderBy(x => x.FechaInicio).ToList();
        }
    }
}
