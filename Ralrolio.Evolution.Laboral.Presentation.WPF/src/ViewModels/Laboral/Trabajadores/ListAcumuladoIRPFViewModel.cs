/*
 * Drives a screen that lists trabajadores filtered by empresa, centro and ejercicio, and opens
 * their acumulados de IRPF in an EditAcumuladoIRPFViewModel detail. The constructor sets the
 * ejercicio to the current year and starts loading empresas on a background task. That load picks
 * the current user's empresa, whose setter loads its centros and then the list. Changing the
 * empresa, centro or ejercicio rebuilds the list through ActualizarListaTrabajadores. Two commands
 * ask for confirmation and then have ITrabajadorService regenerate acumulados, reporting any error
 * text the service returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Authorization;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Security;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    [AccessPermissionRestriction("AccesoDetalleHistoricoRetribuciones")]
    public class ListAcumuladoIRPFViewModel :
        BaseListMasterDetailViewModel<TrabajadorDto,TrabajadorListDto, EditAcumuladoIRPFViewModel>, IListAcumuladoIRPFViewModel            
    {
        /// <summary>
        /// Lazy cache for CurrentUserIsSuperAdmin; null until the first read, after which the
        /// stored value is returned even if the user's flag changes.
        /// </summary>
        private bool? isSuperAdmin;

        private IEmpresaLaboralService EmpresaLaboralService { get; set; }

        private IRalrolioSuperAdminProvider SuperAdminProvider { get; set; }

        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }        

        private IWindowManager WindowManager { get; set; }

        /// <summary>
        /// Gets si el usuario activo es super administrador
        /// </summary>
        /// <value><c>true</c> if es super administrador; otherwise, <c>false</c>.</value>
        public bool CurrentUserIsSuperAdmin
        {
            get
            {
                if (!isSuperAdmin.HasValue)
                {
                    RalrolioUserDto currentUser = RalrolioUserProvider.GetCurrentUser();
                    isSuperAdmin = currentUser.IsSuperAdmin;
                }

                return isSuperAdmin.Value;
            }
        }

        public void ArreglarAcumuladosEmpresa()
        {
            string resultado = string.Empty;

            // The && short-circuits, so the confirmation dialog only appears when an empresa is
            // selected; declining it does nothing.
            if (SelectedEmpresa != null &&
               (
                   DisplayMessagesHelper.ShowMessageConfirmation(
                       string.Format("¿Desea generar los acumulados de {0} y de la empresa {1}?",
                               SelectedEjercicio, SelectedEmpresa.ToString()),
                       "ACUMULADOS DE SÓLO UNA EMPRESA")
               )
            )
            {    
                // The service is called with the selected ejercicio only. The lambda stores the
                // returned text in resultado, which the check below reads; an empty or null result
                // counts as success.
                RunWithLoading(() => {return resultado = ((ITrabajadorService)Service).ArreglarAcumuladosAltero(SelectedEjercicio);}, DevExpress.Xpf.Core.SplashScreenLock.Full);

                if (!string.IsNullOrEmpty(resultado))
                {
                    DisplayMessagesHelper.ShowMessageBox("Error acumulados " + SelectedEjercicio.ToString(), resultado, System.Windows.MessageBoxImage.Error);
                }
                else {
                    DisplayMessagesHelper.ShowNotificationCustom("Generación de acumulados " + SelectedEjercicio.ToString(), "Se han generado los acumulados de forma correcta de " + SelectedEjercicio.ToString() + " de la empressa " + SelectedEmpresa.ToString(), false);
                }
            }
        }

        public void ArreglarAcumuladosAltero()
        {
            string resultado = string.Empty;
            // Walks the current year and the two before it, oldest first; when the current year is
            // N, it asks about N-2, N-1 and N. Each year is confirmed separately, so declining one
            // skips only that year.
            for (int year = System.DateTime.Now.Year - 2; year <= System.DateTime.Now.Year; year++)
            {
                if (DisplayMessagesHelper.ShowMessageConfirmation(string.Format("¿Desea generar los acumulados de {0}?", year)))
                {
                    RunWithLoading(() => {return resultado = ((ITrabajadorService)Service).ArreglarAcumuladosAltero(year);}, DevExpress.Xpf.Core.SplashScreenLock.Full);

                    if (!string.IsNullOrEmpty(resultado))
                    {
                        DisplayMessagesHelper.ShowMessageBox("Error acumulados " + year.ToString(), resultado, System.Windows.MessageBoxImage.Error);
                    }
                    else
                    {
                        DisplayMessagesHelper.ShowNotificationCustom("Generación de acumulados " + year.ToString(), "Se han generado los acumulados de forma correcta de " + year.ToString(), false);
                    }
                }
            }    
        }

        #region ViewModel
        public ListAcumuladoIRPFViewModel
        (
            ITrabajadorService service,
            IEventAggregator eventAggregator,
            IEmpresaLaboralService empresaLaboralService,
            IEmpresaService empresaService,
            ILayoutService layoutService,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IWindowManager windowManager,
            IRalrolioSuperAdminProvider superAdminProvider
        ) : base(service, eventAggregator, layoutService)            
        {
            // Assigns the backing field instead of the property so that no list reload runs during
            // construction, before the empresa and the services are set.
            selectedEjercicio = DateTime.Now.Year;
            NotifyOfPropertyChange(() => SelectedEjercicio);

            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            EmpresaLaboralService = empresaLaboralService;
            EmpresaService = empresaService;
            WindowManager = windowManager;
            SuperAdminProvider = superAdminProvider;
            
            // Not awaited: empresas load in the background and the constructor returns at once, so
            // SelectedEmpresa may still be null when the view first binds.
            Task.Factory.StartNew(() => LoadEmpresas());
        }

        
        protected override void OnViewReady(object view)
        {
            base.OnViewReady(view);

            // If the user's selected empresa has no laboral data, the screen shows a message and
            // closes itself. No check is made when the user has no selected empresa.
            if(RalrolioUserProvider.GetCurrentUser().SelectedEmpresa != null
                && !EmpresaLaboralService.ExisteEmpresa(RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id))
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(Labels.NoExisteInfoDeLaboralParaEmpresa);                
                TryClose(true);
                
            }
        }        

        #endregion

        #region Properties

        public ObservableCollection<TrabajadorListDto> ListTrabajadores
        {
            get => listTrabajadores;
            set
            {
                listTrabajadores = value;
                NotifyOfPropertyChange("ListTrabajadores");
            }
        }

        private ObservableCollection<TrabajadorListDto> listTrabajadores;

        /// <summary>
        /// Rebuilds ListTrabajadores from the current empresa, centro and ejercicio. It runs on
        /// every filter change, including from the background empresa load.
        /// </summary>
        private void ActualizarListaTrabajadores()
        {
            // Falls back to a bare DTO carrying only the user's selected empresa Id. It is written
            // to the backing field, so no notification fires and no centros are loaded. The user
            // must then have a selected empresa.
            if (SelectedEmpresa == null)
                selectedEmpresa = new EmpresaSelectableDto { Id = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id };

            var empresa = selectedEmpresa;

            var viewModelProvider = new ListViewModelProviderByEmpresaCentroEjercicio((ITrabajadorService)Service, selectedEmpresa, SelectedCentro, SelectedEjercicio);
            viewModelProvider.GetItems();
            ListTrabajadores = viewModelProvider.ItemsList;
        }

        protected override TrabajadorDto NewDto()
        {
            // The new trabajador belongs to the user's selected empresa, not to SelectedEmpresa.
            return ((ITrabajadorService)Service).NewTrabajadorDto(RalrolioUserProvider.GetCurrentUser().SelectedEmpresa);
        }

        public override void OpenDetail(TrabajadorListDto currentItem)
        {
            base.OpenDetail(currentItem);
        }

        protected override void RefreshView(BaseEditViewModel<TrabajadorDto, TrabajadorListDto> editViewModel, TrabajadorDto detailDto)
        {
            //el EditViewModel actualizar datos cuando se inicializa o notifica de que el Edit se ha cerrado                 

        }        
        
        private IEmpresaService EmpresaService { get; set; }

        public EmpresaSelectableDto SelectedEmpresa
        {
            get => selectedEmpresa;
            set
            {
                // Reference comparison; assigning the same object, or null while nothing is
                // selected, returns before any load.
                if (selectedEmpresa == value) return;
                selectedEmpresa = value;
                NotifyOfPropertyChange("SelectedEmpresa");
                // Reads SelectedEmpresa.Id, so the new value must not be null.
                CentrosList = EmpresaLaboralService.GetCentrosByEmpresa(SelectedEmpresa.Id);
                // si sólo hay un centro, lo seleccionamos automáticamente 
                selectedCentro = CentrosList.Count == 1 ? CentrosList.FirstOrDefault() : null;
                NotifyOfPropertyChange(() => SelectedCentro);

                ActualizarListaTrabajadores();
            }
        }

        private EmpresaSelectableDto selectedEmpresa;

        public IList<EmpresaSelectableDto> EmpresasList
        {
            get => empresasList;
            set
            {
                empresasList = value;
                NotifyOfPropertyChange("EmpresasList");
            }
        }

        public async Task LoadEmpresas()
        {
            // Returns before the load finishes; the method is async but awaits nothing. The
            // completion handler re-raises EmpresasList so bindings refresh after the background
            // work.
            var task = new WatchTaskAsync<bool>(Task.Run(() => InternalLoadListEmpresas()));
            task.OnTaskCompleted += OnLoadEmpresasTaskCompleted;
        }

        /// <summary>
        /// Always yields true when the load does not throw; the value only satisfies
        /// WatchTaskAsync&lt;bool&gt;.
        /// </summary>
        protected virtual async Task<bool> InternalLoadListEmpresas()
        {
            await InternalLoadEmpresas();            
            return true;
        }

        /// <summary>
        /// Contains no await, so it runs synchronously on whatever thread calls it; from
        /// LoadEmpresas that is a thread-pool thread.
        /// </summary>
        public async Task InternalLoadEmpresas()
        {
            EmpresasList = EmpresaService.GetAllEmpresas();

            if (SelectedEmpresa == null && EmpresasList != null &&
                RalrolioUserProvider.GetCurrentUser().SelectedEmpresa != null)
            {
                // If no empresa matches the user's Id, FirstOrDefault gives null and the setter
                // returns early because nothing was selected. With a match, the setter loads
                // centros and the trabajador list.
                SelectedEmpresa = EmpresasList.Where(c => c.Id == RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id)
                                              .FirstOrDefault();
            }   
        }

        private void OnLoadEmpresasTaskCompleted(bool source, EventArgs eventArgs)
        {
            NotifyOfPropertyChange(() => EmpresasList);
        }

        private IList<EmpresaSelectableDto> empresasList;

        /// <summary>
        /// Gets or sets the selected centro.
        /// </summary>
        /// <value>The selected centro.</value>
        public CentroListDto SelectedCentro
        {
            get => selectedCentro;
            set
            {
                // Only a different centro triggers a reload; choosing the same centro again does
                // nothing.
                if (value != selectedCentro)
                {
                    selectedCentro = value;
                    NotifyOfPropertyChange("SelectedCentro");

                    ActualizarListaTrabajadores();
                }
            }
        }

        /// <summary>
        /// Gets or sets the centros list.
        /// </summary>
        /// <value>The centros list.</value>
        public IList<CentroListDto> CentrosList
        {
            get => centrosList;
            set
            {
                // Notifies only when a different list reference is assigned.
                if (value != centrosList)
                {
                    centrosList = value;
                    NotifyOfPropertyChange("CentrosList");
                }
            }
        }

        /// <summary>
        ///     Selected CentroList
        /// </summary>
        private CentroListDto selectedCentro;

        /// <summary>
        ///     List of CentroList
        /// </summary>
        private IList<CentroListDto> centrosList;

        public int SelectedEjercicio
        {
            get => selectedEjercicio;
            // Unlike the empresa and centro setters this one has no equality check, so assigning
            // the same year still reloads the list.
            set
            {
                selectedEjercicio = value;
                NotifyOfPropertyChange("SelectedEjercicio");

                ActualizarListaTrabajadores();
            }
        }

        private int selectedEjercicio;


        protected override BaseEditViewModel<TrabajadorDto, TrabajadorListDto> ResolveEditViewModel(TrabajadorDto detailDto)
        {
            // Resolves the edit screen by the named registration EditAcumuladoIRPFViewModel,
            // passing the detail DTO and the current ejercicio as constructor overrides. The as
            // cast yields null if the resolved screen is not a BaseEditViewModel of these DTO
            // types.
            return ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(EditAcumuladoIRPFViewModel).Name,
                        new ParameterOverride("currentItem", detailDto),
                        new ParameterOverride("selectedEjercicio", SelectedEjercicio)) as BaseEditViewModel<TrabajadorDto, TrabajadorListDto>;
        }
        #endregion
    }
}
