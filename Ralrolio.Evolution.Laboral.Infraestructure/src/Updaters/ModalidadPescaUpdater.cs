using System;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Brings the fishing modes of the CSV file up to date, matched by id.
    /// </summary>
    internal class ModalidadPescaUpdater : CsvUpdater<ModalidadPesca>
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 12, 0, 0);
    }
}
