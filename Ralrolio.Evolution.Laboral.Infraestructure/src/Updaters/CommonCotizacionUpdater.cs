using System;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Brings the contribution rates common to the regimes of the CSV file up to date, matched by fiscal year.
    /// </summary>
    internal class CommonCotizacionUpdater : CsvUpdater<CommonCotizacion>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 12, 0, 0);

        protected override Expression<Func<CommonCotizacion, object>> Identifier
        {
            get { return x => x.Ejercicio; }
        }
    }
}
