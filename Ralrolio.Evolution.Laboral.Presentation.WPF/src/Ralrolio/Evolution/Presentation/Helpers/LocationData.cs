/*
 * Holds the province list, with towns, and the street-type list that address fields bind to. Both
 * are loaded from services resolved through the container on each call. Every assignment raises a
 * property change so bound views refresh.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Presentation.Helpers
{
    /// <summary>
    /// The lists an address is chosen from: the provinces with their towns and the street types.
    /// </summary>
    public class LocationData : PropertyChangedBase
    {
        private IList<ProvinciaDto> provincias;
        private IList<TipoViaDto> tiposVia;

        public IList<ProvinciaDto> Provincias
        {
            get { return provincias; }
            private set { provincias = value; NotifyOfPropertyChange(() => Provincias); }
        }

        public IList<TipoViaDto> TiposVia
        {
            get { return tiposVia; }
            private set { tiposVia = value; NotifyOfPropertyChange(() => TiposVia); }
        }

        public Task Load()
        {
            // LoadSync runs on a thread-pool thread, so the properties are set from outside the
            // caller's thread. Awaiting the task surfaces any service exception.
            return Task.Run(() => LoadSync());
        }

        public void LoadSync()
        {
            // Provinces are loaded before street types. If the province load throws, TiposVia is
            // not refreshed by this call.
            Provincias = ContainerBootstrapper.Resolve<IProvinciaService>().GetAllWithPoblaciones();
            LoadTiposVia();
        }

        public void LoadTiposVia()
        {
            // Each call replaces the list with a fresh one from the service; nothing is cached
            // between calls.
            TiposVia = ContainerBootstrapper.Resolve<ITipoViaService>().GetAll();
        }
    }
}
