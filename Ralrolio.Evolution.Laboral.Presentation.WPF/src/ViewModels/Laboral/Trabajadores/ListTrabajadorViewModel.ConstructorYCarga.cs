/*
 * Sets up the worker list screen. The constructor stores the services and calls
 * InitializeViewModel, which starts loading the active companies in the background. The first read
 * of ListViewModel resets the filters, takes the current user's selected company, fills its
 * centers, and builds a provider scoped to that company and center. Precarga quietly fetches the
 * first worker's last record in the background. OpenDetail loads the full worker behind a loading
 * lock and copies the row's record number onto it before passing it to the base class.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class ListTrabajadorViewModel : BaseListMasterDetailViewModel<TrabajadorDto, TrabajadorListDto, EditTrabajadorViewModel>, IListTrabajadorViewModel
    {
        protected override IListViewModelProvider<TrabajadorListDto> ListViewModel
        {
            get
            {
                // The provider is built only on first access; later reads return the cached
                // instance, so the defaults below are applied once.
                if (listViewModel == null)
                {
                    // Backing fields are written directly, and only the first two are announced,
                    // so the bonus and department filters change without notifying the view.
                    ocultar_los_trabajadores_de_baja = true;
                    mostrarSoloUltimaFicha = true;
                    mostrarTrabajadoresConBonificacion = false;
                    mostrarTrabajadoresConDepartamento = false;

                    NotifyOfPropertyChange(() => Ocultar_los_trabajadores_de_baja);
                    NotifyOfPropertyChange(() => MostrarSoloUltimaFicha);

                    // The company is set and its centers loaded before the provider is created,
                    // because that constructor reads SelectedEmpresa and SelectedCentro at this
                    // point. With no user company, it gets whatever SelectedEmpresa already holds.
                    var empresa = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa;
                    if (empresa != null)
                    {
                        selectedEmpresa = empresa;
                        NotifyOfPropertyChange(() => SelectedEmpresa);
                        SelectedEmpresaChanged(selectedEmpresa);
                    }

                    listViewModel = new ListViewModelProviderByEmpresaCentro((ITrabajadorService)Service, SelectedEmpresa, SelectedCentro);
                }

                return listViewModel;
            }
        }

        public ListTrabajadorViewModel(IWindowManager windowManager,
            IEventAggregator eventAggregator,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            ILayoutService layoutService,
            IEmpresaService empresaService,
            IEmpresaLaboralService serviceEmpresa,
            ITrabajadorService service)
            : base(service, eventAggregator, layoutService)
        {
            WindowManager = windowManager;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;

            EmpresaLaboralService = serviceEmpresa;
            EmpresaService = empresaService;

            // This runs after the services are assigned because LoadEmpresas reads
            // EmpresaLaboralService.
            InitializeViewModel();
        }

        protected override void Precarga()
        {
            // The task is not awaited, and any exception inside it is caught and discarded, so a
            // failed preload has no visible effect.
            Task.Run(() =>
            {
                try
                {
                    if (Service != null)
                    {
                        var id = Service.GetFirstId();
                        if (id > 0)
                        {
                            // Only the worker's last record is fetched, and the GetFicha result is
                            // not kept.
                            var ficha = Service.GetById(id).Fichas.LastOrDefault();
                            if (ficha != null)
                            {
                                (Service as ITrabajadorService).GetFicha(ficha.Id);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        protected override void InitializeViewModel()
        {
            // The load is not awaited, so Empresas may still be null when the screen first
            // renders.
            Task.Run(() => LoadEmpresas());
            InitializeVideoItems();
        }

        private async Task LoadEmpresas()
        {
            // Empresas loads only while it is null, so repeated calls do not reload the list.
            if (Empresas==null)
            {
                await Task.Run(() =>
                {
                    var empresas = EmpresaLaboralService.GetAllEmpresas().Where(e => !e.HasFechaBaja).ToList();
                    var lista = new List<EmpresaSelectableDto>();
                    foreach (var item in empresas)
                    {
                        lista.Add(new EmpresaSelectableDto { Id = item.Id, Codigo = item.Codigo, NifCif = item.NifCif, NombreEmpresa = item.NombreEmpresa });
                    }
                    // The list is ordered by Codigo using the CustomSort comparer rather than the
                    // default string order.
                    Empresas = lista.OrderBy(x => x.Codigo, new CustomSort()).ToList();
                });
            }
        }

        private void SelectedEmpresaChanged(EmpresaSelectableDto empresa)
        {
            Centros = null;
            selectedCentro = null;

            if (empresa != null)
            {
                Centros = EmpresaLaboralService.GetCentrosByEmpresa(empresa.Id).OrderBy(x => x.Codigo).ToList();
                // A center is preselected only when the company has exactly one: one center
                // selects it, while zero or two leave it null.
                selectedCentro = Centros.Count == 1 ? Centros.FirstOrDefault() : null;
            }
            // Centros is set through its property, but selectedCentro goes through the field, so
            // its change must be announced here.
            NotifyOfPropertyChange(() => SelectedCentro);
        }

        public override void OpenDetail(TrabajadorListDto currentItem)
        {
            LoggerManager.GetLogger<ListTrabajadorViewModel>().Info(DateTime.Now.ToString("yyyyMMddHHmmssffff"));
            var detailDto = RunWithLoading(() => GetDetailDto(currentItem), SplashScreenLock.Full);
            // The record number comes from the clicked list row and overwrites the one on the
            // loaded DTO.
            detailDto.NumeroFicha = currentItem.NumeroFicha;
            base.OpenDetail(detailDto);
        }
    }
}
