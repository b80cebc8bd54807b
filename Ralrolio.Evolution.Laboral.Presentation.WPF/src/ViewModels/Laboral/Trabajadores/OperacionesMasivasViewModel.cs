/*
 * Drives a screen that applies bulk operations to the workers ticked in an inherited company,
 * centre and worker grid. Three option flags pick the operation: salary variations, terminations
 * (bajas) or seniority (antiguedad). Each path takes the rows whose IsSelected is set and, for
 * variations and bajas, first gathers input in a modal dialog. It then opens a non-modal result
 * window built from TrabajadorService, the selected rows, Conductor and CloseAction. The
 * worker-list overrides merge rows that share IdFichaReferida and hide workers with a past
 * FechaBaja unless the grid asks to show them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Bajas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Modales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Modales;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    [AccessPermissionRestriction("AccesoOperacionesMasivas")]
    public class OperacionesMasivasViewModel :  FiltroGridEmpresaCentroGridTrabajadorViewModel, IOperacionesMasivasViewModel
    {
        #region Constructor - Inicialization

        /// <summary>
        /// Passes null for two base dependencies. Assigns WindowManager and TrabajadorService
        /// before calling InitializeChild itself, so the setup below has the services it needs.
        /// </summary>
        public OperacionesMasivasViewModel
            (IWindowManager windowManager,
            IListadoService listadoService,
            ITrabajadorService trabajadorService
            )
            : base(listadoService, null,null)
        {
            // Set before InitializeChild so the grid shows the baja check boxes from the start.
            MostrarChecksBaja = true;

            this.WindowManager = windowManager;
            this.TrabajadorService = trabajadorService;
            InitializeChild();
        }
        
        /// <summary>
        /// Left empty on purpose: this class does its setup in InitializeChild, which its own
        /// constructor calls.
        /// </summary>
        protected override void Initialize()
        { }

        protected override void InitializeChild()
        {
            this.LoadingContenido = Ralrolio.Evolution.Presentation.Resources.Labels.Cargando;

            this.TipoCargaTrabajadores = Listados.Parciales.TipoCargaTrabajadores.Trabajadores;

            this.MostrarNumeroFicha = true;

            // Writes the backing fields directly and then raises change notifications for both
            // properties. The default range covers the previous and the current year: if now is in
            // year N, the period runs from the start of N-1 to the end of N.
            periodoInicial = DateTimeExtensions.StartOfYear(DateTime.Now.AddYears(-1));
            periodoFinal = DateTimeExtensions.EndOfYear(DateTime.Now);
            this.NotifyOfPropertyChange(() => PeriodoInicial);
            this.NotifyOfPropertyChange(() => PeriodoFinal);


            // Companies load on a background task, so the constructor returns before the company
            // list is filled.
            Task.Factory.StartNew(() =>
            {
                LoadEmpresas();
            });
            
        }

        #endregion

        #region Services and ViewModel Properties
        private IWindowManager WindowManager { get; set; }
        
        public ITrabajadorService TrabajadorService { get; set; }

        #endregion

        #region Properties

        private bool optionBajasMasivas, optionAntiguedad;
        /// <summary>
        /// Variations is the only option on at start, so it is what ClickOperacionesMasivas runs if
        /// the user changes nothing.
        /// </summary>
        private bool optionVariacionesMasivas = true;
        /// <summary>
        /// The setter acts only on a real change. Switching the option on reloads the worker list
        /// through UpdateTrabajadores. Switching it off does not reload.
        /// </summary>
        public bool OptionVariacionesMasivas 
        {
            get { return optionVariacionesMasivas; }
            set 
            {
                if (value != optionVariacionesMasivas)
                {
                    optionVariacionesMasivas = value;
                    this.NotifyOfPropertyChange(() => this.OptionVariacionesMasivas);
                    
                    if (value == true)
                        UpdateTrabajadores();
                }
            }
        }

        /// <summary>
        /// Same pattern as OptionVariacionesMasivas: notify on change and reload the workers only
        /// when the option turns on.
        /// </summary>
        public bool OptionBajasMasivas
        {
            get { return optionBajasMasivas; }
            set
            {
                if(value != optionBajasMasivas)
                {
                    optionBajasMasivas = value;
                    this.NotifyOfPropertyChange(() => this.OptionBajasMasivas);
                    
                    if (value == true)
                        UpdateTrabajadores();
                }
            }
        }

        /// <summary>
        /// Same pattern again; it reloads only when the option is set to true.
        /// </summary>
        public bool OptionAntiguedad
        {
            get { return optionAntiguedad; }
            set 
            {
                if (value != optionAntiguedad)
                {
                    optionAntiguedad = value;
                    this.NotifyOfPropertyChange(() => this.OptionAntiguedad);

                    if (value)
                        UpdateTrabajadores();
                }
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// One empty collection is handed to the popup, which fills it. The same instance is then
        /// passed to GuardarVariaciones, so the saved variations are exactly what the popup left in
        /// it. Unlike the other two operations, this path does not check first that any worker is
        /// selected.
        /// </summary>
        public void ClickVariacionesMasivas()
        {
            var variacionesFicha = new ObservableCollection<VariacionBaseDto>();

            var popupViewModel = CrearViewModelPopupVariaciones(variacionesFicha);

            if (AbrirPopupVariaciones(popupViewModel))
                GuardarVariaciones(variacionesFicha);
        }
        
        private void GuardarVariaciones(ObservableCollection<VariacionBaseDto> variacionesFicha)
        {
            // Takes a snapshot of the selected rows, so changes to the grid after this point do
            // not affect the batch.
            var trabajadoresSeleccionados = this.Trabajadores.Where(t => t.IsSelected).ToList();
            IProcVariacionesMasivasResultadoViewModel popupViewModel;
            try
            {
                popupViewModel = new ProcVariacionesMasivasResultadoViewModel(TrabajadorService, trabajadoresSeleccionados
                                                                                           , variacionesFicha, Conductor, this.CloseAction);
            }
            catch (Exception)
            {
                popupViewModel = new ProcVariacionesMasivasResultadoViewModel(TrabajadorService, trabajadoresSeleccionados
                                                                                           , variacionesFicha, Conductor, this.CloseAction);
            }
            // Non-modal: control returns at once and the result window does the processing with
            // the snapshot it was given.
            WindowManager.ShowWindow(popupViewModel);
        }

        /// <summary>
        /// Builds a blank ficha to back the variations popup. It loads its salary concepts from the
        /// selected workers, keeping only concepts that have a master concept and a ClaveCalculo of
        /// Ninguno. It keeps one entry per master Codigo: if two selected workers both carry code
        /// X, only the first one met in grid order is listed.
        /// </summary>
        private IPopupVariacionesViewModel CrearViewModelPopupVariaciones(ObservableCollection<VariacionBaseDto> variaciones)
        {
            var ficha = TrabajadorService.NewFicha(null);

            List<ConceptoSalarialTrabajadorDto> listaConceptos = new List<ConceptoSalarialTrabajadorDto>();

            foreach (TrabajadorListadoDto ficha2 in this.Trabajadores.Where(x => x.IsSelected))
            {
                foreach (var conceptoSalarial in TrabajadorService.GetConceptosSalarialesDeFicha(ficha2.IdFichaReferida))
                {
                    if (conceptoSalarial.ConceptoSalarialMaestro != null)
                    {
                        if (conceptoSalarial.ClaveCalculo != null)
                        {
                            if (conceptoSalarial.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.Ninguno &&  !listaConceptos.Any(x => x.ConceptoSalarialMaestro != null && x.ConceptoSalarialMaestro.Codigo == conceptoSalarial.ConceptoSalarialMaestro.Codigo))
                            {
                                listaConceptos.Add(conceptoSalarial);
                            }
                        }
                    }
                }
            }

            // Replaces the blank ficha's concepts with the merged list, so the popup offers only
            // concepts shared out of the selection.
            ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador = new ObservableCollection<ConceptoSalarialTrabajadorDto>(listaConceptos);

            // The popup sees a hire date at the start of the year ten years back. This gives date
            // checks against the contract a wide range for the variations.
            ficha.DatosContrato.FechaAlta = DateTimeExtensions.StartOfYear(System.DateTime.Now).AddYears(-10);

            var trabajador = new TrabajadorDto();

            var trabajadorData = new TrabajadorData(TrabajadorService);
            var formulas = TrabajadorService.GetFormulas();

            var conceptosCentro = TrabajadorService.GetConceptosSalarialesDeConvenio(null);

            // Unity matches each ParameterOverride by constructor parameter name. Renaming a
            // parameter in the popup's constructor makes that override silently not apply.
            return ContainerBootstrapper.Container.Resolve<IPopupVariacionesViewModel>(
            new ParameterOverride("variaciones", variaciones),
            new ParameterOverride("datosContrato", ficha.DatosContrato),
            new ParameterOverride("datosIdentificacion", ficha.DatosIdentificacion),
            new ParameterOverride("datosConceptosSalariales", ficha.DatosConceptosSalariales),
            new ParameterOverride("pagasExtra", ficha.PagasExtra),
            new ParameterOverride("unicoTrabajadorVisibility", Visibility.Hidden),
            new ParameterOverride("conceptosCentro", conceptosCentro),
            new ParameterOverride("trabajador", new TrabajadorDto()),
            new ParameterOverride("ficha", ficha),
            new ParameterOverride("clavesCalculoConceptoSalarial", trabajadorData.ClavesCalculoConceptoSalarial),
            new ParameterOverride("formulas", formulas));
        }

        /// <summary>
        /// Returns true only when the dialog closed with true and the popup marked itself Guardado.
        /// A null result (window closed) or false means nothing is saved.
        /// </summary>
        private bool AbrirPopupVariaciones(IPopupVariacionesViewModel popupViewModel)
        {
            var resultado = WindowManager.ShowDialog(popupViewModel);

            return (resultado.HasValue && resultado.Value && popupViewModel.Guardado);
        }

        public void ClickBajasMasivas()
        {
            // Without a list or any ticked row, a warning is shown and no dialog opens.
            if ((this.Trabajadores == null) || (this.Trabajadores.Where(t => t.IsSelected).Count() == 0))
            {
                DisplayMessagesHelper.ShowMessageBox(String.Empty, Resources.Labels.TrabajadoresError, MessageBoxImage.Exclamation);
                return;
            }

            var ficha = TrabajadorService.NewFicha(null);

            // The termination date defaults to the end of today and the hire date to
            // DateTime.MinValue, so the popup can accept any termination date up to today.
            ficha.DatosContrato.FechaBaja = DateTimeExtensions.EndOfDay(System.DateTime.Now);
            ficha.DatosContrato.FechaAlta = DateTime.MinValue;

            // A fresh DatosBajaDto for the popup to fill. GuardarBajas reads the same instance
            // after the dialog closes.
            ficha.DatosContrato.DatosBaja = new DatosBajaDto();

            var popupViewModel = CrearViewModelPopupBajas(ficha);

            // FechaBaja.Value assumes the popup leaves a date set; it throws if the popup cleared
            // it.
            if (AbrirPopupBajas(popupViewModel))
                GuardarBajas(ficha.DatosContrato.DatosBaja, ficha.DatosContrato.FechaBaja.Value);
        }

        private void GuardarBajas(DatosBajaDto datosBaja, DateTime fechaBaja)
        {
            bool parametro05 = false;
            var trabajadoresSeleccionados = this.Trabajadores.Where(t => t.IsSelected).ToList();
            // The confirmation is asked before the result window exists. A yes becomes parametro05
            // = true for the whole batch.
            if (DisplayMessagesHelper.ShowMessageConfirmation(Resources.Labels.DeseaAplicarParametro05))            
            {
                parametro05 = true;
            }

            IProcBajasMasivasResultadoViewModel popupViewModel;
            try
            {
                // Resolves through the container with name-matched overrides. If resolution throws
                // for any reason, it falls back to calling the constructor directly with the same
                // values.
                popupViewModel = ContainerBootstrapper.Container.Resolve<
                                                                            ProcBajasMasivasResultadoViewModel>
                                                                    (new ParameterOverride("trabajadorService", TrabajadorService)
                                                                   , new ParameterOverride("trabajadores", trabajadoresSeleccionados)
                                                                   , new ParameterOverride("datosBaja", datosBaja)
                                                                   , new ParameterOverride("fechaBaja", fechaBaja)
                                                                   , new ParameterOverride("conductor", Conductor)
                                                                   , new ParameterOverride("closeAction", this.CloseAction)
                                                                   ,new ParameterOverride("parametro05",parametro05));
            }
            catch (Exception)
            {
                popupViewModel = new ProcBajasMasivasResultadoViewModel(TrabajadorService, trabajadoresSeleccionados
                                                                                           , datosBaja, fechaBaja, Conductor, this.CloseAction,parametro05);
            }
            // Sets Parametro05 on the concrete type once more, whichever way the view model was
            // built.
            if(popupViewModel is ProcBajasMasivasResultadoViewModel)
            {
                (popupViewModel as ProcBajasMasivasResultadoViewModel).Parametro05 = parametro05;
            }
            WindowManager.ShowWindow(popupViewModel);
        }

        /// <summary>
        /// The popup edits the ficha passed in place; that is how the termination data reaches
        /// ClickBajasMasivas.
        /// </summary>
        private IPopupBajasViewModel CrearViewModelPopupBajas(FichaDto ficha)
        {
            return  ContainerBootstrapper.Container.Resolve<IPopupBajasViewModel>(
            new ParameterOverride("ficha", ficha),
            new ParameterOverride("trabajadorService", TrabajadorService));
        }
        
        /// <summary>
        /// Same result rule as AbrirPopupVariaciones: it needs a true dialog result and Guardado.
        /// </summary>
        private bool AbrirPopupBajas(IPopupBajasViewModel popupViewModel)
        {
            var resultado = WindowManager.ShowDialog(popupViewModel);

            return (resultado.HasValue && resultado.Value && popupViewModel.Guardado);
        }

        public void ClickAntiguedad()
        {
            // Same guard as bajas: no list or no selection shows the warning and stops.
            if ((this.Trabajadores == null) || (this.Trabajadores.Where(t => t.IsSelected).Count() == 0))
            {
                DisplayMessagesHelper.ShowMessageBox(String.Empty, Resources.Labels.TrabajadoresError, MessageBoxImage.Exclamation);
                return;
            }

            // No input dialog here: the selected rows go straight to the result window, resolved
            // by container with a direct-constructor fallback.
            var trabajadoresSeleccionados = this.Trabajadores.Where(t => t.IsSelected).ToList();
            IProcCalculoAntiguedadResultadoViewModel popupViewModel;
            try
            {
                popupViewModel = ContainerBootstrapper.Container.Resolve<
                                                                            ProcCalculoAntiguedadResultadoViewModel>
                                                                    (new ParameterOverride("trabajadorService", TrabajadorService)
                                                                   , new ParameterOverride("trabajadores", trabajadoresSeleccionados)
                                                                   , new ParameterOverride("conductor", Conductor)
                                                                   , new ParameterOverride("closeAction", this.CloseAction));
            }
            catch (Exception)
            {
                popupViewModel = new ProcCalculoAntiguedadResultadoViewModel(TrabajadorService, trabajadoresSeleccionados
                                                                                            , Conductor, this.CloseAction);
            }
            WindowManager.ShowWindow(popupViewModel);
        }

        /// <summary>
        /// Runs the first option set, in the order variations, bajas, antiguedad. If more than one
        /// is set, the later ones are ignored; if none is set, nothing happens.
        /// </summary>
        public void ClickOperacionesMasivas()
        {
            if (OptionVariacionesMasivas)
                ClickVariacionesMasivas();
            else if (OptionBajasMasivas)
                ClickBajasMasivas();
            else if (OptionAntiguedad)
                ClickAntiguedad();
        }

        /// <summary>
        /// Two rows count as the same worker when their IdFichaReferida matches, whatever their
        /// other fields.
        /// </summary>
        protected override bool ContainTrabajador(ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            return trabajadores.Any(tr => tr.IdFichaReferida == t.IdFichaReferida);
        }

        /// <summary>
        /// Merges the ficha ids of t into the existing row with the same IdFichaReferida. For
        /// example, an existing [1,2] plus an incoming [2,3] gives [1,2,3]. It expects such a row
        /// to be present, because tra is used without a null check.
        /// </summary>
        protected override void SetFichas(TrabajadorListadoDto t)
        {
            var tra = this.Trabajadores.Where(tr => tr.IdFichaReferida == t.IdFichaReferida).FirstOrDefault();
            
            foreach (var ficha in t.IdsFichasReferidas)
            {
                tra.IdsFichasReferidas.Add(ficha);
            }
            
            tra.IdsFichasReferidas = tra.IdsFichasReferidas.Distinct().ToList();
        }

        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            // With VisualizarTrabajadoresConFechaDeBaja off, a worker stays only if FechaBaja is
            // null or not earlier than the current UTC instant. A termination dated earlier today
            // drops out, while one set for later stays listed.
            if (VisualizarTrabajadoresConFechaDeBaja)
                return base.ObtenerTrabajadores(centros).ToList();
            else
                return base.ObtenerTrabajadores(centros).Where(x => x.FechaBaja == null || x.FechaBaja >= DateTime.UtcNow).ToList();
        }
        #endregion
    }
}
