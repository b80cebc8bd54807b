/*
 * Edits one arrears record (DatosAtrasoDto) and its list of AtrasoDto rows. The record can be new
 * or existing. Construction and every change of SelectedItem run InitializeViewModel. That method
 * fills defaults for new records and registers listeners on the record's properties. Changing
 * company, centre, worker, fiscal year or accrual period reloads or recalculates the rows through
 * IDatosAtrasoService. An amount edited on a row recalculates that row and every row after it.
 * Rows that were already stored and then get replaced have their ids queued. Save deletes those
 * ids after the base save succeeds, then publishes a payroll-calculation message for the worker.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Nominas
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using Ralrolio.Core.Application.Interfaces;
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Presentation.BaseViewModel.Edit;
    using Ralrolio.Core.Presentation.Error;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using Ralrolio.Core.Presentation.Helpers;
    using Ralrolio.Core.Presentation.Messages;
    using Ralrolio.Core.Presentation.Messages.Operations;
    using Ralrolio.Evolution.Application.Authorization;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Services.Interfaces;
    using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Nominas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Modales;

    using Caliburn.Micro;

    using Unity;
    using Ralrolio.Core.Presentation.Restricters;

    [EditPermissionRestriction("CrudAtrasos")]
    public partial class EditAtrasoViewModel : BaseEditWithListViewModel<DatosAtrasoDto, DatosAtrasoListDto>, IEditAtrasoViewModel, IEditPermissionRestriction
    {
        #region Members

        private IList<EmpresaListDto> empresas;
        private IList<CentroListDto> centros;
        /// <summary>
        /// Cached on first read of Motivos; it is never reset, so the translated texts are built
        /// once per view model.
        /// </summary>
        private IDictionary<MotivoAtrasoEnum, string> motivos;
        /// <summary>
        /// Cached the same way by PorcentajesIRPFAplicar.
        /// </summary>
        private IDictionary<PorcentajeIRPFAtrasoEnum, string> porcentajesIRPFAplicar;
        /// <summary>
        /// Raw flag set by EjercicioOrPeriodoDevengoChanged; the public getter also requires the
        /// record to be new.
        /// </summary>
        private bool porcentajeIRPFAplicarEnabled;
        /// <summary>
        /// Overwritten on every get and set from SelectedItem.Trabajador, so a value assigned from
        /// outside is not kept.
        /// </summary>
        private string nombreTrabajador;
        /// <summary>
        /// Current arrears row. CalcularAtraso works on this row and replaces it with the service
        /// result.
        /// </summary>
        private AtrasoDto selectedAtraso;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// All services are stored before InitializeViewModel runs, because that method can call
        /// EmpresaLaboralService and DatosAtrasoService straight away when currentItem is not null.
        /// </summary>
        public EditAtrasoViewModel(IDatosAtrasoService service, IEmpresaService empresaService, IEmpresaLaboralService empresaLaboralService, ITrabajadorService trabajadorService,
            INominasService nominasService,
            IEventAggregator eventAggregator, IRalrolioAuthenticationProvider ralrolioAuthenticationProvider, DatosAtrasoDto currentItem)
            : base(service, eventAggregator, currentItem)
        {
            this.DatosAtrasoService = service;
            this.EmpresaService = empresaService;
            this.EmpresaLaboralService = empresaLaboralService;
            this.TrabajadorService = trabajadorService;
            this.RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
            this.NominasService = nominasService;
            this.SetReportName("ListadoAtrasosReport");
            this.InitializeViewModel();
        }

        #endregion

        #region Public Properties

        public IDatosAtrasoService DatosAtrasoService { get; set; }

        public IEmpresaService EmpresaService { get; set; }

        public IEmpresaLaboralService EmpresaLaboralService { get; set; }

        IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

        public ITrabajadorService TrabajadorService { get; set; }

        INominasService NominasService { get; set; }

        public IList<EmpresaListDto> Empresas
        {
            get
            {
                return this.empresas;
            }

            set
            {
                if (value != this.empresas)
                {
                    this.empresas = value;
                    this.NotifyOfPropertyChange("Empresas");
                }
            }
        }

        public IList<CentroListDto> Centros
        {
            get
            {
                return this.centros;
            }

            set
            {
                if (value != this.centros)
                {
                    this.centros = value;
                    this.NotifyOfPropertyChange("Centros");
                }
            }
        }

        public IDictionary<MotivoAtrasoEnum, string> Motivos
        {
            get
            {
                if (this.motivos == null)
                {
                    this.motivos = EnumExtensions.GetTranslatedValues<MotivoAtrasoEnum>();
                }
                return this.motivos;
            }
        }

        public IDictionary<PorcentajeIRPFAtrasoEnum, string> PorcentajesIRPFAplicar
        {
            get
            {
                if (this.porcentajesIRPFAplicar == null)
                {
                    this.porcentajesIRPFAplicar = EnumExtensions.GetTranslatedValues<PorcentajeIRPFAtrasoEnum>();
                }
                return this.porcentajesIRPFAplicar;
            }
        }

        /// <summary>
        /// Stays false for records that are already saved, whatever the flag holds. The choice can
        /// therefore only be edited while creating a record.
        /// </summary>
        public bool PorcentajeIRPFAplicarEnabled
        {
            get => porcentajeIRPFAplicarEnabled && this.SelectedItem.IsNew;
            set
            {
                if (value != porcentajeIRPFAplicarEnabled)
                {
                    porcentajeIRPFAplicarEnabled = value;
                    this.NotifyOfPropertyChange("PorcentajeIRPFAplicarEnabled");
                }
            }
        }

        /// <summary>
        /// The setter ignores the incoming value; it only refreshes the field and raises the change
        /// notification so the view reads the worker's full name again.
        /// </summary>
        public string NombreTrabajador
        {
            get
            {
                nombreTrabajador = this.SelectedItem != null && this.SelectedItem.Trabajador != null ? this.SelectedItem.Trabajador.NombreCompleto : string.Empty;
                return nombreTrabajador;
            }

            set
            {
                nombreTrabajador = this.SelectedItem != null && this.SelectedItem.Trabajador != null ? this.SelectedItem.Trabajador.NombreCompleto : string.Empty;
                this.NotifyOfPropertyChange("NombreTrabajador");
            }
        }

        /// <summary>
        /// Reference comparison: a recalculated row is a new object, so assigning it always raises
        /// the notification.
        /// </summary>
        public AtrasoDto SelectedAtraso
        {
            get
            {
                return selectedAtraso;
            }
            set
            {
                if (value != selectedAtraso)
                {
                    selectedAtraso = value;
                    this.NotifyOfPropertyChange("SelectedAtraso");
                }
            }
        }

        /// <summary>
        /// Ids of stored rows replaced by recalculation. The list is created lazily, and Save
        /// deletes these ids and clears the list only after a successful base save.
        /// </summary>
        IList<int> AtrasosIdAEliminar { get; set; }

        /// <summary>
        /// Saving is blocked when there is no record, when the motive is Impagados, or when
        /// permissions disable editing. MotivoAtrasoChanged re-raises this so the button state
        /// follows the motive.
        /// </summary>
        public bool CanSave
        {
            get => this.SelectedItem != null && this.SelectedItem.Motivo != MotivoAtrasoEnum.Impagados && !EditDisabledByPermissions;
        }

        /// <summary>
        /// Explicit interface implementation that reads and writes the same
        /// EditDisabledByPermissions that CanSave checks.
        /// </summary>
        bool Ralrolio.Core.Presentation.Restricters.IEditPermissionRestriction.EditDisabledByPermissions
        {
            get => EditDisabledByPermissions;
            set => EditDisabledByPermissions = value;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The listeners are registered against SelectedItem, so they are registered again whenever
        /// the edited record changes.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();

            this.InitializeViewModel();
        }

        /// <summary>
        /// Does nothing while SelectedItem is null; the rest assumes a record is present.
        /// </summary>
        protected override void InitializeViewModel()
        {
            if (this.SelectedItem != null)
            {
                LoadEmpresas();

                // Defaults for a new record: current year, revision 1, monthly payroll motive,
                // accrual period now and IRPF set to Si.
                if (SelectedItem.IsNew)
                {
                    this.SelectedItem.Ejercicio = DateTime.Now.Year;
                    this.SelectedItem.Revision = 1;
                    this.SelectedItem.Motivo = MotivoAtrasoEnum.PresentacionMensualNominas;
                    this.SelectedItem.PeriodoDevengo = DateTime.Now;
                    this.SelectedItem.PorcentajeIRPFAplicar = PorcentajeIRPFAtrasoEnum.Si;
                    // Preselects the company that matches the current user's selected company.
                    // FirstOrDefault leaves Empresa null when the user's company is not in the
                    // loaded list, and then centres are not loaded.
                    if (this.Empresas != null && this.Empresas.Count > 0 && RalrolioUserProvider.GetCurrentUser().SelectedEmpresa != null)
                    {
                        this.SelectedItem.Empresa = this.Empresas.Where(x => x.Id == RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id).FirstOrDefault();
                    }

                    if (this.SelectedItem.Empresa != null)
                    {
                        LoadCentros();
                    }
                }

                // Fiscal year and accrual period share one handler because the IRPF choice depends
                // on both of them together.
                this.AddPropertyToListen(() => this.SelectedItem.Ejercicio, this.EjercicioOrPeriodoDevengoChanged);
                this.AddPropertyToListen(() => this.SelectedItem.PeriodoDevengo, this.EjercicioOrPeriodoDevengoChanged);
                // Each of these calculation options recalculates every row that has an amount, or
                // loads the rows if there are none.
                this.AddPropertyToListen(() => this.SelectedItem.PorcentajeIRPFAplicar, this.RecalcularAtrasos);
                this.AddPropertyToListen(() => this.SelectedItem.CalcularBonificaciones, this.RecalcularAtrasos);
                this.AddPropertyToListen(() => this.SelectedItem.CotizacionACargoEmpresa, this.RecalcularAtrasos);
                this.AddPropertyToListen(() => this.SelectedItem.DescontarAtrasosAnteriores, this.RecalcularAtrasos);
                this.AddPropertyToListen(() => this.SelectedItem.CalcularPrestacion, this.RecalcularAtrasos);
                // Choosing a worker refreshes the displayed name and loads that worker's manual
                // arrears rows.
                this.AddPropertyToListen(() => this.SelectedItem.Trabajador, this.DatosAtrasoChanged);

                // Company and centre handlers clear the dependent selections below them before
                // reloading rows.
                this.AddPropertyToListen(() => this.SelectedItem.Empresa, this.SelectedEmpresaChanged);
                this.AddPropertyToListen(() => this.SelectedItem.Centro, this.SelectedCentroChanged);

                this.AddPropertyToListen(() => this.SelectedItem.Motivo, this.MotivoAtrasoChanged);

                // Existing rows loaded with the record need the amount handler attached, or
                // editing them would not recalculate.
                if (this.SelectedItem.Atrasos != null && this.SelectedItem.Atrasos.Count > 0)
                {
                    this.InitializeAtrasos();
                }
            }
        }

        /// <summary>
        /// The custom print.
        /// </summary>
        public override void Print(TableView table)
        {
            // The table argument is not used; printing goes through the base report using the name
            // set in the constructor.
            base.Print();
        }

        /// <summary>
        /// Returns null when there is no record or it has no rows, so a report is only fed a record
        /// that has arrears.
        /// </summary>
        public override object GetReportDataSource()
        {
            if (selectedItem != null && this.SelectedItem.Atrasos != null && this.SelectedItem.Atrasos.Count > 0)
            {
                // The report expects a list, so the single edited record is wrapped in a one-item
                // list.
                IList<DatosAtrasoDto> lstDatosAtrasoDtoTest = new List<DatosAtrasoDto>() { this.SelectedItem };

                if (lstDatosAtrasoDtoTest != null && lstDatosAtrasoDtoTest.Count > 0)
                {
                    return lstDatosAtrasoDtoTest;
                }
            }

            return null;
        }

        /// <summary>
        /// Hooks every row of the current record; both loading paths call this after setting
        /// Atrasos.
        /// </summary>
        private void InitializeAtrasos()
        {
            foreach (var atraso in this.SelectedItem.Atrasos)
            {
                InitializeAtraso(atraso);
            }
        }

        /// <summary>
        /// An amount typed on an arrears row recalculates that row.
        /// </summary>
        private void InitializeAtraso(AtrasoDto atraso)
        {
            // Unsubscribing first keeps the handler attached once even when the same row is hooked
            // again after a reload or recalculation.
            atraso.PropertyChanged -= this.AtrasoImporteChanged;
            atraso.PropertyChanged += this.AtrasoImporteChanged;
        }

        /// <summary>
        /// Only the amount properties trigger a calculation. Changes to any other property of the
        /// row are ignored, and so are the property changes the service result brings.
        /// </summary>
        private void AtrasoImporteChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(AtrasoDto.BrutoCotizableAtraso):
                case nameof(AtrasoDto.ImporteProrrataAtraso):
                case nameof(AtrasoDto.HorasExtraAtraso):
                case nameof(AtrasoDto.HorasExtraEstructuralesAtraso):
                case nameof(AtrasoDto.RetribucionEspecieAtraso):
                case nameof(AtrasoDto.BrutoNoCotizableAtraso):
                case nameof(AtrasoDto.BCCIT):
                case nameof(AtrasoDto.BCPIT):
                    this.CalcularAtraso(sender);
                    break;
            }
        }

        /// <summary>
        /// The queued deletions and the payroll message run only when the base save reports
        /// success; on failure the queue is kept for the next attempt.
        /// </summary>
        public override bool Save()
        {
            bool ok = base.Save();
            if (ok)
            {
                // Each queued id is deleted through the service using the saved record's Id. The
                // update message is published only when something was deleted.
                if (AtrasosIdAEliminar != null && AtrasosIdAEliminar.Count > 0)
                {
                    foreach (int atrasoId in AtrasosIdAEliminar)
                    {
                        DatosAtrasoService.EliminarAtraso(this.SelectedItem.Id, atrasoId);
                    }
                    AtrasosIdAEliminar.Clear();
                    this.EventAggregator.PublishOnUIThread(new DtoUpdatedMessage<DatosAtrasoDto>());
                }

                // Sent after every successful save and reads SelectedItem.Trabajador.Id, so it
                // expects a worker to be selected.
                SendCalculoAtrasoMessage();
            }
            return ok;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the company list only once; later calls keep the cached list.
        /// </summary>
        public void LoadEmpresas()
        {
            if (this.Empresas == null && EmpresaLaboralService != null)
            {
                this.Empresas = this.EmpresaLaboralService.GetAllEmpresas();
            }
        }

        /// <summary>
        /// Queries only when Centros is null. Callers that need a reload must clear Centros first,
        /// as SelectedEmpresaChanged does.
        /// </summary>
        public void LoadCentros()
        {
            if (this.SelectedItem != null && this.SelectedItem.Empresa != null)
            {
                if (this.Centros == null)
                {
                    // A company without payroll data gets a warning and leaves Centros null, so
                    // the next call queries again.
                    if (this.EmpresaLaboralService.ExisteEmpresa(this.SelectedItem.Empresa.Id))
                    {
                        Centros = this.EmpresaLaboralService.GetCentrosByEmpresa(this.SelectedItem.Empresa.Id).OrderBy(x=>x.Codigo).ToList();
                        // With exactly one centre, it is selected automatically; centres are
                        // sorted by Codigo for display.
                        if (Centros.Count == 1)
                        {
                            this.SelectedItem.Centro = Centros.First();
                        }
                    }
                    else
                    {
                        DXMessageBox.Show(Evolution.Laboral.Presentation.WPF.Resources.Labels.NoExisteInfoDeLaboralParaEmpresa, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            else
            {
                DXMessageBox.Show(Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaEmpresaError, "", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Reads the search text from a plain TextBox or from a DevExpress TextEdit's EditValue.
        /// When both casts fail, the text stays empty and the worker is cleared.
        /// </summary>
        public void LostFocusTrabajadorBusqueda(RoutedEventArgs e)
        {
            string busquedaTrabajador = string.Empty;

            TextBox textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                busquedaTrabajador = textBox.Text;
            }
            TextEdit textEdit = e.OriginalSource as TextEdit;
            if (textEdit != null)
            {
                busquedaTrabajador = textEdit.EditValue as string;
            }

            if (!string.IsNullOrEmpty(busquedaTrabajador))
            {
                // Searches only when the text differs from the current worker's ToString(), so
                // leaving the box unchanged does not reopen the search.
                if (this.SelectedItem.Trabajador == null || this.SelectedItem.Trabajador.ToString().CompareTo(busquedaTrabajador) != 0)
                {
                    BuscarTrabajadorPorPantalla(busquedaTrabajador);
                }
            }
            else if (string.IsNullOrEmpty(busquedaTrabajador))
            {
                // Clearing the box removes the worker, which also fires the worker listener and
                // the row reload.
                this.SelectedItem.Trabajador = null;
            }
        }

        public void ClickTrabajador()
        {
            BuscarTrabajadorPorPantalla(string.Empty);
        }

        /// <summary>
        /// Needs a company first. Without one, it shows a warning and clears the worker.
        /// </summary>
        private void BuscarTrabajadorPorPantalla(string busqueda)
        {
            if (this.SelectedItem.Empresa == null)
            {
                DisplayMessagesHelper.ShowMessageBox(string.Empty, Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaEmpresaError, MessageBoxImage.Warning);
                this.SelectedItem.Trabajador = null;
                return;
            }

            // Centre id 0 is passed when no centre is selected.
            int idCentro = this.SelectedItem.Centro == null ? 0 : this.SelectedItem.Centro.Id;

            var trabajadoresEncontrados = this.TrabajadorService.GetTrabajadoresBusqueda(this.SelectedItem.Empresa.EmpresaLaboralId, idCentro, 0, busqueda);

            // Zero results: an information box is shown and the worker is cleared. One result: it
            // is assigned directly without a dialog. Two or more: a modal list is opened.
            if (trabajadoresEncontrados.Count == 0)
            {
                DXMessageBox.Show(Evolution.Laboral.Presentation.WPF.Resources.Labels.BusquedaSinResultados, "", MessageBoxButton.OK, MessageBoxImage.Information);
                this.SelectedItem.Trabajador = null;
            }
            else
            {
                if (trabajadoresEncontrados.Count == 1)
                {
                    this.SelectedItem.Trabajador = trabajadoresEncontrados[0];
                    return;
                }
                // The current worker is handed to the dialog. The worker is assigned only when the
                // dialog is accepted with a selection; cancelling clears it.
                var vmListTrabajadorBusqueda = new ListTrabajadorBusquedaViewModel(this.EventAggregator, trabajadoresEncontrados, this.SelectedItem.Trabajador);
                ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(vmListTrabajadorBusqueda);

                if (vmListTrabajadorBusqueda.Accepted && vmListTrabajadorBusqueda.SelectedTrabajador != null)
                {
                    this.SelectedItem.Trabajador = vmListTrabajadorBusqueda.SelectedTrabajador;
                }
                else
                {
                    this.SelectedItem.Trabajador = null;
                }
            }
        }

        /// <summary>
        /// Called through the worker listener. The name is refreshed only for a non-null worker,
        /// but rows are reloaded either way; that reload needs company, centre and worker.
        /// </summary>
        public void DatosAtrasoChanged(object changed)
        {
            if (this.SelectedItem.Trabajador != null)
            {
                this.NotifyOfPropertyChange(() => this.NombreTrabajador);
            }
            LoadRecibosAtrasos();
        }

        /// <summary>
        /// Sets the IRPF choice from the relation between fiscal year and accrual period. It then
        /// reloads rows when there are none, and otherwise recalculates them.
        /// </summary>
        private void EjercicioOrPeriodoDevengoChanged(object changed)
        {
            // Example: when Ejercicio equals the period's year or is later, IRPF is forced to Si
            // and locked. When Ejercicio is one year earlier than the period's year, it becomes No
            // and editable.
            if (this.SelectedItem.Ejercicio >= this.SelectedItem.PeriodoDevengo.Year)
            {
                this.SelectedItem.PorcentajeIRPFAplicar = PorcentajeIRPFAtrasoEnum.Si;
                this.PorcentajeIRPFAplicarEnabled = false;
            }
            else
            {
                this.SelectedItem.PorcentajeIRPFAplicar = PorcentajeIRPFAtrasoEnum.No;
                this.PorcentajeIRPFAplicarEnabled = true;
            }

            if (this.SelectedItem.Atrasos == null || this.SelectedItem.Atrasos.Count == 0)
            {
                LoadRecibosAtrasos();
            }
            else
            {
                this.RecalcularAtrasos(null);
            }
        }

        public void LoadAtrasos(object changed)
        {
            LoadRecibosAtrasos();
        }

        /// <summary>
        /// Centros is nulled first so LoadCentros queries the new company. Centre and worker are
        /// then cleared, and the rows are reloaded.
        /// </summary>
        public void SelectedEmpresaChanged(object changed)
        {
            if (this.SelectedItem.Empresa != null)
            {
                Centros = null;
                LoadCentros();

                this.SelectedItem.Centro = null;
                this.SelectedItem.Trabajador = null;
            }
            LoadRecibosAtrasos();
        }

        /// <summary>
        /// A new centre clears the worker because the worker search is filtered by centre.
        /// </summary>
        public void SelectedCentroChanged(object changed)
        {
            if (this.SelectedItem.Empresa != null)
            {
                this.SelectedItem.Trabajador = null;
            }
            LoadRecibosAtrasos();
        }

        private void MotivoAtrasoChanged(object obj)
        {
            if (this.SelectedItem != null)
            {
                this.NotifyOfPropertyChange(() => CanSave);
            }
        }

        /// <summary>
        /// Needs company, centre and worker all set; otherwise it leaves the revision and rows
        /// untouched.
        /// </summary>
        private void LoadRecibosAtrasos()
        {
            if (this.SelectedItem.Empresa != null && this.SelectedItem.Centro != null && this.SelectedItem.Trabajador != null)
            {
                // The revision number comes from the service for the current record, before its
                // manual rows are fetched.
                this.SelectedItem.Revision = this.DatosAtrasoService.GetNextRevision(this.SelectedItem);

                var atrasos = this.DatosAtrasoService.GetAtrasosManuales(this.SelectedItem);
                // An empty or null result keeps whatever rows the record already had; only a
                // non-empty result replaces the collection.
                if (atrasos != null && atrasos.Count > 0)
                {
                    this.SelectedItem.Atrasos = new System.Collections.ObjectModel.ObservableCollection<AtrasoDto>(atrasos);
                }
                if (this.SelectedItem.Atrasos != null)
                {
                    InitializeAtrasos();
                }
            }
        }

        /// <summary>
        /// Recalculates SelectedAtraso through the service and puts the result at the same index.
        /// Every later row is then recalculated, so each one sees the updated row before it.
        /// </summary>
        private void CalcularAtraso(object obj)
        {
            try
            {
                var atrasoAnterior = SelectedAtraso;
                // The index is taken before SelectedAtraso is replaced, because the new object is
                // not in the list yet.
                int i = this.SelectedItem.Atrasos.IndexOf(SelectedAtraso);
                SelectedAtraso = this.DatosAtrasoService.CalcularAtrasoManual(this.SelectedItem, SelectedAtraso);
                // A replaced row that was already stored has its id queued so Save can delete the
                // old version.
                if (!atrasoAnterior.IsNew)
                {
                    if (AtrasosIdAEliminar == null)
                    {
                        AtrasosIdAEliminar = new List<int>();
                    }
                    AtrasosIdAEliminar.Add(atrasoAnterior.Id);
                }
                this.SelectedItem.Atrasos[i] = SelectedAtraso;

                InitializeAtraso(this.SelectedItem.Atrasos[i]);

                // Only rows after the edited one are recalculated. Example: editing index 1 of 4
                // rows recalculates indexes 2 and 3.
                if (i < selectedItem.Atrasos.Count - 1)
                {
                    for (int j = i + 1; j < selectedItem.Atrasos.Count; j++)
                    {
                        RecalcularAtraso(j);
                    }
                }

                this.NotifyOfPropertyChange(() => this.SelectedItem.Atrasos);
            }
            catch (Exception ex)
            {
                // Any failure, including a null or missing selected row, is passed to the shared
                // error handler, and the list is left as it was at that point.
                ErrorHandler.HandleError(string.Format(System.Globalization.CultureInfo.CurrentCulture, ex.Message), ex);
            }
        }

        /// <summary>
        /// With no rows it loads them instead; otherwise it recalculates each row in order and
        /// notifies once at the end.
        /// </summary>
        private void RecalcularAtrasos(object changed)
        {
            if (this.SelectedItem.Atrasos == null || this.SelectedItem.Atrasos.Count == 0)
            {
                LoadRecibosAtrasos();
            }
            else
            {
                for (int i = 0; i < this.SelectedItem.Atrasos.Count; i++)
                {
                    RecalcularAtraso(i);
                }

                this.NotifyOfPropertyChange(() => this.SelectedItem.Atrasos);
            }
        }

        /// <summary>
        /// Only rows with at least one positive amount are recalculated. Rows with all amounts zero
        /// or negative are left as they are and keep their id.
        /// </summary>
        private void RecalcularAtraso(int i)
        {
            if (this.SelectedItem.Atrasos[i].BrutoCotizableAtraso > 0
                || this.SelectedItem.Atrasos[i].ImporteProrrataAtraso > 0
                || this.SelectedItem.Atrasos[i].HorasExtraAtraso > 0
                || this.SelectedItem.Atrasos[i].HorasExtraEstructuralesAtraso > 0
                || this.SelectedItem.Atrasos[i].RetribucionEspecieAtraso > 0
                || this.SelectedItem.Atrasos[i].BrutoNoCotizableAtraso > 0
                || this.SelectedItem.Atrasos[i].BCCIT > 0
                || this.SelectedItem.Atrasos[i].BCPIT > 0)
            {
                var atraso = this.DatosAtrasoService.CalcularAtrasoManual(this.SelectedItem, this.SelectedItem.Atrasos[i]);

                // The replaced row's id is queued only when it was stored; new rows have nothing
                // to delete.
                if (!this.SelectedItem.Atrasos[i].IsNew)
                {
                    if (AtrasosIdAEliminar == null)
                    {
                        AtrasosIdAEliminar = new List<int>();
                    }
                    AtrasosIdAEliminar.Add(this.SelectedItem.Atrasos[i].Id);
                }

                this.SelectedItem.Atrasos[i] = atraso;

                InitializeAtraso(this.SelectedItem.Atrasos[i]);
            }
        }

        /// <summary>
        /// Publishes a payroll calculation request for the record's worker, starting from the
        /// accrual period.
        /// </summary>
        private void SendCalculoAtrasoMessage()
        {
            var calculoNominaDtoMessage = new CalculoNominaDtoMessage(new NominaDto()
            {
                IdTrabajador = this.SelectedItem.Trabajador.Id,
                FechaInicio = this.SelectedItem.PeriodoDevengo
            });

            this.EventAggregator.PublishOnUIThread(calculoNominaDtoMessage);
        }
        #endregion
    }
}
