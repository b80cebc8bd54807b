/*
 * Runs the payroll calculation screen. The user picks a monthly period and a set of workers, and
 * can choose to recalculate existing payslips or to keep or skip the automatic income-tax
 * percentage. Save, Simular and CalculoHistoricoPagas share the same steps: they validate the
 * period and the selection, then resolve a result view model from the Unity container. The
 * selection and flags reach that view model as constructor parameter overrides, and the window
 * manager shows it. After a result window opens, a message is published through a shared event
 * aggregator. A second group of members opens video tutorials from a context menu list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

using Unity;
using Unity.Resolution;
using Unity.Injection;

using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Error;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;

using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.VideoTutorial;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
using DevExpress.Xpf.Bars;
using System.Windows.Controls;
using Ralrolio.Core.Presentation.Menu;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    [AccessPermissionRestriction("AccesoCalculoNominasPagas")]
    public class CalculoNominasPagasViewModel :
        FiltroGridEmpresaCentroGridTrabajadorViewModel,
        IHandle<CalculoNominaDtoMessage>
        
    {
        #region Propiedades

        /// <summary>
        /// Static, so every instance of this view model shares one aggregator, resolved from the
        /// container on first use through EventAggregator.
        /// </summary>
        private static IEventAggregator eventAggregator;
        private INominasService service;

        /// <summary>
        /// Sent as the repetirCalculo override only by Save; Simular and CalculoHistoricoPagas
        /// always pass true instead.
        /// </summary>
        private bool repetirCalculoSiExiste;
        /// <summary>
        /// Like the next two flags, this is passed to the result view model only by Save; the
        /// simulation and history windows never receive it.
        /// </summary>
        private bool repetirCalculoSiExistePagaExtra;
        /// <summary>
        /// Changing this switches TipoCargaTrabajadores and reloads the worker list, so it controls
        /// which workers the grid offers.
        /// </summary>
        private bool mostrarTrabajadoresFiniquito;
        private bool hastaCheck;
        private bool noCalcularPorcentajeIRPFAutomatico;
        private bool mantenerPorcentajeIRPFCalculado;
        /// <summary>
        /// Entries for the video tutorial menu; filled once in the constructor with a single
        /// localized title.
        /// </summary>
        private IList<ContextMenuOption> videoItems;

        IWindowManager WindowManager { get; set; }

        #endregion Propiedades

        #region Constructores

        /// <summary>
        /// Sets the default worker load type before anything reloads the list, so the first load
        /// uses plain workers until MostrarTrabajadoresFiniquito is turned on.
        /// </summary>
        public CalculoNominasPagasViewModel(INominasService service,
            IWindowManager windowManager,
            IListadoService listadoService)
            : base(listadoService)
        {
            MostrarNumeroFicha = true;

            this.service = service;
            WindowManager = windowManager;
            TipoCargaTrabajadores = TipoCargaTrabajadores.Trabajadores;

            InitializeVideoItems();
        }
        /// <summary>
        /// The getter always returns the localized screen label, so a value stored through the
        /// setter is written to the base class but never read back here.
        /// </summary>
        public override string DisplayName
        {

            get
            {
                return Labels.CalculoNominasPagas;
            }
            set
            {
                base.DisplayName = value;
            }
        }

        /// <summary>
        /// Resolved lazily on first access and cached in the static field, so later calls reuse the
        /// same instance.
        /// </summary>
        public static IEventAggregator EventAggregator
        {
            get
            {
                if (eventAggregator == null)
                    eventAggregator = ContainerBootstrapper.Resolve<IEventAggregator>();

                return eventAggregator;
            }
        }
        #endregion Constructores

        #region Propiedades
        public override DateTime PeriodoInicial
        {
            get { return base.PeriodoInicial; }
            // Writes the backing fields directly, not the properties. For that reason PeriodoFinal
            // must be notified by hand, or bindings to the end date would keep showing the old
            // value.
            set
            {
                // Snaps the chosen date to its month through the StartOfMonth and EndOfMonth
                // extensions, so any day the user picks selects the whole month.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();

                NotifyOfPropertyChange("PeriodoInicial");
                NotifyOfPropertyChange(() => PeriodoFinal);

                // Reloads companies on a background task without waiting for it, so the setter
                // returns before the company list has been refreshed.
                System.Threading.Tasks.Task.Factory.StartNew(() => { LoadEmpresas(); });
            }
        }
        /// <summary>
        /// When false, every calculation action overwrites PeriodoFinal with the last day of
        /// PeriodoInicial's month at 23:59:59. A user-chosen end date only takes effect when this
        /// is true.
        /// </summary>
        public bool HastaCheck
        {
            get { return hastaCheck; }
            set
            {
                hastaCheck = value;
                NotifyOfPropertyChange("HastaCheck");
            }
        }
        public bool RepetirCalculoSiExiste
        {
            get { return repetirCalculoSiExiste; }
            set
            {
                repetirCalculoSiExiste = value;
                NotifyOfPropertyChange("RepetirCalculoSiExiste");
            }
        }
        public bool RepetirCalculoSiExistePagaExtra
        {
            get { return repetirCalculoSiExistePagaExtra; }
            set
            {
                repetirCalculoSiExistePagaExtra = value;
                NotifyOfPropertyChange("RepetirCalculoSiExistePagaExtra");
            }
        }
        public bool NoCalcularPorcentajeIRPFAutomatico
        {
            get { return noCalcularPorcentajeIRPFAutomatico; }
            set
            {
                noCalcularPorcentajeIRPFAutomatico = value;
                NotifyOfPropertyChange("NoCalcularPorcentajeIRPFAutomatico");
            }
        }
        public bool MantenerPorcentajeIRPFCalculado
        {
            get { return mantenerPorcentajeIRPFCalculado; }
            set
            {
                mantenerPorcentajeIRPFCalculado = value;
                NotifyOfPropertyChange("MantenerPorcentajeIRPFCalculado");
            }
        }
        public bool MostrarTrabajadoresFiniquito
        {
            get { return mostrarTrabajadoresFiniquito; }
            set
            {
                // Acts only on a real change, so setting the same value again does not trigger a
                // second worker reload.
                if (mostrarTrabajadoresFiniquito != value)
                {
                    mostrarTrabajadoresFiniquito = value;
                    NotifyOfPropertyChange("MostrarTrabajadoresFiniquito");
                    if (mostrarTrabajadoresFiniquito)
                    {
                        TipoCargaTrabajadores = TipoCargaTrabajadores.TrabajadoresCalculoFiniquito;
                    }
                    else
                    {
                        TipoCargaTrabajadores = TipoCargaTrabajadores.Trabajadores;
                    }

                    UpdateTrabajadores();
                }
            }
        }

        /// <summary>
        /// Two entries count as the same worker when they share IdFichaReferida, even if the other
        /// fields differ.
        /// </summary>
        protected override bool ContainTrabajador(System.Collections.ObjectModel.ObservableCollection<TrabajadorListadoDto> trabajadores, TrabajadorListadoDto t)
        {
            return trabajadores.Any(tr => tr.IdFichaReferida == t.IdFichaReferida);
        }

        /// <summary>
        /// Merges an incoming entry into the existing one with the same IdFichaReferida. It appends
        /// the incoming ids and then removes duplicates, so existing ids {1,2} plus incoming {2,3}
        /// end as {1,2,3}.
        /// </summary>
        protected override void SetFichas(TrabajadorListadoDto t)
        {
            TrabajadorListadoDto tr = this.Trabajadores.Where(tra => tra.IdFichaReferida == t.IdFichaReferida)
                .FirstOrDefault();
            foreach (var id in t.IdsFichasReferidas) tr.IdsFichasReferidas.Add(id);
            // Distinct builds a new list, so the entry ends up holding a fresh list rather than
            // the one it had before the merge.
            tr.IdsFichasReferidas = tr.IdsFichasReferidas.Distinct().ToList();
        }

        #endregion Propiedades

        #region Métodos

        /// <summary>
        /// Realiza el cálculo de las nóminas
        /// </summary>
        public override void Save()
        {
            // Example: for a 30-day month this sets PeriodoFinal to day 30 at 23:59:59 of
            // PeriodoInicial's month and year.
            if (!HastaCheck)
            {
                PeriodoFinal = new DateTime(PeriodoInicial.Year, PeriodoInicial.Month, DateTime.DaysInMonth(PeriodoInicial.Year, PeriodoInicial.Month), 23, 59, 59);
            }

            // Controlamos que el periodo sea correcto.
            if (PeriodoFinal < PeriodoInicial)
            {
                ErrorHandler.HandleError(Labels.PeriodoInicialMenorPeriodoFinal, null, true);
                return;
            }
            // Controlamos que haya trabajadores seleccionados.
            if (Trabajadores == null || Trabajadores.Where(t => t.IsSelected).Count() == 0)
            {
                ErrorHandler.HandleError(Dialogs.NoHasSeleccionadoTrabajadores, null, true);
                return;
            }

            #region Cálculo trabajadores seleccionados

            // Snapshot of the selection taken now, so later changes to the grid do not alter what
            // the opened window calculates.
            var trabajadoresSeleccionados = Trabajadores.Where(t => t.IsSelected).ToList();

            // Unity matches each ParameterOverride by constructor parameter name, so these strings
            // must stay equal to the parameter names of the resolved view model. The null for
            // fichaSalariosTramitacion goes through InjectionParameter<FichaDto> so the parameter
            // gets a null of that type.
            ResolverOverride[] resolvers = new ResolverOverride[]{
                new ParameterOverride("trabajadores",trabajadoresSeleccionados),
                new ParameterOverride("fechaInicio",PeriodoInicial),
                new ParameterOverride("fechaFin",PeriodoFinal),
                new ParameterOverride("repetirCalculo", RepetirCalculoSiExiste),
                new ParameterOverride("repetirCalculoPagaExtra", RepetirCalculoSiExistePagaExtra),
                new ParameterOverride("noCalcularPorcentajeIRPF", NoCalcularPorcentajeIRPFAutomatico),
                new ParameterOverride("mantenerPorcentajeIRPFCalculado", MantenerPorcentajeIRPFCalculado),
                new ParameterOverride("fichaSalariosTramitacion",new InjectionParameter<FichaDto>(null)),
            };

            // If an earlier result window exists and its MostrarResultados is false, Save returns
            // silently. No new window opens and no message is published.
            if (ResultadoCalculoNominasViewModel != null
                && !ResultadoCalculoNominasViewModel.MostrarResultados)
                return;

            // Resolving with the overrides builds the result view model from the current
            // selection, period and flags. The reference is kept so the next Save can run the
            // check above.
            ResultadoCalculoNominasViewModel = ContainerBootstrapper.Container.Resolve<IResultadoCalculoNominasViewModel>(resolvers);
            ResultadoCalculoNominasViewModel.DisplayName = ResourceProviderFactory.TranslateDialogLabel("ResultadosCalculoNomina");
            WindowManager.ShowWindow(ResultadoCalculoNominasViewModel);

            #endregion Cálculo trabajadores seleccionados

            // Runs only after a window has been shown. Every return above skips it.
            SendCalculoNominaMessage();
        }

        /// <summary>
        /// Last calculation window opened by Save; stays null until the first successful Save.
        /// </summary>
        private IResultadoCalculoNominasViewModel ResultadoCalculoNominasViewModel { get; set; }

        /// <summary>
        /// Last simulation window opened by Simular; kept apart from the calculation window, so
        /// each action checks only its own previous window.
        /// </summary>
        private IResultadoSimulacionNominasViewModel ResultadoSimulacionNominasViewModel { get; set; }

        /// <summary>
        /// Realiza la simulación del cálculo de las nóminas
        /// </summary>
        public void Simular()
        {
            if (!HastaCheck)
            {
                PeriodoFinal = new DateTime(PeriodoInicial.Year, PeriodoInicial.Month, DateTime.DaysInMonth(PeriodoInicial.Year, PeriodoInicial.Month), 23, 59, 59);
            }

            // Controlamos que el periodo sea correcto.
            if (PeriodoFinal < PeriodoInicial)
            {
                ErrorHandler.HandleError(Labels.PeriodoInicialMenorPeriodoFinal, null, true);
                return;
            }
            // Controlamos que haya trabajadores seleccionados.
            if (Trabajadores == null || Trabajadores.Where(t => t.IsSelected).Count() == 0)
            {
                ErrorHandler.HandleError(Dialogs.NoHasSeleccionadoTrabajadores, null, true);
                return;
            }

            #region Cálculo trabajadores seleccionados

            var trabajadoresSeleccionados = Trabajadores.Where(t => t.IsSelected).ToList();
                ResolverOverride[] resolvers = new ResolverOverride[]{
                    new ParameterOverride("trabajadores",trabajadoresSeleccionados),
                    new ParameterOverride("fechaInicio",PeriodoInicial),
                    new ParameterOverride("fechaFin",PeriodoFinal),
                    new ParameterOverride("repetirCalculo", true),
                    new ParameterOverride("fichaSalariosTramitacion",new InjectionParameter<FichaDto>(null)),
                };

                // Same guard as in Save, but it looks at the previous simulation window.
                if (ResultadoSimulacionNominasViewModel != null
                    && !ResultadoSimulacionNominasViewModel.MostrarResultados)
                    return;

                ResultadoSimulacionNominasViewModel = ContainerBootstrapper.Container.Resolve<IResultadoSimulacionNominasViewModel>(resolvers);
                ResultadoSimulacionNominasViewModel.DisplayName = Labels.ResultadosSimulacionNomina;
                WindowManager.ShowWindow(ResultadoSimulacionNominasViewModel);

                #endregion Cálculo trabajadores seleccionados

                SendCalculoNominaMessage();
            }

        /// <summary>
        /// The message carries a null payload and is published on the UI thread through the shared
        /// aggregator.
        /// </summary>
        private void SendCalculoNominaMessage()
        {
            var message = new CalculoNominaDtoMessage(null);
            EventAggregator.PublishOnUIThread(message);
        }

        #endregion Métodos

        #region CalculoNominasPagasViewModel
        /// <summary>
        /// Opens the same simulation view model as Simular, with a fixed title. It keeps no
        /// reference and has no guard, so each call opens another window.
        /// </summary>
        public void CalculoHistoricoPagas()
        {
            if (!HastaCheck)
            {
                PeriodoFinal = new DateTime(PeriodoInicial.Year, PeriodoInicial.Month,
                    DateTime.DaysInMonth(PeriodoInicial.Year, PeriodoInicial.Month), 23, 59, 59);
            }

            // Controlamos que el periodo sea correcto.
            if (PeriodoFinal < PeriodoInicial)
            {
                ErrorHandler.HandleError(Labels.PeriodoInicialMenorPeriodoFinal, null, true);
                return;
            }
            // Controlamos que haya trabajadores seleccionados.
            if (Trabajadores == null || Trabajadores.Where(t => t.IsSelected).Count() == 0)
            {
                ErrorHandler.HandleError(Dialogs.NoHasSeleccionadoTrabajadores, null, true);
                return;
            }

            #region Cálculo trabajadores seleccionados

            var trabajadoresSeleccionados = Trabajadores.Where(t => t.IsSelected).ToList();

            ResolverOverride[] resolvers = new ResolverOverride[]{
            new ParameterOverride("trabajadores",trabajadoresSeleccionados),
            new ParameterOverride("fechaInicio",PeriodoInicial),
            new ParameterOverride("fechaFin",PeriodoFinal),
            new ParameterOverride("repetirCalculo", true),
            new ParameterOverride("fichaSalariosTramitacion",new InjectionParameter<FichaDto>(null)),
        };

           var resultadoSimulacionNomina = ContainerBootstrapper.Container.Resolve<IResultadoSimulacionNominasViewModel>(resolvers);
            resultadoSimulacionNomina.DisplayName = "Historico de pagas";
           WindowManager.ShowWindow(resultadoSimulacionNomina);

           #endregion Cálculo trabajadores seleccionados

           SendCalculoNominaMessage();

        }
        #endregion CalculoNominasPagasViewModel

        #region Videos
        /// <summary>
        /// Raises a change notification only when a different list instance is assigned.
        /// </summary>
        public IList<ContextMenuOption> VideoItems
        {
            get { return videoItems; }
            set
            {
                if (value != videoItems)
                {
                    videoItems = value;
                    NotifyOfPropertyChange("VideoItems");
                }
            }
        }

        private void InitializeVideoItems()
        {
            VideoItems = new List<ContextMenuOption>{
                new ContextMenuOption{Title =ResourceProviderFactory.TranslateLabel("CalculoDeNominas")},
            };
        }


        /// <summary>
        /// Opens the first menu entry's title. With an empty or null list it does nothing.
        /// </summary>
        public void Video()
        {
            if (VideoItems != null && VideoItems.Count > 0)
            {
                OpenVideoTutorial(VideoItems.First().Title);
            }
        }

        /// <summary>
        /// Expects the popup container whose content is the video ListView. An argument of another
        /// type makes the cast throw rather than fail the null checks.
        /// </summary>
        public void VideoItem(object o)
        {
            if ((o != null) && ((PopupControlContainer)o != null) && ((PopupControlContainer)o).Content != null
                && ((ListView)((PopupControlContainer)o).Content != null) && ((ListView)((PopupControlContainer)o).Content).SelectedItem != null)
            {
                ContextMenuOption item = ((ListView)((PopupControlContainer)o).Content).SelectedItem as ContextMenuOption;
                if (item != null && !string.IsNullOrEmpty(item.Title))
                {
                    OpenVideoTutorial(item.Title);

                    ((ListView)((PopupControlContainer)o).Content).SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Reuses the screen the conductor holds under the key VideoTutorialViewModel when there is
        /// one. Otherwise it resolves a docking screen registered under that type's name. In both
        /// cases the title is set before AbrirLink is called.
        /// </summary>
        public void OpenVideoTutorial(string title)
        {
            IScreen screen = this.Conductor.GetScreenByKey("VideoTutorialViewModel");
            VideoTutorialViewModel guidelineVM = null;

            if (screen == null)
            {
                guidelineVM = ContainerBootstrapper.Container.Resolve<DXDockingScreen>(typeof(VideoTutorialViewModel).Name)
                    as VideoTutorialViewModel;
                guidelineVM.DisplayName = title;

                //Abrimos el navegador en la url dada.
                guidelineVM.AbrirLink();
            }
            else
            {
                // If the screen stored under that key is not a VideoTutorialViewModel, the cast
                // yields null and nothing opens.
                guidelineVM = screen as VideoTutorialViewModel;
                if (guidelineVM != null)
                {
                    guidelineVM.DisplayName = title;

                    //Abrimos el navegador en la url dada.
                    guidelineVM.AbrirLink();
                }
            }
        }

        #endregion Videos
    }
}
