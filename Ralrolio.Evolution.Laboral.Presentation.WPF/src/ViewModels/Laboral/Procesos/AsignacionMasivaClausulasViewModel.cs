/*
 * Drives a screen that assigns selected contract clauses in bulk to selected contracts, across the
 * centres of selected companies. On construction it stores the injected services and sets the
 * three option flags to true. It then loads companies with their centres, contracts and clauses
 * from the services, and builds the selection-count labels. The select-all properties and the
 * company listener copy a checked state down onto every item or every centre, and
 * ActualizarEtiquetas recounts the selections into the labels. ClickSave checks the selections,
 * asks for confirmation and passes the selected centres, contracts and clauses, with the option
 * flags, to the clause service in one call.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Core.Presentation.Restrictors;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Presentation.WPF.ViewModels;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Procesos
{
    [AccessPermissionRestriction("AccesoAsignacionClausualas")]
    public partial class AsignacionMasivaClausulasViewModel : ToolbarEmptyViewModel, IPermissionRestriction
    {
        /// <summary>
        /// Backing field of ActualizarClausulasTrabajadores. It starts false, so when Initialize
        /// sets the property to true the change check passes, which also sets
        /// MantenerClausulasExistentes to true and raises both notifications.
        /// </summary>
        public bool actualizarClausulasTrabajadores = false;
        #region fields

        protected readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        private string labelSeleccioneEmpresas;
        private string labelSeleccioneContratos;
        private string labelSeleccioneClausulas;
        private IList<EmpresaLaboralListadoDto> empresas;
        private IList<ContratoListDto> contratos;
        private IList<ClausulaContratoListDto> clausulas;
        private bool gridViewEmpresasSelectAll;
        private bool gridViewClausulasSelectAll;
        private bool gridViewContratosSelectAll;

        private object thisLock = new object();

        #endregion

        #region constructors

        /// <summary>
        /// The services are stored before Initialize runs because LoadCollections reads
        /// ClausulaService, ContratoService and ListadoService; PreferenciaService is optional and
        /// may stay null.
        /// </summary>
        public AsignacionMasivaClausulasViewModel(IClausulaContratoService clausulaService,
                                      IContratoService contratoService,
                                      IListadoService listadoService,
                                      IPreferenciaService preferenciaService = null)
        {

            ClausulaService = clausulaService;
            PreferenciaService = preferenciaService;
            ListadoService = listadoService;
            ContratoService = contratoService;
            Initialize();
        }

        /// <summary>
        /// Loading comes before ActualizarEtiquetas so that the first labels show the loaded
        /// totals, for example (0/12) for twelve unchecked contracts, rather than (0/0).
        /// </summary>
        private void Initialize()
        {
            this.ConservarClausulasEspecificasCentros = true;
            this.ActualizarClausulasTrabajadores = true;
            this.NoModificarClausulasMaestras = true;
            LoadCollections();
            ActualizarEtiquetas();
        }

        #endregion

        #region Funciones

        protected void LoadEmpresas()
        {
            RunLoadEmpresas();
        }

        private void LoadCollections()
        {
            LoadEmpresas();
            LoadContratos();
            LoadClausulas();
        }

        protected void LoadClausulas()
        {
            var procesoslist = this.ClausulaService.GetAllList();
            // A non-empty result is wrapped in an ObservableCollection. An empty list leaves
            // Clausulas null and a null result gives an empty collection; both count as 0 in
            // ActualizarEtiquetas and stop ClickSave at its first check.
            if (procesoslist != null)
                this.Clausulas = procesoslist.Count > 0 ? new ObservableCollection<ClausulaContratoListDto>(procesoslist) : null;
            else
                this.Clausulas = new ObservableCollection<ClausulaContratoListDto>();
        }

        protected void LoadContratos()
        {
            var procesoslist = this.ContratoService.GetAllList();
            // Same three-way handling as LoadClausulas: items are wrapped, an empty list gives
            // null and a null result gives an empty collection.
            if (procesoslist != null)
                this.Contratos = procesoslist.Count > 0 ? new ObservableCollection<ContratoListDto>(procesoslist) : null;
            else
                this.Contratos = new ObservableCollection<ContratoListDto>();
        }

        /// <summary>
        /// Collects the checked companies keyed by Id. A null or empty Empresas gives an empty
        /// dictionary, and two checked companies with the same Id make Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private Dictionary<int, EmpresaLaboralListadoDto> GetEmpresasSelected()
        {
            Dictionary<int, EmpresaLaboralListadoDto> empresasSelected = new Dictionary <int, EmpresaLaboralListadoDto>();
            if (this.Empresas != null)
            {
                foreach (var empresa in this.Empresas)
                {
                    if (empresa.IsSelected)
                    {
                        empresasSelected.Add(empresa.Id, empresa);
                    }
                }
            }
            return empresasSelected;
        }

        private void RunLoadEmpresas()
        {
            // The list returned by ObtenerEmpresas, run through the base class's RunWithLoading,
            // replaces Empresas and raises its notification.
            Empresas = RunWithLoading(ObtenerEmpresas);
        }

        /// <summary>
        /// Virtual so that a subclass can supply another company list. Here both arguments of
        /// GetEmpresasCentros are null, and each company carries its Centros, which ClickSave later
        /// flattens.
        /// </summary>
        protected virtual IList<EmpresaLaboralListadoDto> ObtenerEmpresas()
        {
            return ListadoService.GetEmpresasCentros(null, null);
        }

        #endregion

        #region listeners
        /// <summary>
        /// Copies a company's checked state onto every one of its centres, so checking a company
        /// selects all its centres for ClickSave and unchecking clears them; arguments of any other
        /// type are ignored.
        /// </summary>
        protected virtual void ListenerEmpresa(object obj)
        {
            if (obj is EmpresaLaboralListadoDto empresaDto)
            {
                if (empresaDto.IsSelected)
                {
                    foreach (var item in empresaDto.Centros)
                    {
                        item.IsSelected = true;
                    }
                }
                else
                {
                    foreach (var item in empresaDto.Centros)
                    {
                        item.IsSelected = false;
                    }
                }
            }
        }
        protected virtual void ListenerCentro(object obj)
        {
            if (this.BlockEmpresasSelectAll)
            {
                if (obj is CentroListadoDto centro)
                {
                    if (centro.IsSelected)
                    {
                        List<CentroListadoDto> que = new List<CentroListadoDto>();
                        que.Add(centro);
                    }
                }
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Root of the drive that holds the system directory, for example C:\ when the system
        /// directory is C:\Windows\System32.
        /// </summary>
        public string Root
        {
            get { return System.IO.Path.GetPathRoot(Environment.SystemDirectory); }
        }

        public bool ConservarClausulasEspecificasCentros { get; set; }
        public bool NoModificarClausulasMaestras { get; set; }
        /// <summary>
        /// A new value is also copied into MantenerClausulasExistentes, with a notification for
        /// both properties. Setting the same value does nothing, so the two differ only if
        /// MantenerClausulasExistentes is set directly.
        /// </summary>
        public bool ActualizarClausulasTrabajadores
        {
            get => actualizarClausulasTrabajadores;
            set 
            {
                if (value != actualizarClausulasTrabajadores)
                {
                    actualizarClausulasTrabajadores = value;
                    MantenerClausulasExistentes = value;

                    NotifyOfPropertyChange("ActualizarClausulasTrabajadores");
                    NotifyOfPropertyChange(() => MantenerClausulasExistentes);

                }
            }
        }

        public bool MantenerClausulasExistentes { get; set; }

        public IClausulaContratoService  ClausulaService { get; set; }
        public IContratoService ContratoService { get; set; }
        public IListadoService ListadoService { get; set; }
        public IPreferenciaService PreferenciaService { get; set; }
        public string LabelSeleccioneEmpresas
        {
            get => labelSeleccioneEmpresas;
            set
            {
                labelSeleccioneEmpresas = value;
                NotifyOfPropertyChange("LabelSeleccioneEmpresas");
            }
        }
        public string LabelSeleccioneContratos
        {
            get => labelSeleccioneContratos;
            set
            {
                labelSeleccioneContratos = value;
                NotifyOfPropertyChange("LabelSeleccioneContratos");
            }
        }
        public string LabelSeleccioneClausulas
        {
            get => labelSeleccioneClausulas;
            set
            {
                labelSeleccioneClausulas = value;
                NotifyOfPropertyChange("LabelSeleccioneClausulas");
            }
        }
        /// <summary>
        /// Unlike Contratos and Clausulas, this setter raises the notification even when the same
        /// list is assigned again.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> Empresas
        {
            get => empresas;
            set
            {
                empresas = value;
                NotifyOfPropertyChange("Empresas");
            }
        }
        /// <summary>
        /// Notifies only when a different reference is assigned; toggling IsSelected on items
        /// inside the same list raises nothing here.
        /// </summary>
        public IList<ContratoListDto> Contratos
        {
            get => this.contratos;
            set
            {
                if (value != contratos)
                {
                    contratos = value;
                    NotifyOfPropertyChange("Contratos");
                }
            }
        }
        public IList<ClausulaContratoListDto> Clausulas
        {
            get => this.clausulas;
            set
            {
                if (value != clausulas)
                {
                    clausulas = value;
                    NotifyOfPropertyChange("Clausulas");
                }
            }
        }

        /// <summary>
        /// Pushes the header check state onto every company. BlockEmpresasSelectAll is false while
        /// the loop runs and true afterwards, so code that reads the flag can tell item changes
        /// made by this loop from other ones. Before the first select-all the flag is also false.
        /// </summary>
        public bool GridViewEmpresasSelectAll
        {
            get => gridViewEmpresasSelectAll;
            set
            {
                BlockEmpresasSelectAll = false;
                gridViewEmpresasSelectAll = value;
                NotifyOfPropertyChange("GridViewEmpresasSelectAll");
                if (this.Empresas != null)
                {
                    foreach (EmpresaLaboralListadoDto empresa in this.Empresas)
                    {
                        empresa.IsSelected = gridViewEmpresasSelectAll;
                    }
                }
                BlockEmpresasSelectAll = true;
            }
        }

        /// <summary>
        /// Same pattern for clauses; the loop reads the property getter, which returns the value
        /// just stored in the field.
        /// </summary>
        public bool GridViewClausulasSelectAll
        {
            get => gridViewClausulasSelectAll;
            set
            {
                this.BlockClausulasSelectAll = false;
                gridViewClausulasSelectAll = value;
                NotifyOfPropertyChange("GridViewClausulasSelectAll");
                if (this.Clausulas != null)
                {
                    foreach (ClausulaContratoListDto clausula in this.Clausulas)
                    {
                        clausula.IsSelected = GridViewClausulasSelectAll;
                    }
                }
                this.BlockClausulasSelectAll = true;
            }
        }

        /// <summary>
        /// Same pattern for contracts, with BlockContratosSelectAll false only while the loop runs.
        /// </summary>
        public bool GridViewContratosSelectAll
        {
            get => gridViewContratosSelectAll;
            set
            {
                this.BlockContratosSelectAll = false;
                gridViewContratosSelectAll = value;
                NotifyOfPropertyChange("GridViewContratosSelectAll");
                if (this.Contratos != null)
                {
                    foreach (ContratoListDto contrato in this.Contratos)
                    {
                        contrato.IsSelected = gridViewContratosSelectAll;
                    }
                }
                BlockContratosSelectAll = true;
            }
        }

        /// <summary>
        /// These flags start false and stay true once the matching select-all property has been
        /// set.
        /// </summary>
        public bool BlockEmpresasSelectAll { get; set; }
        public bool BlockClausulasSelectAll { get; set; }
        public bool BlockContratosSelectAll { get; set; }

        #endregion
        /// <summary>
        /// Each label is the translated text followed by selected/total; for example, 3 checked
        /// companies out of 10 gives "(3/10)" after the text, and a null collection shows (0/0).
        /// The labels change only when this method runs, and the select-all setters do not call it.
        /// </summary>
        public void ActualizarEtiquetas()
        {
            var empresasCount = this.Empresas == null ? 0 : this.Empresas.Count();
            var empresasSelectedCount = this.Empresas == null ? 0 : this.Empresas.Where(e => e.IsSelected).Count();
            LabelSeleccioneEmpresas = ResourceProviderFactory.TranslateLabel("SeleccioneEmpresas") + " (" + empresasSelectedCount + "/" + empresasCount + ")";

            var contratosCount = this.Contratos == null ? 0 : this.Contratos.Count();
            var contratosSelectedCount = this.Contratos == null ? 0 : this.Contratos.Where(c => c.IsSelected).Count();
            LabelSeleccioneContratos = ResourceProviderFactory.TranslateLabel("SeleccioneContratos") + " (" + contratosSelectedCount + "/" + contratosCount + ")";

            var clausulasCount = this.Clausulas == null ? 0 : this.Clausulas.Count();
            var clausulasSelectedCount = this.Clausulas == null ? 0 : this.Clausulas.Where(c => c.IsSelected).Count();
            LabelSeleccioneClausulas = ResourceProviderFactory.TranslateLabel("SeleccioneClausulas") + " (" + clausulasSelectedCount + "/" + clausulasCount + ")";
        }

        /// <summary>
        /// Checks run in order. At least one clause and one contract must be checked, and, only
        /// when NoModificarClausulasMaestras is true, at least one company. Each failure shows a
        /// message and returns before the confirmation.
        /// </summary>
        public void ClickSave()
        {
            // Cláusulas
            if (this.Clausulas == null || !this.Clausulas.Any(x => x.IsSelected) || this.Contratos == null || !this.Contratos.Any(x => x.IsSelected))
            {
                DisplayMessagesHelper.ShowMessageBox("!", Resources.Labels.DebeSeleccionarAlgunnaClausulaYContratoAlMenos);
                return;
            }

            if (NoModificarClausulasMaestras)
            {
                if (!empresas.Any(x => x.IsSelected ))
                {
                    DisplayMessagesHelper.ShowMessageBox(Resources.Labels.Error, Resources.Labels.CentrosError, System.Windows.MessageBoxImage.Warning);
                    return;
                }
            }

            // Nothing is changed unless the user confirms; declining simply returns.
            if (DisplayMessagesHelper.ShowConfirmationBox("", "¿Está seguro de que desea realizar la asignacion masiva de las clausulas? Se recomienda hacer una copia de seguridad."))
            {
                // The service call runs synchronously while the loading decorator is shown, and
                // the success notification appears once the call returns.
                IsLoadingDecoratorVisible = true;


                // Centres are chosen by their own IsSelected, not their company's, so a centre
                // checked under an unchecked company is still included. When
                // NoModificarClausulasMaestras is false, no company check ran, so this centre list
                // may be empty.
                this.ClausulaService.AsignarClausulasMasivas(
                    this.Empresas.SelectMany(x => x.Centros).Where(x => x.IsSelected).ToList(),
                    this.Contratos.Where(x => x.IsSelected).ToList(),
                    this.Clausulas.Where(x => x.IsSelected).ToList(),
                    ConservarClausulasEspecificasCentros,
                    ActualizarClausulasTrabajadores,
                    NoModificarClausulasMaestras
                    );



                IsLoadingDecoratorVisible = false;

                DisplayMessagesHelper.ShowNotificationCustom(string.Empty, "Asignación correcta", false, null);
            }

        }
    }

}
