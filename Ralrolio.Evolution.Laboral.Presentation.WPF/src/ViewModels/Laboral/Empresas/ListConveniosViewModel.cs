using Caliburn.Micro;
using DevExpress.Xpf.Core;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas.Modales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    /// <summary>
    /// The master agreements (menu "MantenimientoConvenios"). A new one starts from the Social
    /// Security agreement chosen in ListConveniosNewConvenioModalViewModel; a delete warns of the
    /// companies whose centres use it.
    /// </summary>
    [AccessPermissionRestriction("AccesoConvenios")]
    [EditPermissionRestriction("CrudConvenios")]
    public class ListConveniosViewModel : BaseListMasterDetailViewModel<ConvenioMaestroDto, ConvenioListDto, EditConvenioViewModel>, IEditPermissionRestriction
    {
        public ListConveniosViewModel(IConvenioService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
            DisplayName = Labels.ListConveniosViewModel;
        }

        private IConvenioService ConvenioService => (IConvenioService)Service;

        /// <summary>
        /// A new master agreement with the first free code and the chosen Social Security agreement.
        /// </summary>
        public override void New()
        {
            var modal = new ListConveniosNewConvenioModalViewModel(EventAggregator, ConvenioService);
            ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(modal);
            if (!modal.Accepted || modal.ConvenioSeguridadSocial == null)
                return;
            var dto = (ConvenioMaestroDto)RunWithLoading(() => NewDto(), SplashScreenLock.Full);
            dto.Codigo = ConvenioService.GetCodigoConvenioFactible();
            dto.ConvenioSeguridadSocial = modal.ConvenioSeguridadSocial;
            dto.Descripcion = modal.ConvenioSeguridadSocial.Descripcion;
            OpenDetail(dto);
        }

        /// <summary>
        /// An agreement that centres use is deleted only when the user agrees to the warning.
        /// </summary>
        protected override void Delete(BaseDto dto, bool security = false)
        {
            var advertencia = ConvenioService.CheckIfConvenioIsUsing(((ConvenioListDto)dto).Codigo);
            if (!string.IsNullOrEmpty(advertencia) && !DisplayMessagesHelper.ShowMessageConfirmation(advertencia))
                return;
            base.Delete(dto, security);
        }

        /// <summary>
        /// The master agreements are the same for every company.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }
    }
}
