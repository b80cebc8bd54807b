using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The agreements of the agreement server the client subscribes to (menu
    /// "SuscripcionConvenios"): the subscribed ones come ticked and locked, and can be dropped.
    /// </summary>
    [AccessPermissionRestriction("AccesoSuscripcionConvenios")]
    public class SuscripcionConveniosViewModel : DXDockingScreen
    {
        private IList<ConvenioWebListDto> convenios;

        public SuscripcionConveniosViewModel(IConvenioService convenioService)
        {
            ConvenioService = convenioService;
            Cargar();
        }

        private IConvenioService ConvenioService { get; set; }

        public IList<ConvenioWebListDto> Convenios
        {
            get { return convenios; }
            private set { convenios = value; NotifyOfPropertyChange(() => Convenios); }
        }

        private void Cargar()
        {
            RunWithLoading(() => Convenios = ConvenioService.GetConveniosWebSuscritosYNoSuscritos());
        }

        /// <summary>
        /// The newly ticked agreements are subscribed and those marked to drop are dropped.
        /// </summary>
        public override bool Save()
        {
            var cambios = Convenios.Where(c => (c.IsSelected && !c.IsSuscrito) || c.IsBaja).ToList();
            RunWithLoading(() => ConvenioService.SaveConveniosWebDownloaderCliente(cambios));
            Cargar();
            return true;
        }
    }
}
