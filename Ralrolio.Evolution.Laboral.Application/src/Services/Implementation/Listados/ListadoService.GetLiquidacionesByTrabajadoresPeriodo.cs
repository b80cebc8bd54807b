/*
 * Collects the salary records (Sueldo) of a given set of workers for a date window from
 * DatosLiquidacion rows read through RepositoryFactory. One of two filters is picked by flag: the
 * compensation period or the accrual period. Each result is ordered by FechaInicio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : Interfaces.Listados.IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private IEnumerable<Domain.Entities.Nominas.Sueldo> GetLiquidacionesByTrabajadoresPeriodo(List<int> centrosID, IEnumerable<Dto.Listados.TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado)
        {
            // The worker IDs are taken once, so both filters compare plain ints.
            List<int> trabajadoresId = trabajadores.Select(x => x.Id).ToList();

            // The calculated flag wins: if both flags are true, only this branch runs.
            if (IncluirLiquidacionCalculado)
            {
                // The whole compensation span must lie inside the window. For example, 1–31 Jan
                // matches a Jan–Mar window, but 15 Dec–15 Jan does not.
                IList<Domain.Entities.Nominas.DatosLiquidacion> datosLiquidacionCalculada = RepositoryFactory.GetAll<Domain.Entities.Nominas.DatosLiquidacion>()
                    .Where(d => d.FechaCompensacionDesde >= fechaInicio &&
                           d.FechaCompensacionHasta <= fechaFin)
                    .ToList();

                // This filter runs in memory after ToList. The null checks stop the Ficha chain
                // from throwing.
                return datosLiquidacionCalculada.SelectMany(d => d.Liquidaciones)
                               .Where(x => x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin &&
                                                                                                        (trabajadoresId.Contains(x.Trabajador.Id)) &&
                                                                                                          x.Ficha != null && (x.Ficha.DatosIdentificacion != null &&
                         x.Ficha.DatosIdentificacion.CentroTrabajo != null))
                               .OrderBy(x => x.FechaInicio).ToList();
            }
            else if (IncluirLiquidacionDevengado)
            {

                // Both bounds of PeriodoDevengo are inclusive.
                IList<Domain.Entities.Nominas.DatosLiquidacion> datosLiquidacionDevengada = RepositoryFactory.GetAll<Domain.Entities.Nominas.DatosLiquidacion>()
                    .Where(x => x.PeriodoDevengo >= fechaInicio &&
                                x.PeriodoDevengo <= fechaFin &&
                                trabajadoresId.Any(y => y == x.Trabajador.Id) &&
                                x.Ficha != null &&
                                x.Ficha.DatosIdentificacion != null &&
                                x.Ficha.DatosIdentificacion.CentroTrabajo != null &&
                                centrosID.Contains(x.Ficha.DatosIdentificacion.CentroTrabajo.Id))
                    .ToList();

                return datosLiquidacionDevengada.SelectMany(x => x.Liquidaciones).OrderBy(x => x.FechaInicio).ToList();
            }

            // When neither flag is set, the result is an empty list, not null.
            return new List<Domain.Entities.Nominas.Sueldo>();
        }
    }
}
