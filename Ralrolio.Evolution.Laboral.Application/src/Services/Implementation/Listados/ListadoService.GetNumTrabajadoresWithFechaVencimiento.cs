/*
 * Counts the fichas of one work centre that have at least one open extension whose computed expiry
 * falls within a date range. The private method loads the centre's fichas, keeps only each one's
 * extension history and first expiry, and then filters that history in memory.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Métodos para elaborar los listados

        #region Listado trabajadores con fecha de vencimiento

        /// <summary>
        /// Both range bounds are inclusive; the result is 0 when the centre has no fichas or none
        /// match.
        /// </summary>
        private int GetNumTrabajadoresWithFechaVencimiento(DateTime fechaInicio, DateTime fechaFin, int centroId)
        {
            // ToList runs the centre filter in the repository query, so the nested extension
            // filter that follows runs in memory on the projected pairs.
            var result = RepositoryFactory.GetAll<Ficha>()
                .Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centroId)
                .Select(f => new
                {
                    historicoProrrogas = f.DatosContrato.HistoricoDeProrrogas,
                    fechaPrimerVencimiento = f.DatosContrato.FechaPrimerVencimientoContrato
                })
                .ToList();
            // An extension is open when Vencimiento is null. Its expiry is Inicio plus
            // the gap up to FechaPrimerVencimiento. For an open extension, .Value throws if
            // FechaPrimerVencimiento or Inicio is null.
            var numV = result.Where(x => x.historicoProrrogas.Where(y => (y.Vencimiento == null) && (y.Inicio + x.fechaPrimerVencimiento.Value.Subtract(y.Inicio.Value) >= fechaInicio && y.Inicio + x.fechaPrimerVencimiento.Value.Subtract(y.Inicio.Value) <= fechaFin)).Count() != 0).Count();

            // A ficha with several matching open extensions still adds only one to the count. For
            // example, Inicio on day 10 and FechaPrimerVencimiento on day 40 give a 30-day gap, so
            // the compared expiry is day 40, the first expiry itself.
            return numV;
        }

        #endregion


        #endregion

        #region Variables globales


        #endregion

    }
}
