/*
 * A WPF master-detail list of labour companies, gated by an access permission, whose detail editor
 * is the IRPF accumulated-amounts edit view model. Rows come from a list provider over the company
 * service. For the current row, a detail DTO is built from the row's fields, and the editor is
 * resolved from the Unity container with that DTO, the selected row's centre id and the current
 * year. Before each refresh the row's centre is looked up, or created for new companies, through
 * the service.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    [AccessPermissionRestriction("AccesoListadoAcumuladosEmpresa")]
    public class ListAcumuladoIRPFEmpresaViewModel :
        BaseListMasterDetailViewModel<EmpresaLaboralDto, EmpresaLaboralListDto, EditAcumuladoIRPFEmpresaViewModel>,
        IListAcumuladoIRPFEmpresaViewModel
    {
        #region Constructor

        public ListAcumuladoIRPFEmpresaViewModel(IEmpresaLaboralService service,
            IEventAggregator eventAggregator,
            ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        

        #endregion Constructor

        #region Overrides

        protected override IListViewModelProvider<EmpresaLaboralListDto> ListViewModel
        {
            // A new provider wrapping the shared service is built on every read of this property.
            get { return new ListViewModelProvider<EmpresaLaboralDto, EmpresaLaboralListDto>(Service); }
        }

        protected override BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto> ResolveEditViewModel(EmpresaLaboralDto detailDto)
        {
            // The editor is resolved by its type name as key; each ParameterOverride name must
            // match a constructor parameter name, and the "as" cast yields null if the resolved
            // screen is not this edit base type.
            return
                ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditAcumuladoIRPFEmpresaViewModel).Name,
                        new ParameterOverride("currentItemSimply", detailDto),                       
                        new ParameterOverride("currentCentroId", GetSelectedCentroId(detailDto)),
                        new ParameterOverride("selectedEjercicio", System.DateTime.Now.Year))
                    as BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>;
        }

        protected override void RefreshView(BaseEditViewModel<EmpresaLaboralDto, EmpresaLaboralListDto> editViewModel, EmpresaLaboralDto detailDto)
        {
            GetSelectedCentro(detailDto);
            base.RefreshView(editViewModel, detailDto);
        }

        /// <summary>
        /// Returns null for a null DTO and a freshly built main centre for a new company. Otherwise
        /// the centre is fetched by the selected row's CentroId and IdDatosLaborales, not by the
        /// DTO, so SelectedItem must be the row the DTO came from.
        /// </summary>
        private CentroDto GetSelectedCentro(EmpresaLaboralDto detailDto)
        {
            if (detailDto == null)
            {
                return null;
            }

            if (detailDto.IsNew)
            {
                return ((IEmpresaLaboralService)Service).NewMainCentro(detailDto);
            }

            return ((IEmpresaLaboralService)Service).GetCentro(SelectedItem.CentroId, SelectedItem.IdDatosLaborales);
        }


        /// <summary>
        /// Yields 0 for a null DTO; otherwise the centre id is read from SelectedItem, not from the
        /// DTO.
        /// </summary>
        private int GetSelectedCentroId(EmpresaLaboralDto detailDto)
        {
            if (detailDto == null)
            {
                return 0;
            }

            return SelectedItem.CentroId;
        }

        /// <summary>
        /// Overridden with an empty body, so this list takes no action on company-change messages.
        /// </summary>
        public override void Handle(SelectedEmpresaChanged message)
        {
        }

        protected override EmpresaLaboralDto GetDetailDto(EmpresaLaboralListDto currentItem)
        {
            // Only Id plus the company's code, name and tax id are copied from the row; every
            // other field keeps its default.
            return new EmpresaLaboralDto { Id = currentItem.Id, Empresa = new EmpresaDto { Codigo = currentItem.Codigo, NombreEmpresa = currentItem.RazonSocial, NifCif = currentItem.NifCif } };
        }

        #endregion
    }
}
