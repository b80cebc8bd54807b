/*
 * Lists tariff groups in a master-detail view whose detail is an EditGrupoTarifaHeaderViewModel.
 * Regimes are fetched once from the service and used to show the selected row's regime name.
 * Duplicate requests for any IGrupoTarifaDto open a new header editor resolved from the Unity
 * container, already in duplicate mode. Update messages for the artists and sea regimes are
 * forwarded as generic tariff-group updates, so the list refreshes for every regime.
 */
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;

using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    [EditPermissionRestriction("CrudGruposTarifa")]
    [AccessPermissionRestriction("AccesoGruposTarifa")]
    public class ListGrupoTarifaViewModel : BaseListMasterDetailViewModel<GrupoTarifaDto, EditGrupoTarifaHeaderViewModel>, IEditPermissionRestriction, IHandle<DtoUpdatedMessage<GrupoTarifaRegimenArtistasDto>>, IHandle<DtoUpdatedMessage<GrupoTarifaRegimenMarDto>>
    {
        public ListGrupoTarifaViewModel(IGruposTarifaService<GrupoTarifaDto> service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        /// <summary>
        /// Cache for Regimenes; null until first read.
        /// </summary>
        IList<RegimenDto> regimenes;

        /// <summary>
        /// Loads the regimes from the service on first access and reuses them afterwards, so later
        /// changes are not picked up.
        /// </summary>
        public IList<RegimenDto> Regimenes
        {
            get
            {
                if (regimenes == null)
                {
                    regimenes = ((IGruposTarifaService<GrupoTarifaDto>)Service).GetRegimenes();
                }
                return regimenes;
            }
        }

        public string SelectedRegimen
        {
            get
            {
                // Returns null when nothing is selected or RegimenId is 0 or less. For example,
                // RegimenId 3 returns the Value of the regime whose Id is 3. First throws if no
                // regime has that Id.
                return SelectedItem?.RegimenId > 0 ? Regimenes.First(x => x.Id == SelectedItem.RegimenId).Value.ToString() : null;
            }
        }

        public override void Handle(DuplicateDtoMessage message)
        {
            // Messages another handler has already processed are skipped.
            if (message.Handled)
            {
                return;
            }
            if (message.Dto != null && message.Dto is IGrupoTarifaDto)
            {
                // Resolves the header editor registered under its type name, injecting the DTO as
                // the currentItem constructor argument. The as cast yields null if the
                // registration resolves to another type.
                var childView = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditGrupoTarifaHeaderViewModel).Name, new ResolverOverride[] { new ParameterOverride("currentItem", message.Dto) }) as EditGrupoTarifaHeaderViewModel;
                // Duplicate is called before activation, so the editor opens already showing the
                // copy; the close action is set so closing the editor is routed back to this list.
                childView.Duplicate();
                childView.SetCloseAction(CloseAction);
                Conductor.ActivateItem(childView);
            }
        }

        /// <summary>
        /// Re-dispatches as a GrupoTarifaDto update so the base list's handling for that message
        /// type applies to artist-regime groups.
        /// </summary>
        public void Handle(DtoUpdatedMessage<GrupoTarifaRegimenArtistasDto> message)
        {
            Handle(new DtoUpdatedMessage<GrupoTarifaDto>());
        }

        /// <summary>
        /// Same forwarding for sea-regime groups.
        /// </summary>
        public void Handle(DtoUpdatedMessage<GrupoTarifaRegimenMarDto> message)
        {
            Handle(new DtoUpdatedMessage<GrupoTarifaDto>());
        }

        /// <summary>
        /// Empty override; the list is not reloaded when the selected company changes.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }

        bool IEditPermissionRestriction.EditDisabledByPermissions { get => base.EditDisabledByPermissions; set => base.EditDisabledByPermissions = value; }
    }
}
