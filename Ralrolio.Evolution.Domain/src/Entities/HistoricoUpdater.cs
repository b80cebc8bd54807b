/*
 * Records one update run as three text values: the updater, the update moment and the updater's
 * creation moment. The two moments are stored as strings, so nothing here parses or checks their
 * format.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities
{
    public class HistoricoUpdater : Entity
    {
        #region Propiedades

        private string _updater;
        private string _fechaActualizacion;
        private string _fechaCreacionUpdater;
        
        public string Updater
        {
            get { return _updater; }
            set { _updater = value; }
        }

        public string FechaActualizacion
        {
            get { return _fechaActualizacion; }
            set { _fechaActualizacion = value; }
        }

        public string FechaCreacionUpdater
        {
            get { return _fechaCreacionUpdater; }
            set { _fechaCreacionUpdater = value; }
        }

        #endregion Propiedades
    }
}
