/*
 * Holds the bindable state of the IRPF declarations screen and the commands that open the dialog
 * for each declaration model. Changing the selected company or period calls CalcularDeclaraciones.
 * LoadEmpresas fills the company list once and picks a starting company, which can trigger that
 * call. AbrirModelo and AbrirEstado turn a period code into the monthly, quarterly or annual
 * selected declaration. The generic AbrirModelo111/216/190/296/345 helpers build the matching
 * dialog view model from the shared services, show it modally and then call CalcularDeclaraciones
 * again.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf {
    #region Using

    using Ralrolio.Core.Application.Authorization;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Presentation;
    using Ralrolio.Core.Presentation.Restricters;
    using Ralrolio.Evolution.Application.Authorization;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
    using Caliburn.Micro;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows;
    using System.Threading.Tasks;

    #endregion
    public partial class CalculoDeclaracionesViewModel : DXDockingScreen, ICalculoDeclaracionesViewModel {
        #region Properties
        /// <summary>
        /// The getter never returns null: on first read, or after null was assigned, it stores and
        /// returns a new empty list, so binding to it is not broken. The setter raises change
        /// notification even when the same list is assigned again.
        /// </summary>
        public IList<Modelo345GuipuzcoaDto> Modelos345GuipuzcoaCalculados {
            get {
                if (modelos345GuipuzcoaCalculados == null) {
                    modelos345GuipuzcoaCalculados = new List<Modelo345GuipuzcoaDto>();
                }
                return modelos345GuipuzcoaCalculados;
            }
            set {
                modelos345GuipuzcoaCalculados = value;
                this.NotifyOfPropertyChange(() => this.Modelos345GuipuzcoaCalculados);
            }
        }
        /// <summary>
        /// Same lazy empty-list rule as the Guipuzcoa list: reading after assigning null yields a
        /// fresh empty list, not null.
        /// </summary>
        public IList<Modelo345VizcayaDto> Modelos345VizcayaCalculados {
            get {
                if (modelos345VizcayaCalculados == null) {
                    modelos345VizcayaCalculados = new List<Modelo345VizcayaDto>();
                }
                return modelos345VizcayaCalculados;
            }
            set {
                modelos345VizcayaCalculados = value;
                this.NotifyOfPropertyChange(() => this.Modelos345VizcayaCalculados);
            }
        }
        /// <summary>
        /// Same lazy empty-list rule as the other two 345 result lists.
        /// </summary>
        public IList<Modelo345AlavaDto> Modelos345AlavaCalculados {
            get {
                if (modelos345AlavaCalculados == null) {
                    modelos345AlavaCalculados = new List<Modelo345AlavaDto>();
                }
                return modelos345AlavaCalculados;
            }
            set {
                modelos345AlavaCalculados = value;
                this.NotifyOfPropertyChange(() => this.Modelos345AlavaCalculados);
            }
        }

        /// <summary>
        /// Private auto-property that backs SelectedPeriodo; it is written only through the public
        /// setter here, so each change notifies.
        /// </summary>
        private int selectedPeriodo { get; set; }
        public int SelectedPeriodo {
            get {
                return this.selectedPeriodo;
            }
            // There is no equality check here, unlike SelectedEmpresa, so assigning the current
            // value still raises notification and calls CalcularDeclaraciones again.
            set {
                this.selectedPeriodo = value;
                this.NotifyOfPropertyChange(() => this.SelectedPeriodo);

                CalcularDeclaraciones();
            }
        }
        /// <summary>
        /// When non-empty at the time LoadEmpresas first runs, this code takes priority over the
        /// current user's company; setting it after the list is loaded has no effect there.
        /// </summary>
        public string CodigoEmpresaPasadaPorParametro { get; set; }
        public EmpresaSelectableDto SelectedEmpresa {
            get {
                return this.selectedEmpresa;
            }
            set {
                // The casts to object force reference comparison, so an overloaded equality on the
                // DTO is bypassed. Re-assigning the same instance returns without notifying or
                // calling CalcularDeclaraciones, but a different instance with equal data still
                // does both.
                if ((object)selectedEmpresa == (object)value)
                { return; }
                this.selectedEmpresa = value;
                this.NotifyOfPropertyChange(() => this.SelectedEmpresa);

                CalcularDeclaraciones();
            }
        }
        /// <summary>
        /// LoadEmpresas only fills the list while this is null, so assigning null here lets the
        /// next LoadEmpresas call fetch the companies again.
        /// </summary>
        public IList<EmpresaSelectableDto> EmpresasList {
            get {
                return this.empresasList;
            }
            set {
                this.empresasList = value;
                this.NotifyOfPropertyChange(() => this.EmpresasList);
            }
        }
        /// <summary>
        /// Plain notifying property, with no side effects, that the view binds to.
        /// </summary>
        public Visibility GeneralPanelVisibility {
            get {
                return this.generalPanelVisibility;
            }
            set {
                this.generalPanelVisibility = value;
                this.NotifyOfPropertyChange(() => this.GeneralPanelVisibility);
            }
        }
        /// <summary>
        /// Plain notifying flag; nothing in this part sets it, so its callers decide when loading
        /// starts and ends.
        /// </summary>
        public bool LoadingIndicatorVisible {
            get {
                return this.loadingIndicatorVisible;
            }
            set {
                this.loadingIndicatorVisible = value;
                this.NotifyOfPropertyChange(() => this.LoadingIndicatorVisible);
            }
        }
        #endregion

        #region Methods
        public void LoadEmpresas() {
            // The whole body is skipped once the list exists, so repeated calls neither fetch
            // again nor change the selection.
            if (this.EmpresasList == null) {
                this.EmpresasList = this.EmpresaService.GetAllEmpresas();
                var empresaEntorno = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa;

                if (!String.IsNullOrEmpty(CodigoEmpresaPasadaPorParametro)) {
                    // Codigo is matched with case-sensitive string Equals. If no company has that
                    // code, FirstOrDefault yields null and SelectedEmpresa is set to null. Any
                    // assignment of a different reference calls CalcularDeclaraciones.
                    this.SelectedEmpresa = EmpresasList.Where(e => e.Codigo.Equals(CodigoEmpresaPasadaPorParametro)).FirstOrDefault();
                    
                } else if ((object)this.SelectedEmpresa == null && (object)empresaEntorno != null) {
                    // Only used when no code was passed and nothing is selected yet. Matching is
                    // by Id against the freshly loaded list, so the selected item is an instance
                    // from EmpresasList rather than the user's own object.
                    this.SelectedEmpresa = EmpresasList.Where(e => e.Id == empresaEntorno.Id).FirstOrDefault();
                }
            }
        }
        /// <summary>
        /// Routes the code to the matching declaration. For example, "07" goes to
        /// SelectedDeclaracionMensual, "3T" to SelectedDeclaracionTrimestral and "Anual" to
        /// SelectedDeclaracionAnual. Any other string, including null, matches no case and nothing
        /// opens.
        /// </summary>
        public void AbrirModelo(string periodo) {
            switch (periodo) {
                case "01":
                case "11":
                case "02":
                case "12":
                case "03":
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                case "10":
                    this.AbrirModelo(this.SelectedDeclaracionMensual, periodo);                
                    break;
                case "1T":
                case "2T":
                case "3T":
                case "4T":
                    this.AbrirModelo(this.SelectedDeclaracionTrimestral, periodo);
                    break;
                case "Anual":
                    this.AbrirModelo(this.SelectedDeclaracionAnual, periodo);
                    break;
            }
        }

        /// <summary>
        /// Uses the same code-to-declaration routing as AbrirModelo but opens the status view
        /// through the two-argument AbrirEstado.
        /// </summary>
        public void AbrirEstado(string periodo) {
            switch (periodo) {
                case "01":
                case "11":
                case "02":
                case "12":
                case "03":
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                case "10":
                    this.AbrirEstado(this.SelectedDeclaracionMensual, periodo);
                    break;
                case "1T":
                case "2T":
                case "3T":
                case "4T":
                    this.AbrirEstado(this.SelectedDeclaracionTrimestral, periodo);
                    break;
                case "Anual":
                    this.AbrirEstado(this.SelectedDeclaracionAnual, periodo);
                    break;
            }
        }

        /// <summary>
        /// The record whose Periodo.Codigo equals the code is looked up in each list. Either record
        /// may be null when absent, and it is then passed to the dialog as null. Both lists and
        /// each element's Periodo must be non-null, or the lookup throws.
        /// </summary>
        private void AbrirModelo111<TDto>(string periodo, IList<TDto> declarados, IList<TDto> calculados) where TDto : Modelo111Dto, new() {
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            var declarado = declarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
            var calculado = calculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();

            // The typeof check is an exact match, so a type derived from Modelo111AlavaDto falls
            // to the generic branch. Inside each branch the as-cast cannot fail, because TDto is
            // exactly that type.
            if (typeof(TDto) == typeof(Modelo111AlavaDto)) {
                var viewModel = new Modelo111AlavaViewModel<Modelo111AlavaDto>(this.EmpresaLaboralService, this.DeclaracionService,
                this.AsesorDeskService, this.EventAggregator, declarado as Modelo111AlavaDto, calculado as Modelo111AlavaDto, this.SelectedPeriodo, periodo);
                // ShowDialog blocks until the window closes, so HayCambios is read only after the
                // user has finished.
                windowManager.ShowDialog(viewModel);
                // Recalculation runs only when the dialog reports changes; closing without edits
                // leaves the current results untouched.
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            } else if (typeof(TDto) == typeof(Modelo111VizcayaDto)) {
                var viewModel = new Modelo111VizcayaViewModel<Modelo111VizcayaDto>(this.EmpresaLaboralService, this.DeclaracionService,
                this.AsesorDeskService, this.EventAggregator, declarado as Modelo111VizcayaDto, calculado as Modelo111VizcayaDto, this.SelectedPeriodo, periodo);
                windowManager.ShowDialog(viewModel);
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            } else {
                var viewModel = new Modelo111ViewModel<TDto>(this.EmpresaLaboralService, this.DeclaracionService,
                this.AsesorDeskService, this.EventAggregator, declarado, calculado, this.SelectedPeriodo, periodo);
                windowManager.ShowDialog(viewModel);
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            }
        }
        /// <summary>
        /// Works like AbrirModelo111. Alava, Navarra and Guipuzcoa share Modelo216ForalViewModel,
        /// Vizcaya has its own dialog and any other TDto uses Modelo216ViewModel. Each branch
        /// recalculates only when HayCambios is set.
        /// </summary>
        private void AbrirModelo216<TDto>(string periodo, IList<TDto> declarados, IList<TDto> calculados) where TDto : Modelo216Dto, new() {
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            var declarado = declarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
            var calculado = calculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();

            if (typeof(TDto) == typeof(Modelo216AlavaDto)) {
                var viewModel = new Modelo216ForalViewModel<Modelo216AlavaDto>(this.EmpresaLaboralService, this.DeclaracionService,
                    this.AsesorDeskService, this.EventAggregator, declarado as Modelo216AlavaDto, calculado as Modelo216AlavaDto,
                    this.SelectedPeriodo, periodo);
                windowManager.ShowDialog(viewModel);
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            } else if (typeof(TDto) == typeof(Modelo216NavarraDto)) {
                var viewModel = new Modelo216ForalViewModel<Modelo216NavarraDto>(this.EmpresaLaboralService, this.DeclaracionService,
                    this.AsesorDeskService, this.EventAggregator, declarado as Modelo216NavarraDto, calculado as Modelo216NavarraDto,
                    this.SelectedPeriodo, periodo);
                windowManager.ShowDialog(viewModel);
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            } else if (typeof(TDto) == typeof(Modelo216GuipuzcoaDto)) {
                var viewModel = new Modelo216ForalViewModel<Modelo216GuipuzcoaDto>(this.EmpresaLaboralService, this.DeclaracionService,
                    this.AsesorDeskService, this.EventAggregator, declarado as Modelo216GuipuzcoaDto, calculado as Modelo216GuipuzcoaDto,
                    this.SelectedPeriodo, periodo);
                windowManager.ShowDialog(viewModel);
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            } else if (typeof(TDto) == typeof(Modelo216VizcayaDto)) {
                var viewModel = new Modelo216VizcayaViewModel<Modelo216VizcayaDto>(this.EmpresaLaboralService, this.DeclaracionService,
                    this.AsesorDeskService, this.EventAggregator, declarado as Modelo216VizcayaDto, calculado as Modelo216VizcayaDto,
                    this.SelectedPeriodo, periodo);
                windowManager.ShowDialog(viewModel);
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            } else {
                var viewModel = new Modelo216ViewModel<TDto>(this.EmpresaLaboralService, this.DeclaracionService,
                    this.AsesorDeskService, this.EventAggregator, declarado, calculado, this.SelectedPeriodo, periodo);
                windowManager.ShowDialog(viewModel);
                if (viewModel.HayCambios) { CalcularDeclaraciones(); }
            }
        }
        /// <summary>
        /// Unlike the 111/216 helpers, the dialog gets the model directly together with
        /// SelectedEmpresa. After it closes, CalcularDeclaraciones is always queued on a
        /// thread-pool task that is not awaited, so this method returns before the recalculation
        /// finishes.
        /// </summary>
        private void AbrirModelo190<TDto>(TDto modelo) where TDto : Modelo190Dto, new() {
            var viewModel = new Modelo190ViewModel<TDto>(modelo, this.DeclaracionService, this.AsesorDeskService,
                this.EventAggregator, this.SelectedEmpresa, this.SelectedPeriodo);
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            windowManager.ShowDialog(viewModel);
            Task.Run(() => { CalcularDeclaraciones(); });
        }
        /// <summary>
        /// Follows the same flow as AbrirModelo190, using Modelo296ViewModel: modal dialog, then an
        /// unconditional recalculation started with Task.Run.
        /// </summary>
        private void AbrirModelo296<TDto, TEntity>(TDto modelo) where TDto : Modelo296Dto, new() {
            var viewModel = new Modelo296ViewModel<TDto>(modelo, this.DeclaracionService, this.AsesorDeskService, this.EventAggregator,
                this.SelectedEmpresa, this.SelectedPeriodo);
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            windowManager.ShowDialog(viewModel);
            Task.Run(() => { CalcularDeclaraciones(); });
        }
        /// <summary>
        /// Follows the same flow as AbrirModelo190, using Modelo345ViewModel: the model, services,
        /// company and period go in, and after the dialog closes recalculation starts on a
        /// background task.
        /// </summary>
        private void AbrirModelo345<TDto, TEntity>(TDto modelo) where TDto : Modelo345Dto, new() {
            var viewModel = new Modelo345ViewModel<TDto>(modelo, this.DeclaracionService,
              this.AsesorDeskService, this.EventAggregator, this.SelectedEmpresa, this.SelectedPeriodo);
            var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();
            windowManager.ShowDialog(viewModel);
            Task.Run(() => { CalcularDeclaraciones(); });
        }      
        #endregion
    }
}
