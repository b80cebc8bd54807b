/*
 * For a worker record created as a Vencimientos duplicate, finds the earlier record it descends
 * from. It walks back through the worker's other records by validity end date, skips further
 * Vencimientos duplicates, and returns the first record that is not one. Any other record is
 * returned unchanged.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Privados

        /// <summary>
        /// Obtiene la ficha original don de se guardan los vencimientos de un trabajador
        /// </summary>
        private Ficha GetFichaOriginalTrasVencimientos(Trabajador trabajador, Ficha ficha)
        {
            var fichasTrabajador = trabajador.Fichas;

            // With no Fichas list or only one record, there is nothing earlier to search.
            if (ficha.RazonDuplicacion != null 
                && ficha.RazonDuplicacion.Value == RazonDuplicacionEnum.Vencimientos 
                && fichasTrabajador != null
                && fichasTrabajador.Count > 1)
            {
                // Excludes the given record by reference so it cannot be chosen as its own
                // predecessor.
                var fichas = fichasTrabajador.Where(F => F != ficha).ToList();
                // Takes the closest record whose validity ended before this one began;
                // open-ended records are skipped.
                var anteriorFicha = fichas.Where(F => F.FechaVigenciaHasta != null && F.FechaVigenciaHasta < ficha.FechaVigenciaDesde).OrderByDescending(F => F.FechaVigenciaHasta).FirstOrDefault();

                while (anteriorFicha != null)
                {
                    if (anteriorFicha.RazonDuplicacion == null
                        || anteriorFicha.RazonDuplicacion.Value != RazonDuplicacionEnum.Vencimientos)
                        return anteriorFicha;

                    // Each step compares against the current candidate's start date, so the search
                    // only moves earlier. If it runs out, the given ficha is returned.
                    anteriorFicha = fichas.Where(F => F.FechaVigenciaHasta != null && F.FechaVigenciaHasta < anteriorFicha.FechaVigenciaDesde).OrderByDescending(F => F.FechaVigenciaHasta).FirstOrDefault();
                }
            }

            return ficha;
        }

        #endregion Privados
    }
}
