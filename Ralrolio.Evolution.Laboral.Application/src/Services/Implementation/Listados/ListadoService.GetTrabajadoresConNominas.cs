/*
 * Keeps only the workers from GetTrabajadores for the given centros and dates who have a Nomina
 * that overlaps the date range and belongs to one of the centros' companies. Returns an empty
 * list, not null, when centros or those workers are null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public IList<TrabajadorListadoDto> GetTrabajadoresConNominas(IList<CentroListadoDto> centros, DateTime fechaInicio, DateTime fechaFin)
        {
            var result = new List<TrabajadorListadoDto>();

            if (centros != null && centros.Count > 0)
            {
                var resultTrab = GetTrabajadores(centros, fechaInicio, fechaFin, false, false);
                if (resultTrab != null && resultTrab.Count > 0)
                {
                    // Nominas are matched by company id rather than centro id, so any Nomina from
                    // a listed centro's company counts.
                    var centrosIdsEmpresa = centros.Select(x => x.IdEmpresa).ToList();

                    // The overlap test is inclusive: for 1–31 January, a Nomina running 31 January
                    // to 28 February matches.
                    var idTrabajadoresConNominaSueldo = RepositoryFactory.GetAll<Nomina>(new Expression<Func<Nomina, object>>[] { x => x.Trabajador.Id }).
                        Where(x => x.FechaInicio <= fechaFin && x.FechaFin >= fechaInicio &&
                                   centrosIdsEmpresa.Any(c => c == x.Empresa.Id)).Select(x => x.Trabajador.Id).ToList();

                    // Each worker is added at most once, in the original order, however many
                    // Nominas match.
                    foreach (var trabajador in resultTrab)
                    {
                        if (idTrabajadoresConNominaSueldo.Any(d => d == trabajador.Id))
                        {
                            result.Add(trabajador);
                        }
                    }
                }
            }

            return result;
        }
    }

}
