/*
 * A WPF view model for complementary settlement bases that loads one row per worker for a
 * distribution date range, lets the user edit the bases, then saves or deletes the selected rows.
 * InitializeChild seeds default dates, and Refresh validates them, fetches rows for the selected
 * workers and hooks each LiquidacionDto's PropertyChanged to propertyNotifier. Editing a BCC base
 * can copy it into the matching BCP base, and any base edit asks DatosLiquidacionService to
 * recalculate that row. The IsNotifying flag on propertyNotifier is shared by the change handlers
 * so that copying a base does not trigger a second recalculation. Save and DeleteItems act only on
 * selected rows and then publish a CalculoNominaDtoMessage through the shared event aggregator.
 */
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.ViewModels;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Views.Laboral.Procesos.SeguridadSocial;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Threading;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Procesos.SeguridadSocial
{
    [AccessPermissionRestriction("AccesoGeneracionComplementariasBases")]
    public partial class GeneracionComplementariasBasesViewModel : FiltroGridEmpresaCentroGridTrabajadorViewModel, IPermissionRestriction
    {
        private DateTime periodoLiquidacion;
        private DateTime fechaDistribucionDesde;
        private DateTime fechaDistribucionHasta;
        private bool cotizacionACargoEmpresa;
        /// <summary>
        /// Static, so the resolved aggregator is shared by every instance of this view model once
        /// any of them has read EventAggregator.
        /// </summary>
        private static IEventAggregator eventAggregator;
        /// <summary>
        /// Receives PropertyChanged from every liquidation row and dispatches to the handlers
        /// registered in InitListenerLiquidaciones; the BCC handlers toggle its IsNotifying flag
        /// and BasesChanged reads it.
        /// </summary>
        private readonly PropertyChangedViewModel propertyNotifier = new PropertyChangedViewModel();

        public GeneracionComplementariasBasesViewModel(IListadoService listadoService, IDatosLiquidacionService liquidacionService, IPreferenciaService preferenciaService)
            : base(listadoService, preferenciaService)
        {
            this.SetReportName("ListadoComplementariasReport");
            DatosLiquidacionService = liquidacionService;
            // Runs after DatosLiquidacionService is assigned and seeds the default dates; the
            // Initialize override is empty, so this is where the defaults come from.
            InitializeChild();
        }

        #region Properties

        private IDatosLiquidacionService DatosLiquidacionService { get; set; }

        public static IEventAggregator EventAggregator
        {
            get
            {
                // Resolved from the container on first read only and then cached in the static
                // field.
                if ((eventAggregator) == null)
                    eventAggregator = ContainerBootstrapper.Resolve<IEventAggregator>();

                return eventAggregator;
            }
        }

        public DateTime PeriodoLiquidacion
        {
            get { return periodoLiquidacion; }
            set
            {
                if (periodoLiquidacion == value) return;

                periodoLiquidacion = value;
                NotifyOfPropertyChange(() => PeriodoLiquidacion);

                // Keeps the inherited PeriodoFinal on the month of the settlement period; it does
                // not follow FechaDistribucionHasta.
                this.PeriodoFinal = this.periodoLiquidacion.EndOfMonth();
            }
        }

        public DateTime FechaDistribucionDesde
        {
            get
            {
                return fechaDistribucionDesde;
            }
            set
            {
                if (fechaDistribucionDesde == value) return;

                fechaDistribucionDesde = value;
                NotifyOfPropertyChange(() => FechaDistribucionDesde);
                // The inherited PeriodoInicial follows the start of the distribution range's first
                // month, while FechaDistribucionHasta changes nothing else.
                PeriodoInicial = fechaDistribucionDesde.StartOfMonth();
            }
        }

        public DateTime FechaDistribucionHasta
        {
            get
            {
                return fechaDistribucionHasta;
            }
            set
            {
                if (fechaDistribucionHasta == value) return;

                fechaDistribucionHasta = value;
                NotifyOfPropertyChange(() => FechaDistribucionHasta);
            }
        }

        public bool CotizacionACargoEmpresa
        {
            get
            {
                return cotizacionACargoEmpresa;
            }
            set
            {
                if (cotizacionACargoEmpresa == value) return;

                cotizacionACargoEmpresa = value;
                NotifyOfPropertyChange(() => CotizacionACargoEmpresa);
            }
        }

        private bool datosLiquidacionesSelectAll;
        public bool DatosLiquidacionesSelectAll
        {
            get { return datosLiquidacionesSelectAll; }
            // There is no equality check, so every assignment re-notifies and overwrites
            // IsSelected on all loaded rows; with no rows loaded only the flag changes.
            set
            {
                datosLiquidacionesSelectAll = value;
                NotifyOfPropertyChange(() => DatosLiquidacionesSelectAll);
                if (DatosLiquidaciones == null) return;
                foreach (DatosLiquidacionDto datos in DatosLiquidaciones)
                    datos.IsSelected = datosLiquidacionesSelectAll;
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<DatosLiquidacionDto> datosLiquidaciones;
        public System.Collections.ObjectModel.ObservableCollection<DatosLiquidacionDto> DatosLiquidaciones
        {
            get
            {
                return datosLiquidaciones;
            }
            set
            {
                datosLiquidaciones = value;
                NotifyOfPropertyChange(() => DatosLiquidaciones);
            }
        }

        #endregion Properties

        #region Initialize

        protected override void Initialize()
        {
        }

        protected override void InitializeChild()
        {
            // Writes backing fields directly so the setters' side effects do not run, then raises
            // the three notifications by hand; the inherited periodoInicial and periodoFinal are
            // set without notification.
            periodoLiquidacion = DateTime.Now;
            periodoFinal = this.periodoLiquidacion.EndOfMonth();
            // The distribution range defaults to the month before the current one, so a run in May
            // proposes April.
            fechaDistribucionDesde = PeriodoLiquidacion.AddMonths(-1).StartOfMonth();
            periodoInicial = fechaDistribucionDesde;
            fechaDistribucionHasta = fechaDistribucionDesde.EndOfMonth();

            NotifyOfPropertyChange(() => PeriodoLiquidacion);
            NotifyOfPropertyChange(() => FechaDistribucionDesde);
            NotifyOfPropertyChange(() => FechaDistribucionHasta);

            // Companies load on a background task that is not awaited, so construction finishes
            // before they arrive.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                LoadEmpresas();
            });
        }

        /// <summary>
        /// When the contributory base for alta changes, it is copied into BCPAlta only if that is
        /// still zero, then the row is recalculated once. IsNotifying is false during the copy so
        /// BasesChanged does not recalculate for it. Senders that are not LiquidacionDto are
        /// ignored.
        /// </summary>
        private void BCCAltaChanged(object obj)
        {
            LiquidacionDto liquidacion = obj as LiquidacionDto;

            if (liquidacion == null) return;
            propertyNotifier.IsNotifying = false;

            if (liquidacion.BCPAlta == 0)
                liquidacion.BCPAlta = liquidacion.BCCAlta;

            propertyNotifier.IsNotifying = true;

            DatosLiquidacionService.CalcularLiquidacion(liquidacion);
        }

        /// <summary>
        /// Same pattern as BCCAltaChanged, pairing BCCIT with BCPIT.
        /// </summary>
        private void BCCBajaChanged(object obj)
        {
            LiquidacionDto liquidacion = obj as LiquidacionDto;

            if (liquidacion == null) return;
            propertyNotifier.IsNotifying = false;

            if (liquidacion.BCPIT == 0)
                liquidacion.BCPIT = liquidacion.BCCIT;

            propertyNotifier.IsNotifying = true;

            DatosLiquidacionService.CalcularLiquidacion(liquidacion);
        }

        /// <summary>
        /// Same pattern as BCCAltaChanged, pairing BCCERE with BCPERE.
        /// </summary>
        private void BCCEreChanged(object obj)
        {
            LiquidacionDto liquidacion = obj as LiquidacionDto;

            if (liquidacion == null) return;
            propertyNotifier.IsNotifying = false;

            if (liquidacion.BCPERE == 0)
                liquidacion.BCPERE = liquidacion.BCCERE;

            propertyNotifier.IsNotifying = true;

            DatosLiquidacionService.CalcularLiquidacion(liquidacion);
        }

        /// <summary>
        /// Recalculates for direct edits of the BCP and overtime bases, but not while a BCC handler
        /// has IsNotifying off.
        /// </summary>
        private void BasesChanged(object obj)
        {
            LiquidacionDto liquidacion = obj as LiquidacionDto;

            if (liquidacion == null) return;
            if (propertyNotifier.IsNotifying)
            {
                DatosLiquidacionService.CalcularLiquidacion(liquidacion);
            }
        }

        /// <summary>
        /// Each liquidation row recalculates when one of its bases changes.
        /// </summary>
        private void InitListenerLiquidaciones()
        {
            // Only named inside the expressions passed to AddPropertyToListen; it is never
            // dereferenced here.
            LiquidacionDto liquidacion = null;
            propertyNotifier.AddPropertyToListen(() => liquidacion.BCCAlta, BCCAltaChanged);
            propertyNotifier.AddPropertyToListen(() => liquidacion.BCCIT, BCCBajaChanged);
            propertyNotifier.AddPropertyToListen(() => liquidacion.BCCERE, BCCEreChanged);
            propertyNotifier.AddPropertyToListen(() => liquidacion.BCPAlta, BasesChanged);
            propertyNotifier.AddPropertyToListen(() => liquidacion.BCPIT, BasesChanged);
            propertyNotifier.AddPropertyToListen(() => liquidacion.BCPERE, BasesChanged);
            propertyNotifier.AddPropertyToListen(() => liquidacion.BaseHorasExtraNormales, BasesChanged);
            propertyNotifier.AddPropertyToListen(() => liquidacion.BaseHorasExtraEstructurales, BasesChanged);

            // Needs DatosLiquidaciones to be non-null; Refresh assigns it just before calling
            // this.
            foreach (DatosLiquidacionDto datos in DatosLiquidaciones)
                foreach (LiquidacionDto item in datos.Liquidaciones)
                {
                    // Removing the handler before adding it keeps a row from being subscribed
                    // twice if it is hooked again.
                    item.PropertyChanged -= propertyNotifier.OnPropertyChanged;
                    item.PropertyChanged += propertyNotifier.OnPropertyChanged;
                }
        }

        #endregion Initialize

        #region Execution

        public override bool Validate()
        {
            // Base checks run first, and the date rules below are checked only when they pass.
            bool res = base.Validate();
            if (res)
            {
                // For example, a range from 1 April to 31 March stops here.
                if (fechaDistribucionDesde > fechaDistribucionHasta)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FechaDesdeMenorFechaHasta, System.Windows.MessageBoxImage.Warning);
                    return false;
                }

                // A range from December of one year to January of the next stops here, even though
                // it is in order.
                if (fechaDistribucionDesde.Year != fechaDistribucionHasta.Year)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FechasMismoEjercicio, System.Windows.MessageBoxImage.Warning);
                    return false;
                }

                // Compares the full DateTime, time of day included; a settlement period in March
                // with the range ending 30 April fails here. This message is shown without an icon
                // argument.
                if (PeriodoLiquidacion < fechaDistribucionHasta)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, Labels.FechaDistribucionHastaMenorFechaDevengo);
                    return false;
                }
            }
            return res;
        }
        public bool ValidateComplementaria()
        {
            // Uses base.Validate rather than this class's Validate, so the date rules are not
            // rechecked before saving or deleting.
            bool res = base.Validate();
            if (res)
            {
                if (DatosLiquidaciones == null || DatosLiquidaciones.Where(x => x.IsSelected).Count() == 0)
                {
                    DisplayMessagesHelper.ShowMessageBox(Labels.Error, Labels.LiquidacionError, System.Windows.MessageBoxImage.Warning);
                    return false;
                }
            }
            return res;
        }

        public override object GetReportDataSource()
        {
            // Returns the selected rows when at least one has liquidations, and selected rows
            // without liquidations are still included. An empty grid, no selection, or no
            // liquidations in any selected row all throw ReportEmptyException.
            if (DatosLiquidaciones != null && DatosLiquidaciones.Count > 0)
            {
                IList<DatosLiquidacionDto> datos = DatosLiquidaciones.Where(x => x.IsSelected).ToList();
                if (datos != null && datos.Count > 0)
                {
                    if (datos.Any(x => x.Liquidaciones != null && x.Liquidaciones.Count > 0))
                        return datos;
                }
            }
            throw new ReportEmptyException(ResourceProviderFactory.TranslateLabel("InformeSinDatos"));
        }

        public override void Print(TableView table)
        {
            // The TableView argument is not used.
            base.Print();
        }

        public override void Refresh()
        {
            // Failing validation clears the grid by setting DatosLiquidaciones to null.
            if (Validate())
            {
                IList<DatosLiquidacionDto> datos = RunWithLoading<IList<DatosLiquidacionDto>>(() => { return GetLiquidaciones(); });
                // A fresh collection replaces the old one, so the listeners must be attached again
                // right after.
                DatosLiquidaciones = new System.Collections.ObjectModel.ObservableCollection<DatosLiquidacionDto>(datos);

                InitListenerLiquidaciones();
            }
            else
                DatosLiquidaciones = null;
        }

        private IList<DatosLiquidacionDto> GetLiquidaciones()
        {
            // Only selected workers are sent, and the range is widened to whole months: the start
            // of Desde's month to the end of Hasta's month, with the settlement period as the
            // start of its month.
            return DatosLiquidacionService.GetDatosLiquidaciones(this.Trabajadores.Where(t => t.IsSelected).ToList(), FechaDistribucionDesde.StartOfMonth(), FechaDistribucionHasta.EndOfMonth(),
                PeriodoLiquidacion.StartOfMonth()).ToList();
        }

        public override void Save()
        {
            if (ValidateComplementaria())
            {
                if (DatosLiquidaciones.ToList().Where(x => x.IsSelected).Count() > 0)
                {
                    bool guardado = false;
                    foreach (DatosLiquidacionDto datoLiquidacion in DatosLiquidaciones.Where(x => x.IsSelected))
                    {
                        // A failing check shows the row's Error but does not skip it; the IsValid
                        // test below is what keeps invalid rows from being saved.
                        if (!CheckBeforeSave(datoLiquidacion))
                        {
                            DisplayMessagesHelper.ShowMessageBox("Error", datoLiquidacion.Error, System.Windows.MessageBoxImage.Warning);
                        }
                        datoLiquidacion.Validate();
                        if (datoLiquidacion.IsValid)
                        {
                            // Only an existing row with aggregate changes is checked for changed
                            // liquidations.
                            if (datoLiquidacion.HasChangesWithAggregates && !datoLiquidacion.IsNew && datoLiquidacion.Liquidaciones != null && datoLiquidacion.Liquidaciones.Count > 0)
                            {
                                foreach (LiquidacionDto liquidacion in datoLiquidacion.Liquidaciones)
                                {
                                    if (liquidacion.HasChanges && !liquidacion.IsNew)
                                    {
                                        // Every changed, already stored liquidation is removed
                                        // through the service before the row is saved.
                                        DatosLiquidacionService.EliminarLiquidaciones(datoLiquidacion, liquidacion);
                                    }
                                }
                            }

                            RunWithLoading<DatosLiquidacionDto>(() => DatosLiquidacionService.SaveOrUpdate(datoLiquidacion));
                            // Deselecting a saved row keeps a later Save or Delete from acting on
                            // it again.
                            datoLiquidacion.IsSelected = false;
                            guardado = true;
                        }
                    }
                    // Reloads the rows from the service and re-attaches listeners; this runs
                    // Validate again, which can show its date warnings.
                    Refresh();
                    if (guardado)
                    {
                        DisplayMessagesHelper.ShowNotificationCustom(Labels.ComplementariasBasesGuardadas);
                    }
                    // Sent whenever the selection check passes, even when no row was valid and
                    // nothing was saved.
                    SendCalculoNominaMessage();
                }
            }
        }

        public override void DeleteItems()
        {
            if (ValidateComplementaria())
            {
                if (DatosLiquidaciones.ToList().Where(x => x.IsSelected).Count() > 0)
                {
                    if (DisplayMessagesHelper.ShowMessageConfirmation(Labels.DeseaEliminarElementosSeleccionados))
                    {
                        bool eliminado = false;
                        IList<DatosLiquidacionDto> parciales = new List<DatosLiquidacionDto>();
                        // Selected rows are collected into a separate list because removing from
                        // DatosLiquidaciones while enumerating its Where query would throw.
                        foreach (DatosLiquidacionDto datoLiquidacion in DatosLiquidaciones.Where(x => x.IsSelected))
                        {
                            // Each delete goes to the service by Id, one call per selected row.
                            RunWithLoading(() => DatosLiquidacionService.Delete(datoLiquidacion.Id));
                            parciales.Add(datoLiquidacion);
                        }
                        foreach (DatosLiquidacionDto model in parciales)
                        {
                            DatosLiquidaciones.Remove(model);
                            eliminado = true;
                        }
                        // Assigning a new collection raises the DatosLiquidaciones notification;
                        // the remaining rows are the same objects, so their listeners stay
                        // attached.
                        DatosLiquidaciones = new System.Collections.ObjectModel.ObservableCollection<DatosLiquidacionDto>(DatosLiquidaciones.ToList());

                        if (eliminado)
                        {
                            DisplayMessagesHelper.ShowNotificationCustom(Labels.ComplementariasBasesEliminadas);
                        }
                        // Published after every confirmed delete, whether or not any row was
                        // removed.
                        SendCalculoNominaMessage();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the row's own Validate and returns its IsValid; Save calls Validate on the row
        /// again afterwards.
        /// </summary>
        private bool CheckBeforeSave(DatosLiquidacionDto datoLiquidacion)
        {
            datoLiquidacion.Validate();
            if (!datoLiquidacion.IsValid)
            {
                return false;
            }

            return true;
        }

        private void SendCalculoNominaMessage()
        {
            // The message carries a null payload; Save and DeleteItems both publish it after they
            // change data.
            CalculoNominaDtoMessage message = new CalculoNominaDtoMessage(null);
            EventAggregator.PublishOnUIThread(message);
        }

        #endregion Execution

        #region Interface IPermissionRestriction Members

        public override TableView GetTableView()
        {
            // Returns null when the attached view is not GeneracionComplementariasBasesView or its
            // grid's view is not a TableView.
            TableView result = null;
            GeneracionComplementariasBasesView view = this.GetView() as GeneracionComplementariasBasesView;
            if (view != null)
            {
                result = view.GridBases.View as TableView;
            }
            return result;
        }
        #endregion

    }
}
