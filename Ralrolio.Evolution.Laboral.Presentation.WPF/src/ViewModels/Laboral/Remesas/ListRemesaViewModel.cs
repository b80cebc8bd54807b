/*
 * View model for the remesa list: it fills its master list from the service's user-filtered query
 * and asks for extra confirmation before a paid remesa is deleted. After delete and update
 * messages it reloads that list from the service. Access and edit are gated by the permission
 * attributes on the class, and company-change messages leave the list untouched.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Remesas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Remesas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Remesas;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Remesas
{
    [Ralrolio.Core.Presentation.Restricters.AccessPermissionRestrictionAttribute("AccesoRemesas")]
    [Ralrolio.Core.Presentation.Restricters.EditPermissionRestrictionAttribute("CrudRemesas")]
    public class ListRemesaViewModel : 
        Ralrolio.Core.Presentation.BaseViewModel.List.BaseListMasterDetailViewModel<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto, Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Remesas.EditRemesaViewModel>, 
        Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Remesas.IListRemesaViewModel,
        Ralrolio.Core.Presentation.Restricters.IPermissionRestriction,
        Ralrolio.Core.Presentation.Restrictors.IRestriction,
        Ralrolio.Core.Presentation.Restricters.IEditPermissionRestriction
    {
        public ListRemesaViewModel(Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas.IRemesaService service, Caliburn.Micro.IEventAggregator eventAggregator, Ralrolio.Core.Application.Interfaces.ILayoutService layoutService) : 
                base(service, eventAggregator, layoutService)
        {
            // The service must be stored before Initialize runs, because Initialize reads it to
            // load the list.
            this.RemesaService = service;
            this.Initialize();
        }
        private Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Remesas.IRemesaService RemesaService
        {
            get;
            set;
        }
        private void Initialize()
        {
            // Replaces the whole collection rather than editing it in place, so bindings see a new
            // ItemsList.
            this.ItemsList = new ObservableCollection<RemesaDto>(this.RemesaService.GetRemesasFiltradasPorUsuario());
        }
        protected override void Delete(Ralrolio.Core.Application.Dto.Base.BaseDto dto, bool security = false)
        {
            bool confirmed = true;
            // The paid-state check reads SelectedItem, not the dto argument; with no selection,
            // confirmed stays true and deletion goes ahead without a prompt.
            if (this.SelectedItem != null && this.SelectedItem.Estado == EstadoRemesaEnum.Pagada)
            {
                confirmed = DisplayMessagesHelper.ShowMessageConfirmation(Labels.DeseaEliminarEstadoPagado, Labels.Eliminar);
            }
            if (confirmed)
            {
                // Always passes true as the security flag to the base delete, whatever value the
                // caller supplied.
                base.Delete(dto, true);
            }
        }
        public override void Handle(Ralrolio.Core.Presentation.Messages.Operations.DeleteDtoMessage message)
        {
            base.Handle(message);
            // After the base handling, the list is reloaded from the service so it matches the
            // stored remesas.
            this.ItemsList = new ObservableCollection<RemesaDto>(this.RemesaService.GetRemesasFiltradasPorUsuario());
        }
        public override void Handle(Ralrolio.Core.Presentation.Messages.DtoUpdatedMessage<Ralrolio.Evolution.Laboral.Application.Dto.Remesas.RemesaDto> message)
        {
            base.Handle(message);
            // Same reload as for deletions, so an updated remesa shows its stored values.
            this.ItemsList = new ObservableCollection<RemesaDto>(this.RemesaService.GetRemesasFiltradasPorUsuario());
        }
        /// <summary>
        /// Empty, so a company change neither reloads nor filters the list.
        /// </summary>
        public override void Handle(Ralrolio.Core.Presentation.Messages.SelectedEmpresaChanged message)
        {
        }
        /// <summary>
        /// Explicit interface implementation that reads and writes the base class's
        /// EditDisabledByPermissions.
        /// </summary>
        bool Ralrolio.Core.Presentation.Restricters.IEditPermissionRestriction.EditDisabledByPermissions
        {
            get
            {
                return base.EditDisabledByPermissions;
            }
            set
            {
                base.EditDisabledByPermissions = value;
            }
        }
    }
}
