using System;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Brings the agrarian regime contribution rates of the CSV file up to date, matched by fiscal year.
    /// </summary>
    internal class CotizacionRegimenAgrarioUpdater : CsvUpdater<CotizacionRegimenAgrario>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 12, 0, 0);

        protected override Expression<Func<CotizacionRegimenAgrario, object>> Identifier
        {
            get { return x => x.Ejercicio; }
        }
    }
}
