/*
 * Drives a WPF screen that creates social security affiliation movements for the workers a user
 * selects in a company, work-centre and worker grid. The user picks a period, a descriptive
 * movement type and, for some types, an agreement or an ERE type; each of these choices reloads or
 * reshapes the lists the inherited grid shows. On processing, Validate runs first, then
 * RunProcesar loops over the selected workers. For each worker, GenerarMovimientoAfiliacion turns
 * the descriptive type into a service call with its own arguments. Each movement that comes back
 * is published on the event aggregator, and a final message box reports whether any were created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Caliburn.Micro;
using global::Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using global::Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using global::Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using global::Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using global::Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using global::Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using global::Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using global::Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using global::Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Modales;
using DevExpress.Xpf.Core;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    [AccessPermissionRestriction("AccesoGeneracionMovimientosAFI")]
    public class GeneracionMovimientosDeAfiliacionViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel,
        IGeneracionMovimientosDeAfiliacionViewModel
    {
        #region Variables
        /// <summary>
        /// Matched against payslip salary concept codes in its string form, "36", because those
        /// codes are strings.
        /// </summary>
        private const int CodigoConceptoHorasExtraordinarias = 36;

        private TipoEREEnum tipoERE;
        private DateTime? fechaProrrogaERE;
        /// <summary>
        /// Starts as COSTE_SS_INCLUIR_COMPLEMENTARIA, set directly by InitializeChild rather than
        /// through the property setter.
        /// </summary>
        private TipoMovimientoAfiliacionDescriptivoEnum tipoMovimientoAfiliacion;
        private ConvenioSeguridadSocialDto convenioSeguridadSocial;
        private string nombreConvenio;
        /// <summary>
        /// Wraps ConvenioService and answers the agreement searches made in
        /// BuscarConvenioPorPantalla.
        /// </summary>
        private ConveniosData conveniosData;
        #endregion

        #region Constructors

        /// <summary>
        /// Dependencies are injected; only the listing service goes to the base class, and the rest
        /// are kept in properties used by the generation and search code.
        /// </summary>
        public GeneracionMovimientosDeAfiliacionViewModel(IEventAggregator eventAggregator,
            IRalrolioAuthenticationProvider ralrolioAuthenticationProvider,
            IListadoService listadoService,
            IMovimientoAfiliacionService generacionMovimientoAfiliacionService,
            INominasService nominasService,
            IConvenioService convenioService) : base(listadoService)
        {
            // The record number column starts visible; TipoMovimientoAfiliacion hides it again for
            // the three types that do not use it.
            MostrarNumeroFicha = true;
            EventAggregator = eventAggregator;
            RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            NominasService = nominasService;
            GeneracionMovimientoAfiliacionService = generacionMovimientoAfiliacionService;
            ConvenioService = convenioService;
            // Must follow the ConvenioService assignment, because the helper is built from that
            // service.
            ConveniosData = new ConveniosData(ConvenioService);
            // Runs last so the default movement type is in place before the base initialisation
            // loads any data.
            InitializeChild();
        }

        #endregion

        #region Properties

        public INominasService NominasService { get; set; }
        public IMovimientoAfiliacionService GeneracionMovimientoAfiliacionService { get; set; }
        /// <summary>
        /// Setting any day snaps the period to whole months, so the movement and worker queries
        /// always cover full months.
        /// </summary>
        public override DateTime PeriodoInicial
        {
            get { return base.PeriodoInicial; }
            set
            {
                // Writes the inherited backing fields directly, so both bounds change before
                // either notification fires. For example, setting a day in mid-March makes the
                // start the beginning of March and the end the end of March.
                periodoInicial = value.StartOfMonth();
                periodoFinal = value.EndOfMonth();
                NotifyOfPropertyChange(() => PeriodoInicial);
                NotifyOfPropertyChange(() => PeriodoFinal);
                // The company reload runs on a task-pool thread, so the setter returns without
                // waiting for it.
                System.Threading.Tasks.Task.Factory.StartNew(() => { this.LoadEmpresas(); });
            }
        }

        public IConvenioService ConvenioService { get; set; }
        /// <summary>
        /// Rebuilt on every read from the translated names of the enum, for the ERE type selector.
        /// </summary>
        public Dictionary<TipoEREEnum, string> TiposERE => EnumExtensions.GetTranslatedValues<TipoEREEnum>();

        /// <summary>
        /// Changing the ERE type also resets the extension date. For the three extension types it
        /// defaults to the first day of the period; for any other type it is cleared. That way,
        /// only extension types ever send a date to ERE_PARCIAL_TEMPORAL.
        /// </summary>
        public TipoEREEnum TipoERE
        {
            get { return tipoERE; }
            set
            {
                if (value != tipoERE)
                {
                    tipoERE = value;
                    NotifyOfPropertyChange(() => TipoERE);
                    // IsProrrogaERE reads TipoERE, so it is notified and tested only after the
                    // field has been updated.
                    NotifyOfPropertyChange(() => IsProrrogaERE);
                    if (IsProrrogaERE)
                    {
                        FechaProrrogaERE = PeriodoInicial;
                    }
                    else
                    {
                        FechaProrrogaERE = null;
                    }
                }
            }
        }

        public DateTime? FechaProrrogaERE
        {
            get { return fechaProrrogaERE.ValueOrNull(); }
            set
            {
                if (value != fechaProrrogaERE)
                {
                    fechaProrrogaERE = value;
                    NotifyOfPropertyChange(() => FechaProrrogaERE);
                }
            }
        }

        /// <summary>
        /// True only for the two COVID-crisis types and Fuerza_Mayor; it both sets FechaProrrogaERE
        /// and enables its input.
        /// </summary>
        public bool IsProrrogaERE => TipoERE == TipoEREEnum.Derivado_crisis_COVID ||
                                     TipoERE == TipoEREEnum.Derivado_crisis_COVID_sin_ingreso_minimo_vital ||
                                     TipoERE == TipoEREEnum.Fuerza_Mayor;

        public Dictionary<TipoMovimientoAfiliacionDescriptivoEnum, string> TiposMovimientoAfiliacion => EnumExtensions.GetTranslatedValues<TipoMovimientoAfiliacionDescriptivoEnum>();
       
        /// <summary>
        /// The movement type changes the workers the base grid lists, because ObtenerTrabajadores
        /// sends it to the listing service. That is why companies are reloaded on every change.
        /// </summary>
        public TipoMovimientoAfiliacionDescriptivoEnum TipoMovimientoAfiliacion
        {
            get { return tipoMovimientoAfiliacion; }
            set
            {
                if (value != tipoMovimientoAfiliacion)
                {
                    tipoMovimientoAfiliacion = value;
                    NotifyOfPropertyChange(() => TipoMovimientoAfiliacion);

                    // Unlike the PeriodoInicial setter, this reload runs synchronously on the
                    // calling thread.
                    LoadEmpresas();

                    switch (value)
                    {
                        // These three types work without the record number. The column is hidden
                        // and the workers are always reloaded.
                        case TipoMovimientoAfiliacionDescriptivoEnum.PTC_A_FIJA:
                        case TipoMovimientoAfiliacionDescriptivoEnum.TEST_CALCULO_DEFINITIVO_APORTACIONES_PLANES_PENSIONES:
                        case TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_PLANES_PENSIONES_E_INDIVIDUAL:
                            MostrarNumeroFicha = false;
                            UpdateTrabajadores();
                            break;
                        default:
                            // For other types the workers are reloaded only when the column was
                            // hidden, which is the one case where the grid contents change.
                            if (!MostrarNumeroFicha)
                            {
                                MostrarNumeroFicha = true;
                                UpdateTrabajadores();
                            }
                            break;
                    }
                    // Both visibility properties depend only on the movement type, so they are
                    // refreshed after every change of it.
                    NotifyOfPropertyChange(() => VisibilityConvenioSeguridadSocial);
                    NotifyOfPropertyChange(() => VisibilityTiposERE);
                }
            }
        }

        /// <summary>
        /// Shows the agreement picker only for the two CONV_SEG_SOCIAL types. Validate and
        /// GenerarMovimientoAfiliacion require an agreement for exactly these two.
        /// </summary>
        public Visibility VisibilityConvenioSeguridadSocial
        {
            get
            {
                if (TipoMovimientoAfiliacion != TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_COMPLEMENTARIA_CONV_SEG_SOCIAL &&
                    TipoMovimientoAfiliacion != TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_INCLUIR_COMPLEMENTARIA_CONV_SEG_SOCIAL)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the ERE type and extension date inputs only for ERE_PARCIAL_TEMPORAL_ESTIM, the
        /// one branch that sends TipoERE and FechaProrrogaERE to the service.
        /// </summary>
        public Visibility VisibilityTiposERE
        {
            get
            {
                if (TipoMovimientoAfiliacion != TipoMovimientoAfiliacionDescriptivoEnum.ERE_PARCIAL_TEMPORAL_ESTIM)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public ConvenioSeguridadSocialDto ConvenioSeguridadSocial
        {
            get => convenioSeguridadSocial;
            set
            {
                if (convenioSeguridadSocial != value)
                {
                    convenioSeguridadSocial = value;
                    NotifyOfPropertyChange(() => ConvenioSeguridadSocial);
                }
            }
        }

        /// <summary>
        /// The setter ignores the value it receives and rebuilds the name from
        /// ConvenioSeguridadSocial, or uses an empty string when none is chosen.
        /// BuscarConvenioPorPantalla assigns string.Empty just to trigger that rebuild.
        /// </summary>
        public string NombreConvenio
        {
            get => nombreConvenio;
            set
            {
                nombreConvenio = ConvenioSeguridadSocial == null ? string.Empty : ConvenioSeguridadSocial == null ? string.Empty : ConvenioSeguridadSocial.ToString();
                NotifyOfPropertyChange(() => NombreConvenio);
            }
        }

        #endregion


        #region Properties       
        private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        public IEventAggregator EventAggregator { get; set; }
        public ConveniosData ConveniosData
        {
            get => conveniosData;
            set
            {
                conveniosData = value;
                NotifyOfPropertyChange(() => ConveniosData);
            }
        }
        #endregion

        #region Methods
        protected override void Initialize()
        {

        }

        protected override void InitializeChild()
        {
            // Valores por defecto
            tipoMovimientoAfiliacion = TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_INCLUIR_COMPLEMENTARIA;

            base.Initialize();
        }

        /// <summary>
        /// Called by the base class to fill the worker grid for the chosen centres; the query is
        /// limited by the whole period and by the current movement type.
        /// </summary>
        protected override IList<TrabajadorListadoDto> ObtenerTrabajadores(List<CentroListadoDto> centros)
        {
            // PeriodoFinal.Value needs an end date; the PeriodoInicial setter always sets one.
            return ListadoService.GetTrabajadores(centros, PeriodoInicial, PeriodoFinal.Value, TipoMovimientoAfiliacion);
        }

        /// <summary>
        /// Bound to the lost-focus event of the agreement search box, so the event source must be a
        /// TextBox or the cast throws.
        /// </summary>
        public void LostFocusConvenioBusqueda(RoutedEventArgs e)
        {
            string busqueda = ((TextBox)e.OriginalSource).Text;
            if (!string.IsNullOrEmpty(busqueda))
            {
                // Searches only when the typed text differs from the name of the current
                // agreement. Leaving the box with the name of the chosen agreement unchanged keeps
                // the selection without a lookup.
                if (ConvenioSeguridadSocial == null || ConvenioSeguridadSocial.ToString().CompareTo(busqueda) != 0)
                {
                    BuscarConvenioPorPantalla(busqueda);
                }

            }
            else if (string.IsNullOrEmpty(busqueda))
            {
                // Clearing the box removes the selected agreement.
                ConvenioSeguridadSocial = null;
            }
        }

        /// <summary>
        /// The button search sends empty text to the agreement lookup, with the same handling of
        /// zero, one or several results.
        /// </summary>
        public void ClickConvenio()
        {
            BuscarConvenioPorPantalla(string.Empty);
        }

        /// <summary>
        /// Settles the selected agreement from the number of matches. With none, an information box
        /// appears and the selection is cleared. With exactly one, it is taken without asking. With
        /// several, a modal list opens with the current agreement preselected.
        /// </summary>
        private void BuscarConvenioPorPantalla(string busqueda)
        {
            var convenios = ConveniosData.BuscarConveniosSeguridadSocialDto(busqueda);
            if (convenios.Count == 0)
            {
                DXMessageBox.Show(Labels.BusquedaSinResultados, "", MessageBoxButton.OK, MessageBoxImage.Information);

                ConvenioSeguridadSocial = null;
            }
            else if (convenios.Count == 1)
            {
                ConvenioSeguridadSocial = convenios[0];
            }
            else
            {
                var model = new ListConvenioSegSocBusquedaViewModel(EventAggregator, convenios, ConvenioSeguridadSocial != null ? ConvenioSeguridadSocial : null);

                // The window manager is resolved from the Unity container at the moment of use
                // rather than injected.
                var windowManager = ContainerBootstrapper.Resolve<IWindowManager>();

                windowManager.ShowDialog(model);

                // A cancelled dialog, or one accepted with nothing chosen, clears the selection
                // instead of keeping the previous agreement.
                if (model.Accepted && model.SelectedConvenio != null)
                {
                    ConvenioSeguridadSocial = model.SelectedConvenio;
                }
                else
                {
                    ConvenioSeguridadSocial = null;
                }
            }
            // Refreshes the displayed name after every path above, including the ones that clear
            // the selection.
            NombreConvenio = string.Empty;
        }

        /// <summary>
        /// Fails, after showing a message, when the worker list is null or has no selected rows. It
        /// also fails when one of the two agreement movement types has no agreement chosen. No
        /// other input is checked here.
        /// </summary>
        public override bool Validate()
        {
            if (Trabajadores == null || Trabajadores.Where(item => item.IsSelected).Count() == 0)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.TrabajadoresError);
                return false;
            }
            if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_COMPLEMENTARIA_CONV_SEG_SOCIAL ||
                TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_INCLUIR_COMPLEMENTARIA_CONV_SEG_SOCIAL)
            {
                if (ConvenioSeguridadSocial == null)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.SeleccionConvenioColectivo);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Processing runs only after validation passes, and goes through the base loading wrapper
        /// with a full splash lock.
        /// </summary>
        public void ClickProcesar()
        {
            #region Validaciones
            if (!Validate())
                return;
            #endregion

            RunWithLoading(RunProcesar, SplashScreenLock.Full);
        }

        /// <summary>
        /// Generates movements for the selected workers one at a time and restores the loading text
        /// afterwards. result keeps only the last movement that was not null, so success is
        /// reported when at least one worker produced a movement, and failure when none did.
        /// </summary>
        void RunProcesar()
        {
            AFIDto result = null;
            var initContent = LoadingContenido;
            // ToList takes a snapshot of the selected rows, so selection changes during processing
            // do not affect the loop.
            foreach (var trabajadorListado in Trabajadores.Where(item => item.IsSelected).ToList())
            {
                // The progress text is set through the application dispatcher so the bound loading
                // label changes on the UI thread; the returned string is not used.
                System.Windows.Application.Current.Dispatcher.Invoke((Func<string>)delegate
                {
                    return LoadingContenido =
                        $"{Labels.Empresa} {trabajadorListado.NombreEmpresa} - {Labels.Trabajador} {trabajadorListado.NombreTrabajador}";
                });

                // A null result means this worker was skipped, for example because a needed
                // variation was missing; the next worker still runs.
                var resultadoTrabajador = GenerarMovimientoAfiliacion(trabajadorListado);
                if (resultadoTrabajador != null)
                {
                    SendAFIMessage(resultadoTrabajador);
                    result = resultadoTrabajador;
                }
            }

            LoadingContenido = initContent;

            if (result != null)
            {
                DisplayMessagesHelper.ShowMessageBox(Labels.MovimientosDeAfiliacion, Labels.GeneradoCorrectamenteMovimientosAfiliacion);
            }
            else
            {
                DisplayMessagesHelper.ShowMessageBox(Labels.MovimientosDeAfiliacion, Labels.NoGeneradoMovimientosAfiliacion);
            }
        }

        /// <summary>
        /// Maps the descriptive movement type to a service movement type plus extra arguments and
        /// makes the create call for one worker. It returns null for types no branch handles and
        /// for branches whose preconditions the worker does not meet. Where one worker gets several
        /// movements, only the last one is returned.
        /// </summary>
        private AFIDto GenerarMovimientoAfiliacion(TrabajadorListadoDto trabajadorListado)
        {
            AFIDto result = null;
         
            // Each branch calls the same service method. Trailing arguments are left out or set to
            // null positionally, so a maintainer adding a branch must keep the argument order.
            if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_INCLUIR_COMPLEMENTARIA)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.INCLUIR_COMPLEMENTARIA);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_HORAS_EXTRAS_FUERZA_MAYOR_DET)
            {
                // The overtime hours start from the worker's collective variation and are then
                // replaced by the settlement payslip's overtime concept if there is one. For
                // example, a variation of 4 and a settlement concept with quantity 6 sends 6.
                decimal? horasExtras = null;
                // Payslips are read from the worker's start date to their end date, so FechaAlta
                // and FechaBaja must both have values; reading .Value on an empty nullable throws.
                var nominas = NominasService.ObtenerNominasDelPeriodo(trabajadorListado.FechaAlta.Value.StartOfDay(), trabajadorListado.FechaBaja.Value.EndOfDay(), trabajadorListado.Id);

                var variacionHECollectiva = trabajadorListado.Variaciones.OfType<VariacionDiaYHoraDto>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.HORAS_EXTRAORDINARIAS_EN_FUERZA_MAYOR).FirstOrDefault();
                if (variacionHECollectiva != null)
                {
                    horasExtras = variacionHECollectiva.TotalDias;
                }

                if (nominas != null)
                {
                    // Only the first payslip in the list that has a settlement receipt is checked.
                    var nominaFiniquito = nominas.Where(x => x.ReciboFiniquito != null).FirstOrDefault();
                    if(nominaFiniquito != null)
                    {
                        if(nominaFiniquito.ReciboFiniquito.ConceptosSalariales.Any(x => x.Codigo == CodigoConceptoHorasExtraordinarias.ToString()))
                        {
                            var horaExtraSalarial = nominaFiniquito.ReciboFiniquito.ConceptosSalariales.Where(x => x.Codigo == CodigoConceptoHorasExtraordinarias.ToString()).FirstOrDefault();
                            if (horaExtraSalarial != null)
                            {
                                horasExtras = horaExtraSalarial.Cantidad;
                            }
                        }
                    }
                }

                // horasExtras may still be null if there is neither a variation nor a settlement
                // concept; the service is called anyway.
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.COSTE_SS_HORAS_EXTRAS_FUERZA_MAYOR_DET, null, null, null, null, horasExtras);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.TEST_CALCULO_DEFINITIVO_APORTACIONES_PLANES_PENSIONES)
            {
                // The pension test reads only the payslips of the month of PeriodoInicial.
                var nominas = NominasService.ObtenerNominasDelPeriodo(PeriodoInicial.StartOfMonth(), PeriodoInicial.EndOfMonth(), trabajadorListado.Id);

                if (nominas != null)
                {
                    // Plans are grouped by managing entity, and each entity with a positive total
                    // gets its own movement.
                    foreach (var planPension in trabajadorListado.PlanesPension.GroupBy(x => x.EntidadGestora).ToDictionary(x => x.Key, x => x.ToList()))
                    {
                        decimal aportacionEmpresarial = 0m;
                        foreach (var plan in planPension.Value)
                        {
                            // For each plan, adds the accruals of salary concepts whose code
                            // matches one of the plan's employer contribution concepts. Only
                            // payslips with at least one bracket where BCCSinPPE > 0 count. For
                            // example, plan A matching a concept that accrued 50 and plan B
                            // matching one that accrued 30 give the entity 80.
                            aportacionEmpresarial += nominas.Where(x => x.Tramos != null && x.Tramos.Any(y => y.BCCSinPPE > 0m)).SelectMany(x => x.Conceptos.OfType<ConceptoSalarialNominaDto>()).Where(x => plan.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && x.Codigo == z.CodigoConceptoSalarial)).Sum(x => x.Devengo);
                        }

                        // Entities whose employer contributions add up to zero or less are
                        // skipped, so a worker with no matching accruals returns null.
                        if (aportacionEmpresarial > 0)
                            result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.TEST_CALCULO_DEFINITIVO_APORTACIONES_PLANES_PENSIONES, PeriodoInicial, null, TipoSituacionAdicionalEnum.ReduccionCuotasContribuccionesEmpresarialesPPE, null, null, null, null, null, null, aportacionEmpresarial, planPension.Key);
                    }
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_PLANES_PENSIONES_E_INDIVIDUAL)
            {
                // Creates one movement per managing entity with no amount; a worker without
                // pension plans gets no movement and returns null.
                foreach (var planPension in trabajadorListado.PlanesPension.GroupBy(x => x.EntidadGestora).ToDictionary(x => x.Key, x => x.ToList()))
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.COSTE_SS_PLANES_PENSIONES_E_INDIVIDUAL, PeriodoInicial, null, TipoSituacionAdicionalEnum.ReduccionCuotasContribuccionesEmpresarialesPPE, null, null, null, null, null, null, null, planPension.Key);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.INCLUIR_TODOS)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.INCLUIR);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_FIJO_DISCONT_INCLUIR)
            {
                // Same service type as INCLUIR_TODOS, told apart only by the T41_32 value.
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.INCLUIR, null, T41Enum.T41_32);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.INCLUIR_Y_COTIZACION_COMPLEMENTARIA)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.INCLUIR_Y_COTIZACION_COMPLEMENTARIA);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.INCLUIR_SOLO_COTIZACION_COMPLEMENTARIA)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.INCLUIR_SOLO_COTIZACION_COMPLEMENTARIA);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.INCLUIR_INCLUIR_COTIZACION_COMPLEMENTARIA_ADICIONAL)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.INCLUIR_COTIZACION_COMPLEMENTARIA_ADICIONAL);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.PTC_A_FIJA)
            {
                // PTC_A_FIJA and ESTIMACION_PE both require the worker to have a
                // TARGETS_PARA_SUPERACION_PTC variation; without one no movement is created.
                if (trabajadorListado.Variaciones.OfType<VariacionDiaYHoraDto>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.TARGETS_PARA_SUPERACION_PTC).FirstOrDefault() != null)
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.COTIZACION_COMPLEMENTARIA_PERIODO, PeriodoInicial);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.ESTIMACION_PE)
            {
                if (trabajadorListado.Variaciones.OfType<VariacionDiaYHoraDto>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.TARGETS_PARA_SUPERACION_PTC).FirstOrDefault() != null)
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.ESTIMACION_PE, PeriodoInicial);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_FIJO_DISCONT_COMPLEMENTARIA)
            {
                // Reuses the COTIZACION_COMPLEMENTARIA_PERIODO movement of PTC_A_FIJA, with T41_00
                // added and gated on a fixed-discontinuous re-engagement variation instead.
                if (trabajadorListado.Variaciones.OfType<VariacionDiaYHoraDto>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.REENGANCHE_FIJO_DISCONTINUO).FirstOrDefault() != null)
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.COTIZACION_COMPLEMENTARIA_PERIODO, PeriodoInicial, T41Enum.T41_00);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.CORREGIR_Y_ACTUALIZAR_BASES_CC)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.CORREGIR_Y_ACTUALIZAR_BASES_CC, PeriodoInicial);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.ModificacionDeFechaRealDeAlta)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.CORREGIR_FECHA_ALTA, PeriodoInicial);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.AnulacionDeAltaPrevia)
            {
                // Both cancellation types send BORRAR; the final argument, Alta here and Baja
                // below, picks which earlier registration is removed.
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.BORRAR, null, null, null, null, null, null, null, null, TipoAltaBajaEnum.Alta);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.AnulacionDeBajaPrevia)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.BORRAR, null, null, null, null, null, null, null, null, TipoAltaBajaEnum.Baja);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_DETERMINACION_ASIGNACION_COLABORADORES)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.COSTE_SS_DETERMINACION_ASIGNACION_COLABORADORES, PeriodoInicial);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_COMPLEMENTARIA_CONV_SEG_SOCIAL || TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.COSTE_SS_INCLUIR_COMPLEMENTARIA_CONV_SEG_SOCIAL)
            {
                // The two descriptive agreement types map one-to-one onto service types of the
                // same names.
                TipoMovimientoAfiliacionEnum tipoMovAfiliacion = TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_COMPLEMENTARIA_CONV_SEG_SOCIAL ? TipoMovimientoAfiliacionEnum.REENGANCHE_COMPLEMENTARIA_CONV_SEG_SOCIAL : TipoMovimientoAfiliacionEnum.COSTE_SS_INCLUIR_COMPLEMENTARIA_CONV_SEG_SOCIAL;
                // Validate already requires an agreement for these types; if it is missing here,
                // no movement is created and the worker returns null.
                if (ConvenioSeguridadSocial != null)
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida,
                    tipoMovAfiliacion,
                    PeriodoInicial,
                    null, null, null, null,
                    ConvenioSeguridadSocial.Codigo, null, null);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.ERE_PARCIAL_TEMPORAL_ESTIM)
            {
                // Runs only for workers with a DIAS_ERE_PARCIAL variation. It sends the selected
                // ERE type and the extension date, which is null unless that type is an extension
                // type.
                if (trabajadorListado.Variaciones.OfType<VariacionDiaYHoraDto>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.DIAS_ERE_PARCIAL).FirstOrDefault() != null)
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.ERE_PARCIAL_TEMPORAL, PeriodoInicial,
                    null, null, null, null, null, TipoERE, FechaProrrogaERE);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_FUERZA_MAYOR_PRORROGADO)
            {
                // This branch and the ERTE-conclusion branch below also send ERE_PARCIAL_TEMPORAL.
                // Each is told apart by its own variation check and its T41 value, T41_01 or
                // T41_02.
                if (trabajadorListado.Variaciones.OfType<VariacionDiaYHoraDto>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.DIAS_FUERZA_MAYOR_PRORROGADO).FirstOrDefault() != null)
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.ERE_PARCIAL_TEMPORAL, PeriodoInicial,
                        T41Enum.T41_01);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_ERTE_CONCLUSION)
            {
                if (trabajadorListado.Variaciones.OfType<VariacionDiaYHoraDto>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.DIAS_ERTE_CONCLUSION).FirstOrDefault() != null)
                {
                    result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.ERE_PARCIAL_TEMPORAL, PeriodoInicial,
                        T41Enum.T41_02);
                }
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.AltaDeTrabajadorJonada)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.MA);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.FinDeTrabajoDelTrabajadorJonada)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.MB);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.ALTA_NS)
            {
                // Uses the end date when present and falls back to the start date, so a worker
                // with neither date makes .Value throw.
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.ALTA_NS, trabajadorListado.FechaBaja ?? trabajadorListado.FechaAlta.Value);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.DTFLD)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.DTFLD, PeriodoInicial);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.DTFNFD)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.DTFNFD, PeriodoInicial);
            }
            else if (TipoMovimientoAfiliacion == TipoMovimientoAfiliacionDescriptivoEnum.REENGANCHE_FIJO_DISCONTINUO_SIN_COMPLEMENTARIA)
            {
                result = GeneracionMovimientoAfiliacionService.CrearMovimientoAfiliacion(trabajadorListado.Id, trabajadorListado.IdFichaReferida, TipoMovimientoAfiliacionEnum.REENGANCHE_FIJO_DISCONTINUO_SIN_COMPLEMENTARIA);
            }

            // Null here means no movement was created; RunProcesar then skips publishing for this
            // worker.
            return result;
        }
        #endregion

        #region Methods (-)
        /// <summary>
        /// Wraps the movement in an update message and publishes it on the UI thread, so
        /// subscribers to AFIDto updates receive each movement as soon as it is created.
        /// </summary>
        private void SendAFIMessage(AFIDto afi)
        {
            var message = new DtoUpdatedMessage<AFIDto>();
            message.UpdatedDto = afi;
            EventAggregator.PublishOnUIThread(message);
        }

        #endregion
    }
}
