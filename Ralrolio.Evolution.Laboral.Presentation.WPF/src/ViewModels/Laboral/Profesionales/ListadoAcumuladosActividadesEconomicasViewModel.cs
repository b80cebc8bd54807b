/*
 * Lists labour companies in a master-detail view whose detail pane is an
 * EditAcumuladosActividadesEconomicasViewModel. Rows come from
 * IEmpresaLaboralService.GetAllEmpresasListado, and the list itself is stored in the base class's
 * ListViewModel. GetDetailDto turns a list row into a detail DTO, and ResolveEditViewModel builds
 * the edit screen for such a DTO from the Unity container; both are overrides for the base class
 * to call.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Profesionales;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Profesionales
{
    [AccessPermissionRestriction("AccesoListadoAcumuladosActividadesEconomicas")]
    public class ListadoAcumuladosActividadesEconomicasViewModel : Core.Presentation.BaseViewModel.List.BaseListMasterDetailViewModel<EmpresaLaboralDto, EmpresaLaboralListDto, EditAcumuladosActividadesEconomicasViewModel>, IListadoAcumuladosActividadesEconomicasViewModel
    {
        /// <summary>
        /// Holds the same service instance that is passed to the base constructor, so list queries
        /// here call it directly.
        /// </summary>
        public IEmpresaLaboralService EmpresaLaboralService { get; set; }
        public ListadoAcumuladosActividadesEconomicasViewModel(IEmpresaLaboralService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
            EmpresaLaboralService = service;
        }

        public override void GetItems()
        {
            // Assigning through the ItemsList setter stores the collection in ListViewModel,
            // raises the change notification and runs ItemsListChanged.
            ItemsList = new ObservableCollection<EmpresaLaboralListDto>(EmpresaLaboralService.GetAllEmpresasListado());
            NotifyOfPropertyChange(() => ItemsList);
        }

        public override ObservableCollection<EmpresaLaboralListDto> ItemsList
        {
            get
            {
                // Each read queries the service again and builds a new collection; it does not
                // return the value the setter stored in ListViewModel.
                try
                {
                    return new ObservableCollection<EmpresaLaboralListDto>(EmpresaLaboralService.GetAllEmpresasListado());
                }

                catch (Core.Domain.Exceptions.UnauthorizedException)
                {
                    // On UnauthorizedException the stored list is replaced with an empty
                    // collection and that is returned, so the view gets no rows; any other
                    // exception propagates.
                    ListViewModel.ItemsList = new ObservableCollection<EmpresaLaboralListDto>();
                    return ListViewModel.ItemsList;
                }
            }
            set
            {
                ListViewModel.ItemsList = value;
                NotifyOfPropertyChange("ItemsList");
                ItemsListChanged();
            }
        }

        protected override Core.Presentation.BaseViewModel.Edit.BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto> ResolveEditViewModel(EmpresaLaboralDto detailDto)
        {
            // Resolves a DXDockingScreen registered under the name of the edit view model type,
            // injecting detailDto as the constructor parameter "currentItemSimply"; the "as" cast
            // yields null if the resolved screen is not of the expected edit base type.
            return ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditAcumuladosActividadesEconomicasViewModel).Name, new ParameterOverride("currentItemSimply", detailDto)) as Core.Presentation.BaseViewModel.Edit.BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>;
        }

        protected override void RefreshView(Core.Presentation.BaseViewModel.Edit.BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto> editViewModel, EmpresaLaboralDto detailDto)
        {
            base.RefreshView(editViewModel, detailDto);
        }

        /// <summary>
        /// Empty override, so this list ignores SelectedEmpresaChanged messages.
        /// </summary>
        public override void Handle(Core.Presentation.Messages.SelectedEmpresaChanged message)
        {

        }

        protected override EmpresaLaboralDto GetDetailDto(EmpresaLaboralListDto currentItem)
        {
            // Only the Id and the company's Codigo, NombreEmpresa (taken from RazonSocial) and
            // NifCif are copied from the row; every other field of the detail DTO keeps its
            // default.
            var result = new EmpresaLaboralDto
            {
                Id = currentItem.Id,
                Empresa = new Evolution.Application.Dto.Empresas.EmpresaDto
                {
                    Codigo = currentItem.Codigo,
                    NombreEmpresa = currentItem.RazonSocial,
                    NifCif = currentItem.NifCif
                },
            };
            return result;
        }
    }
}
