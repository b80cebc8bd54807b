/*
 * Edit view model for a worker (TrabajadorDto) and its currently selected ficha (SelectedFicha).
 * It exposes bindable properties for bonifications, contract clauses, substitute workers, Social
 * Security regime flags, salary figures and panel visibility. Several setters write back into
 * SelectedFicha instead of only storing a value, so the ficha must be loaded before they run.
 * Change listeners registered through AddPropertyToListen on the worker, the ficha, its
 * departments and its CCC payment data route edits to handlers such as SyncFichaList,
 * CategoriaConvenioChanged and PuestoDeTrabajoChanged.
 */
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Messages.Operations;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel,
        IEditPermissionRestriction, IHandle<DuplicateDtoMessage>, IHandle<ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>, IHandle<SelectedEmpresaChanged>, IHandle<DeudaFinalizadaMessage>,
        IHandle<Liquidacion>, IHandle<UpdateDtoMessage>
    {
        #region Propiedades

        /// <summary>
        /// Acts as a one-shot action rather than a stored selection. Picking a master bonification
        /// creates worker bonification rows from the ficha's contract and identification data and
        /// appends them to the contract. It then resets itself to null so the same bonification can
        /// be picked again.
        /// </summary>
        public BonificacionDto SelectedBonificacion
        {
            get { return selectedBonificacion; }
            set
            {
                // Because the field is reset to null after every pick, a binding that pushes null
                // back returns here without creating anything.
                if (Equals(value, selectedBonificacion)) return;

                selectedBonificacion = value;

                NotifyOfPropertyChange("SelectedBonificacion");

                // SelectedFicha and its DatosContrato and DatosIdentificacion must be loaded
                // before a bonification is picked.
                var newBonificaciones = TrabajadorService.NewBonificacionTrabajador(SelectedBonificacion,
                    SelectedFicha.DatosContrato, SelectedFicha.DatosIdentificacion);

                foreach (var selected in newBonificaciones)
                {
                    selected.Bonificacion = SelectedBonificacion;
                    selected.EnableTrackChanges();

                    // An existing entry with the same Codigo that is still in force on the new
                    // FechaConcesion makes the new grant start the day after that expiry. For
                    // example, if the existing entry expires on the 31st and the new one was
                    // granted on the 15th, the new FechaConcesion becomes the 1st of the next
                    // month.
                    if (SelectedFicha.DatosContrato.Bonificaciones.Any
                        (x => x.Bonificacion != null &&
                            x.Bonificacion.Codigo == selected.Bonificacion.Codigo &&
                            x.FechaVencimiento != null &&
                            x.FechaVencimiento >= selected.FechaConcesion))
                    {
                        // FirstOrDefault uses the first matching entry in list order, not
                        // necessarily the one with the latest FechaVencimiento. The Any check
                        // above guarantees a match exists, so FechaVencimiento.Value is set.
                        selected.FechaConcesion = SelectedFicha.DatosContrato.Bonificaciones.FirstOrDefault
                            (x => x.Bonificacion != null &&
                                x.Bonificacion.Codigo == selected.Bonificacion.Codigo &&
                                x.FechaVencimiento != null &&
                                x.FechaVencimiento >= selected.FechaConcesion).FechaVencimiento.Value.AddDays(1);
                    }
                    
                    SelectedFicha.DatosContrato.Bonificaciones.Add(selected);
                }

                // Last() requires the service to return at least one row. The most recently
                // created row becomes the selected worker bonification.
                SelectedBonificacionTrabajador = newBonificaciones.Last();

                // The field is cleared directly and the change is then raised, so the picker shows
                // nothing selected without going through this setter again.
                selectedBonificacion = null;

                NotifyOfPropertyChange("SelectedBonificacion");
            }
        }

        public BonificacionTrabajadorDto SelectedBonificacionTrabajador
        {
            get { return selectedBonificacionTrabajador; }
            set
            {
                if (Equals(value, selectedBonificacionTrabajador)) return;
                selectedBonificacionTrabajador = value;
                NotifyOfPropertyChange("SelectedBonificacionTrabajador");
            }
        }

        public int SelectedFichaTab
        {
            get { return selectedFichaTab; }
            set
            {
                if (value != selectedFichaTab)
                {
                    selectedFichaTab = value;
                    NotifyOfPropertyChange(() => SelectedFichaTab);
                }
            }
        }

        /// <summary>
        /// Auto-property with no change notification, so assignments from the department handlers
        /// below do not update bindings by themselves.
        /// </summary>
        public DepartamentoAsociadoDto SelectedDepartamento { get; set; }

        public bool SelectedRegimenIsFrutasHortalizas
        {
            get
            {
                // Any null link in the chain gives false. Otherwise the result is true only when
                // the first calculation condition whose CondicionCalculo code is "37" has
                // IsApplied set to true.
                return SelectedFicha != null && SelectedFicha.DatosParametros != null &&
                       SelectedFicha.DatosParametros.IndicadoresCalculo != null &&
                       SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador != null &&
                       SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador
                            .Where(x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == "37")
                            .FirstOrDefault()?.IsApplied == true;
            }
        }

        public bool HasRegimenAgrario
        {
            get
            {
                // Any null link from the ficha to RegimenLaboral gives false, as in the two regime
                // checks that follow.
                return SelectedFicha != null
                       && SelectedFicha.DatosIdentificacion != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.GeneralAgrario;
            }
        }

		public bool HasRegimenArtistas
		{
			get
			{
				return SelectedFicha != null
					   && SelectedFicha.DatosIdentificacion != null
					   && SelectedFicha.DatosIdentificacion.CentroTrabajo != null
					   && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null
					   && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null
					   && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.Artistas;
			}
		}

		public bool HasRegimenEmpleadosHogar
        {
            get
            {
                return SelectedFicha != null
                       && SelectedFicha.DatosIdentificacion != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null
                       && SelectedFicha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.EmpleadosHogar;
            }
        }

        public IList<TrabajadorSustitutoDto> TrabajadoresSustitutos
        {
            get { return trabajadoresSustitutos; }
            set
            {
                if (Equals(value, trabajadoresSustitutos)) return;
                trabajadoresSustitutos = value;
                NotifyOfPropertyChange(() => TrabajadoresSustitutos);
            }
        }

        public TrabajadorSustitutoDto SelectedTrabajadorSustituto
        {
            get { return selectedTrabajadorSustituto; }
            set
            {
                if (Equals(value, selectedTrabajadorSustituto)) return;
                selectedTrabajadorSustituto = value;

                // Choosing a substitute copies its NAF into the contract's
                // NAFTrabajadorSustituido. Clearing the selection to null leaves the previously
                // copied NAF in place.
                if (SelectedTrabajadorSustituto != null)
                {
                    SelectedFicha.DatosContrato.DatosContratoAfiliacion.NAFTrabajadorSustituido =
                            SelectedTrabajadorSustituto.NAF;
                }
                NotifyOfPropertyChange("SelectedTrabajadorSustituto");
            }
        }

        public NewItemRowPosition ConceptosSalarialesNewRowPosition
        {
            get
            {
                // The grid offers a bottom new-item row only when there is at least one selectable
                // salary concept. A null or empty list hides the new-item row.
                return (SelectableConceptosSalariales != null &&
                       SelectableConceptosSalariales.Count > 0)
                    ? NewItemRowPosition.Bottom
                    : NewItemRowPosition.None;
            }
        }

        public override bool IsDirty
        {
            // The worker counts as dirty if either the worker DTO or the ficha reports changes.
            // SelectedItem must be non-null here.
            get { return SelectedItem.HasChanges || (SelectedFicha != null && SelectedFicha.HayCambios()); }
        }

        protected override void OnSelectedItemChanged()
        {
            // The ficha belongs to the previously selected worker, so it is dropped before the
            // base class handles the new item. InitTrabajador runs afterwards so it sees the new
            // SelectedItem.
            if (SelectedFicha != null)
                SelectedFicha = null;

            base.OnSelectedItemChanged();
            InitTrabajador();
        }

        public string Ejercicio
        {
            get { return ejercicio; }
            set
            {
                if (ejercicio == value) return;
                ejercicio = value;
                NotifyOfPropertyChange("Ejercicio");
            }
        }

        /// <summary>
        /// The estimated salary and yearly figures are only stored here, and notifications are
        /// raised only when the value actually changes.
        /// </summary>
        public decimal? SalarioBrutoAnualEstimado
        {
            get { return salarioBrutoAnualEstimado; }
            set
            {
                if (salarioBrutoAnualEstimado == value) return;
                salarioBrutoAnualEstimado = value;
                NotifyOfPropertyChange("SalarioBrutoAnualEstimado");
            }
        }

        public decimal? SalarioBrutoMensualEstimado
        {
            get { return salarioBrutoMensualEstimado; }
            set
            {
                if (salarioBrutoMensualEstimado == value) return;
                salarioBrutoMensualEstimado = value;
                NotifyOfPropertyChange("SalarioBrutoMensualEstimado");
            }
        }

        public decimal? RetribucionesEjercicio
        {
            get { return retribucionesEjercicio; }
            set
            {
                if (retribucionesEjercicio == value) return;
                retribucionesEjercicio = value;
                NotifyOfPropertyChange("RetribucionesEjercicio");
            }
        }

        public decimal? RetencionesEjercicio
        {
            get { return retencionesEjercicio; }
            set
            {
                if (retencionesEjercicio == value) return;
                retencionesEjercicio = value;
                NotifyOfPropertyChange("RetencionesEjercicio");
            }
        }

        public decimal? DescuentosSegurosSociales
        {
            get { return descuentosSegurosSociales; }
            set
            {
                if (descuentosSegurosSociales == value) return;
                descuentosSegurosSociales = value;
                NotifyOfPropertyChange("DescuentosSegurosSociales");
            }
        }

        public IList<BancoDto> Bancos
        {
            get
            {
                // Banks are loaded from the service on the first read and cached for the life of
                // the view model. A null result is fetched again on the next read.
                if (bancos == null)
                    bancos = EmpresaLaboralService.GetBancos();

                return bancos;
            }
        }

        public IList<ClausulaContratoDto> ClausulasMaestras
        {
            get
            {
                // All master clauses are fetched again on every read. When the contract has worker
                // clauses, master clauses already linked to one of them by Id are filtered out, so
                // the list offers only clauses not yet added. SelectedFicha must be non-null
                // because it is dereferenced here.
                clausulasMaestras = ClausulaContratoService.GetAll();
                if (clausulasMaestras != null && SelectedFicha.DatosContrato != null && SelectedFicha.DatosContrato.ClausulasTrabajador != null)
                {   
                    return clausulasMaestras.Where(cm => !SelectedFicha.DatosContrato.ClausulasTrabajador.Where(x => x.ClausulaContratoMaestro != null)
                        .Select(c => c.ClausulaContratoMaestro.Id).Contains(cm.Id)).ToList();
                }

                return clausulasMaestras;
            }
            set
            {
                clausulasMaestras = value;
                NotifyOfPropertyChange("ClausulasMaestras");
            }
        }

        public ClausulaContratoTrabajadorDto SelectedClausula
        {
            get { return selectedClausula; }
            set
            {
                selectedClausula = value;
                NotifyOfPropertyChange("SelectedClausula");
                // Changing the selected clause raises ClausulasMaestras so the available-clause
                // list is recomputed against the current worker clauses.
                NotifyOfPropertyChange(() => ClausulasMaestras);
            }
        }

        public IList<PuestoTrabajoDto> PuestosDeTrabajo
        {
            get { return puestosDeTrabajo; }
            set
            {
                if (value != puestosDeTrabajo)
                {
                    puestosDeTrabajo = value;
                    NotifyOfPropertyChange("PuestosDeTrabajo");
                }
            }
        }

        public IList<AgenciaColocacionDto> AgenciasColocacion
        {
            get { return agenciasColocacion; }
            set
            {
                if (value != agenciasColocacion)
                {
                    agenciasColocacion = value;
                    NotifyOfPropertyChange("AgenciasColocacion");
                }
            }
        }

        public IList<CuentaBancoDto> CuentasBanco
        {
            get { return cuentasBanco; }
            set
            {
                if (value != cuentasBanco)
                {
                    cuentasBanco = value;
                    NotifyOfPropertyChange("CuentasBanco");
                }
            }
        }

        public Visibility VisibilityFormaPago
        {
            get { return visibilityFormaPago; }
            set
            {
                visibilityFormaPago = value;
                NotifyOfPropertyChange("VisibilityFormaPago");
            }
        }

        public Visibility FichaPanelVisibility
        {
            get { return fichaPanelVisibility; }
            set
            {
                fichaPanelVisibility = value;
                NotifyOfPropertyChange("FichaPanelVisibility");
            }
        }

        public Visibility GeneralPanelVisibility
        {
            get { return generalPanelVisibility; }
            set
            {
                generalPanelVisibility = value;
                NotifyOfPropertyChange("GeneralPanelVisibility");
            }
        }

        public bool LoadingIndicatorVisible
        {
            get { return loadingIndicatorVisible; }
            set
            {
                loadingIndicatorVisible = value;
                NotifyOfPropertyChange("LoadingIndicatorVisible");
            }
        }

        /// <summary>
        /// Inverse of TiempoParcialIsEnabled: the element is visible while the part-time option is
        /// disabled and collapsed once it is enabled.
        /// </summary>
        public Visibility TiempoParcialVisibility => TiempoParcialIsEnabled ? Visibility.Collapsed : Visibility.Visible;

        public string TiempoParcialToolTip
        {
            get
            {
                var toolTipMessage = string.Empty;

                // The agrarian regime is checked first, so it takes precedence over the artists
                // regime. Any other regime yields an empty tooltip.
                if (HasRegimenAgrario)
                    toolTipMessage = string.Format(Labels.TiempoParcialToolTip, Labels.RegimenAgrario1);
                else if (HasRegimenArtistas)
                    toolTipMessage = string.Format(Labels.TiempoParcialToolTip, Labels.RegimenArtistas);

                return toolTipMessage;
            }
        }

        public bool TiempoParcialIsEnabled
        {
            get { return tiempoParcialIsEnabled; }
            set
            {
                // The visibility, tooltip and DistribucionJornadaIsEnabled values are computed
                // from this flag and have no setters of their own, so their change notifications
                // are raised here.
                tiempoParcialIsEnabled = value;
                NotifyOfPropertyChange("TiempoParcialIsEnabled");
                NotifyOfPropertyChange(() => TiempoParcialVisibility);
                NotifyOfPropertyChange(() => TiempoParcialToolTip);
                NotifyOfPropertyChange(() => DistribucionJornadaIsEnabled);
            }
        }

        public bool DistribucionJornadaIsEnabled
        {
            // Working-day distribution is editable for part-time contracts and always editable
            // under the general agrarian regime.
            get { return TiempoParcialIsEnabled || HasRegimenAgrario; }
        }

        #endregion

        #region Metodos

        private void InitTrabajadorPropertyListeners(TrabajadorDto trabajador)
        {
            // Edits to these worker fields are routed to their handlers. Each call registers
            // another set of listeners for the given worker instance.
            AddPropertyToListen(() => trabajador.NifCif, ProcessNif);
            AddPropertyToListen(() => trabajador.NAF, ProcessNaf);
            AddPropertyToListen(() => trabajador.TipoDocumento, OnTipoDocumentChanged);
            AddPropertyToListen(() => trabajador.FechaNacimiento, OnFechaNacimientoChanged);
        }

        #endregion
        
        /// <summary>
        /// Actualizar las clausulas del contrato
        /// </summary>
        /// <param name="changed">DatosContratoDto</param>
        public void UpdateClausulasContrato(object changed)
        {
            // Any argument that is not a DatosContratoDto with a Contrato skips the clause update,
            // but the master clause list is still refreshed at the end.
            var datosContrato = changed as DatosContratoDto;

            if (datosContrato != null && datosContrato.Contrato != null)
            {
                // When the worker already has clauses and the work centre has clauses for this
                // contract code, the user chooses. Answering anything other than Yes replaces the
                // worker's clauses with the centre's, and Yes keeps them. The service is queried
                // again for each check and assignment.
                if (SelectedFicha.DatosContrato.ClausulasTrabajador != null 
                    && SelectedFicha.DatosContrato.ClausulasTrabajador.Count > 0 
                    && ClausulaContratoService.GetClausulasContratoCentro(datosContrato.Contrato.Codigo, SelectedFicha.DatosIdentificacion.CentroTrabajo.Id).Count > 0)
                {
                    if (DXMessageBox.Show("¿Desea mantener las cláusulas del trabajador? " +
                        "En caso contrario estas se eliminarán y se añadirán las cláusulas asignadas del contrato del centro", 
                        "Clausulas de contrato", 
                        MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                    {
                        SelectedFicha.DatosContrato.ClausulasTrabajador = ClausulaContratoService.
                            GetClausulasContratoCentro(datosContrato.Contrato.Codigo, SelectedFicha.DatosIdentificacion.CentroTrabajo.Id);
                    }
                }
                else if (ClausulaContratoService.GetClausulasContratoCentro(datosContrato.Contrato.Codigo, SelectedFicha.DatosIdentificacion.CentroTrabajo.Id).Count > 0)
                {
                    SelectedFicha.DatosContrato.ClausulasTrabajador = ClausulaContratoService.
                            GetClausulasContratoCentro(datosContrato.Contrato.Codigo, SelectedFicha.DatosIdentificacion.CentroTrabajo.Id);
                }
                
            }

            // Runs on every path so that master clauses already linked to the new or kept worker
            // clauses drop out of the available list.
            NotifyOfPropertyChange(() => ClausulasMaestras); 

        }

        private void InitFichaSyncListeners(FichaDto ficha)
        {
            // Numero, Contrato, FechaAlta, FechaBaja, Tarifa and ContratoTiempoParcial resync the
            // ficha list. Tarifa has a second listener for the tariff group handler, and category
            // and job-position changes have dedicated handlers.
            AddPropertyToListen(() => ficha.Numero, _ => SyncFichaList());
            AddPropertyToListen(() => ficha.DatosContrato.Contrato, o => SyncFichaList());
            AddPropertyToListen(() => ficha.DatosContrato.FechaAlta, o => SyncFichaList());
            AddPropertyToListen(() => ficha.DatosContrato.FechaBaja, o => SyncFichaList());
            AddPropertyToListen(() => ficha.DatosContrato.Tarifa, o => SyncFichaList());
            AddPropertyToListen(() => ficha.DatosContrato.Tarifa, o => GrupoTarifaChanged());
            AddPropertyToListen(() => ficha.DatosIdentificacion.CategoriaConvenio, CategoriaConvenioChanged);
            AddPropertyToListen(() => ficha.DatosIdentificacion.PuestoDeTrabajo, PuestoDeTrabajoChanged);
            AddPropertyToListen(() => ficha.DatosContrato.ContratoTiempoParcial, o => SyncFichaList());

            // A null department collection is replaced with an empty observable one so the
            // CollectionChanged subscription below can attach.
            if (ficha.Departamentos == null)
                ficha.Departamentos = new ObservableCollection<DepartamentoAsociadoDto>();

            // Departments that already exist are initialised in the loop below. Departments added
            // later are initialised through this event handler.
            ficha.Departamentos.CollectionChanged += DepartamentosCollectionChanged;

            foreach (var departamento in ficha.Departamentos)
            {
                InitDepartamentoAsociado(departamento);
            }

            // FormasPago and its DatosCCCPago collection must be non-null. These are +=
            // subscriptions, so running this method twice on the same ficha attaches each handler
            // twice.
            ficha.DatosParametros.FormasPago.DatosCCCPago.CollectionChanged += DatosCCCPagoCollectionChanged;
         
            InitDatosCCC(ficha);
        }

        private void PuestoDeTrabajoChanged(object obj)
        {
            // Funciones is filled from the job position only while it is empty, so text the user
            // has already entered is never overwritten. A position with null or empty functions
            // leaves Funciones as an empty string.
            if (String.IsNullOrEmpty(SelectedFicha.DatosIdentificacion.Funciones) && SelectedFicha.DatosIdentificacion.PuestoDeTrabajo != null)
                SelectedFicha.DatosIdentificacion.Funciones = string.IsNullOrEmpty(SelectedFicha.DatosIdentificacion.PuestoDeTrabajo.Funciones) ? string.Empty : SelectedFicha.DatosIdentificacion.PuestoDeTrabajo.Funciones;
        }

        private void DepartamentosCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are handled, and removals are ignored. When several items arrive
            // together, each one is initialised and the last one ends up as SelectedDepartamento.
            if (e == null || e.NewItems == null) return;
            foreach (var newItem in e.NewItems)
            {
                InitDepartamentoAsociado((DepartamentoAsociadoDto)newItem);
                SelectedDepartamento = (DepartamentoAsociadoDto)newItem;
            }
        }

        public void NewDepartamento(InitNewRowEventArgs args)
        {
            // The grid's new-item row may not hold a DepartamentoAsociadoDto yet, in which case a
            // fresh one is created by the service. Handled is set after initialisation so the grid
            // does not apply its own new-row setup.
            var selected = ((TableView) args.Source).NewItemRowData.Row as DepartamentoAsociadoDto;
            if (selected == null)
                selected = TrabajadorService.NewDepartamentoAsociadoDto();

            InitDepartamentoAsociado(selected);
            args.Handled = true;
            SelectedDepartamento = selected;
        }
    }
}
