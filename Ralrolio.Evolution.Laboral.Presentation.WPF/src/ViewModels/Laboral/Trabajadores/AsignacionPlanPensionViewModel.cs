/*
 * Assigns a company pension plan to a set of workers over a period. Choosing a company reloads its
 * centres and picks one automatically. Choosing a centre reloads that centre's plans and workers
 * behind a loading indicator, so the chain company, then centre, then plans and workers drives
 * every list. Initialize starts the chain from the current user's selected company. Workers are
 * ticked through IsSelected, optionally only among the rows the grid filter leaves visible, and
 * Save checks company, centre, plan and selection before calling the plan service with the period
 * bounds.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
	using Ralrolio.Core.Application.Interfaces;
	using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
	using Ralrolio.Core.Presentation;
	using Ralrolio.Core.Presentation.Helpers;
	using Ralrolio.Core.Presentation.Restricters;
	using Ralrolio.Evolution.Application.Authorization;
	using Ralrolio.Evolution.Application.Services.Interfaces;
	using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
	using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
	using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
	using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
	using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
	using Caliburn.Micro;
	using DevExpress.Xpf.Grid;
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;

	[AccessPermissionRestriction("AccesoAsignacionPlanPension")]
	public class AsignacionPlanPensionViewModel : DXDockingScreen, IAsignacionPlanPensionViewModel
	{
		#region Services

		private IPlanPensionService PlanPensionService { get; set; }
		private IEmpresaLaboralService EmpresaLaboralService { get; set; }
		private ITrabajadorService TrabajadorService { get; set; }
		private IConvenioService ConvenioService { get; set; }
		private ICategoriaService CategoriaService { get; set; }
		private IRalrolioAuthenticationProvider RalrolioAuthenticationProvider { get; set; }

		#endregion Services

		#region Constructor

		public AsignacionPlanPensionViewModel(IPlanPensionService planPensionService, IEmpresaLaboralService empresaLaboralService,
			ITrabajadorService trabajadorService,
			IEventAggregator eventAggregator, ILayoutService layoutService, IConvenioService convenioService, ICategoriaService categoriaService,
			IRalrolioAuthenticationProvider ralrolioAuthenticationProvider)
		{
			EmpresaLaboralService = empresaLaboralService;
			TrabajadorService = trabajadorService;
			ConvenioService = convenioService;
			CategoriaService = categoriaService;
			PlanPensionService = planPensionService;
			RalrolioAuthenticationProvider = ralrolioAuthenticationProvider;
			// Initialize must run after the services are assigned, because setting EmpresaSelected
			// at once calls the centre, plan and worker services through the property setters.
			Initialize();
		}

		#endregion Constructor

		#region Propiedades

		private string labelSeleccioneTrabajadores;

		/// <summary>
		/// ActualizarEtiquetas writes this value, and the setter notifies even when the text has
		/// not changed.
		/// </summary>
		public string LabelSeleccioneTrabajadores
		{
			get { return labelSeleccioneTrabajadores; }
			set
			{
				labelSeleccioneTrabajadores = value;
				NotifyOfPropertyChange("LabelSeleccioneTrabajadores");
			}
		}

		private ObservableCollection<EmpresaLaboralListDto> empresas;

		public ObservableCollection<EmpresaLaboralListDto> Empresas
		{
			get { return empresas; }
			set
			{
				if (empresas != value)
				{
					empresas = value;
					NotifyOfPropertyChange(() => Empresas);
				}
			}
		}

		private ObservableCollection<CentroListDto> centros;

		public ObservableCollection<CentroListDto> Centros
		{
			get { return centros; }
			set
			{
				if (centros != value)
				{
					centros = value;
					NotifyOfPropertyChange(() => Centros);
				}
			}
		}

		private ObservableCollection<TrabajadorListDto> trabajadores;

		public ObservableCollection<TrabajadorListDto> Trabajadores
		{
			get { return trabajadores; }
			set
			{
				if (trabajadores != value)
				{
					trabajadores = value;
					NotifyOfPropertyChange(() => Trabajadores);
				}
			}
		}

		private ObservableCollection<TrabajadorListDto> trabajadoresFiltrados;

		/// <summary>
		/// Holds the rows the workers grid currently shows after its filter, refreshed by the two
		/// grid event handlers below. It stays null until the first event, and while it is null,
		/// select-all applies to every worker.
		/// </summary>
		public ObservableCollection<TrabajadorListDto> TrabajadoresFiltrados
		{
			get { return trabajadoresFiltrados; }
			set
			{
				if (trabajadoresFiltrados != value)
				{
					trabajadoresFiltrados = value;
					NotifyOfPropertyChange(() => TrabajadoresFiltrados);
				}
			}
		}

		private ObservableCollection<PlanPensionEmpresaDto> planes;

		public ObservableCollection<PlanPensionEmpresaDto> Planes
		{
			get { return planes; }
			set
			{
				if (planes != value)
				{
					planes = value;
					NotifyOfPropertyChange(() => Planes);
				}
			}
		}

		private EmpresaLaboralListDto empresaSelected;

		public EmpresaLaboralListDto EmpresaSelected
		{
			get { return empresaSelected; }
			set
			{
				// UpdateCentros runs before the notification, so the centre, plans and workers are
				// already reloaded when the change is announced. Setting null leaves Centros as
				// they were, because UpdateCentros needs a company.
				if (value != empresaSelected)
				{
					empresaSelected = value;
					UpdateCentros();
					NotifyOfPropertyChange("EmpresaSelected");
				}
			}
		}

		private CentroListDto centroSelected;

		public CentroListDto CentroSelected
		{
			get
			{
				return centroSelected;
			}
			set
			{
				if (value != centroSelected)
				{
					centroSelected = value;

					// Plans load before workers, and both need a company and a centre. Setting the
					// centre to null empties Trabajadores through LoadTrabajadores but leaves
					// Planes unchanged.
					RunWithLoading(() =>
					{
						UpdatePlanes();
						LoadTrabajadores();
					});

					NotifyOfPropertyChange("CentroSelected");
				}
			}
		}

		private PlanPensionEmpresaDto planSelected;

		/// <summary>
		/// UpdatePlanes resets this to null on every centre change, so a plan must be chosen again
		/// after switching centre.
		/// </summary>
		public PlanPensionEmpresaDto PlanSelected
		{
			get { return planSelected; }
			set
			{
				if (value != planSelected)
				{
					planSelected = value;
					NotifyOfPropertyChange("PlanSelected");
				}
			}
		}

		private TrabajadorListDto trabajadorSelected;

		public TrabajadorListDto TrabajadorSelected
		{
			get { return trabajadorSelected; }
			set
			{
				if (value != trabajadorSelected)
				{
					trabajadorSelected = value;
					NotifyOfPropertyChange("TrabajadorSelected");
				}
			}
		}

		private bool mostrarTrabajadoresBaja;

		public bool MostrarTrabajadoresBaja
		{
			get { return mostrarTrabajadoresBaja; }
			set
			{
				if (value != mostrarTrabajadoresBaja)
				{
					mostrarTrabajadoresBaja = value;
					NotifyOfPropertyChange("MostrarTrabajadoresBaja");
					// Turning the flag on reloads the full list from the service. Turning it off
					// filters the list in memory without a service call, keeping rows that are
					// active in the period or have no FechaBaja. Rows removed this way come back
					// only through a reload.
					if (mostrarTrabajadoresBaja)
						RunWithLoading(() =>
						{
							LoadTrabajadores();
						});
					else
						Trabajadores = new ObservableCollection<TrabajadorListDto>(Trabajadores.Where(x => x.ActivoEnDichoPeriodo() || x.FechaBaja == null).ToList());
				}
			}
		}
		
		private bool gridViewTrabajadoresSelectAll;

		public bool GridViewTrabajadoresSelectAll
		{
			get { return gridViewTrabajadoresSelectAll; }
			set
			{
				gridViewTrabajadoresSelectAll = value;
				NotifyOfPropertyChange("GridViewTrabajadoresSelectAll");
				// Nothing is selected while Trabajadores is null. The selection is reapplied on
				// every set, even when the value is unchanged.
				if (Trabajadores != null) SetIsSelectedByFilterTrabajadores(Trabajadores, TrabajadoresFiltrados, value);
			}
		}

		/// <summary>
		/// Sets IsSelected on each item of lista that also appears in listaFiltrada, compared by
		/// reference, and a null listaFiltrada means every item. Example: with 10 workers and a
		/// filter showing 3, value true ticks those 3 and leaves the other 7 unchanged.
		/// </summary>
		public virtual void SetIsSelectedByFilterTrabajadores<TListDto>(ObservableCollection<TListDto> lista, ObservableCollection<TListDto> listaFiltrada, bool value) where TListDto : TrabajadorListDto
		{
			foreach (var obj in lista)
			{
				if (listaFiltrada == null || listaFiltrada.Any(x => x == obj))
				{
					obj.IsSelected = value;
				}
			}
		}

		/* CRITERIOS */

		#region periodoInicial

		protected DateTime periodoInicial;

		/// <summary>
		/// Initialize sets this to DateTime.Now, and Save passes it as the start of the plan
		/// assignment.
		/// </summary>
		public virtual DateTime PeriodoInicial
		{
			get { return periodoInicial; }
			set
			{
				if (periodoInicial != value)
				{
					periodoInicial = value;
					NotifyOfPropertyChange("PeriodoInicial");
				}
			}
		}

		#endregion periodoInicial

		#region periodoFinal

		protected DateTime? periodoFinal;

		/// <summary>
		/// Stays null unless the user sets it, and Save passes it unchanged as the end of the
		/// assignment.
		/// </summary>
		public virtual DateTime? PeriodoFinal
		{
			get { return periodoFinal; }
			set
			{
				if (periodoFinal != value)
				{
					periodoFinal = value;
					NotifyOfPropertyChange("PeriodoFinal");
				}
			}
		}

		#endregion periodoFinal

		/* FIN CRITERIOS */

		#endregion Propiedades

		private void Initialize()
		{
			// Only entries flagged IsMainCentro are offered as companies. Centros and Trabajadores
			// start empty so the bindings do not see null before a company is chosen.
			Empresas = new ObservableCollection<EmpresaLaboralListDto>(EmpresaLaboralService.GetAll().Where(x => x.IsMainCentro));
			Centros = new ObservableCollection<CentroListDto>();
			Trabajadores = new ObservableCollection<TrabajadorListDto>();
			// The default company is matched on EmpresaId, not Id, against the user's selected
			// company. If nothing matches, EmpresaSelected stays null and the centre and worker
			// lists stay empty.
			int idEmpresa = RalrolioUserProvider.GetCurrentUser().SelectedEmpresa.Id;
			EmpresaSelected = Empresas.Where(x => (x.EmpresaId == idEmpresa)).FirstOrDefault();
			PeriodoInicial = DateTime.Now;
		}

		private void UpdateCentros()
		{
			if (EmpresaSelected != null)
			{
				// Centres are fetched by the row's Id, while the default company was matched on
				// EmpresaId.
				Centros = new ObservableCollection<CentroListDto>(EmpresaLaboralService.GetCentros(EmpresaSelected.Id));
				if (Centros != null && Centros.Count > 0)
				{
					// Prefers the centre whose Codigo is "0", and otherwise the one with the
					// lowest Id. Example: centres with Codigo 3 and Id 7, and Codigo 5 and Id 4,
					// give Id 4. Each assignment runs the CentroSelected setter, so plans and
					// workers load here. If no "0" centre exists and one was already selected, the
					// first assignment sets it to null and clears the workers before the fallback
					// reloads them.
					CentroSelected = Centros.Where(x => x.Codigo == "0").FirstOrDefault();
					if (CentroSelected == null)
					{
						CentroSelected = Centros.OrderBy(x => x.Id).FirstOrDefault();
					}
				}
			}
		}

		private void UpdatePlanes()
		{
			if (EmpresaSelected != null && CentroSelected != null)
			{
				// Plans depend only on the centre. PlanSelected is cleared so that a plan chosen
				// for the previous centre is not carried over.
				Planes = new ObservableCollection<PlanPensionEmpresaDto>(PlanPensionService.GetPlanesCentro(CentroSelected.Id));
				PlanSelected = null;
			}
		}

		private void LoadTrabajadores()
		{
			if (EmpresaSelected != null && CentroSelected != null)
			{
				var trabajadoresAll = TrabajadorService.GetTrabajadoresAsignacionConveniosCategoria(EmpresaSelected.Id, CentroSelected.Id);
				// While baja workers are hidden, only those with ActivoEnDichoPeriodo() true or no
				// FechaBaja are kept. A null result from the service leaves the previous
				// Trabajadores untouched.
				if (!MostrarTrabajadoresBaja && trabajadoresAll != null && trabajadoresAll.Count > 0)
				{
					Trabajadores = new ObservableCollection<TrabajadorListDto>(trabajadoresAll.Where(x => x.ActivoEnDichoPeriodo() || x.FechaBaja == null).ToList());
				}
				else if (trabajadoresAll != null)
				{
					Trabajadores = new ObservableCollection<TrabajadorListDto>(trabajadoresAll);
				}
			}
			else
			{
				Trabajadores = new ObservableCollection<TrabajadorListDto>();
			}
		}

		public void ActualizarEtiquetas()
		{
			// Both counts cover all of Trabajadores, not only the filtered rows. Example: with 12
			// workers and 5 ticked, " (5/12)" is appended to the translated SeleccioneTrabajadores
			// label.
			int totalTrabajadores = Trabajadores == null ? 0 : Trabajadores.Count();
			int totalSeleccionados = Trabajadores == null ? 0 : Trabajadores.Where(t => t.IsSelected).Count();
			LabelSeleccioneTrabajadores = ResourceProviderFactory.TranslateLabel("SeleccioneTrabajadores") + " (" + totalSeleccionados.ToString() + "/" + totalTrabajadores.ToString() + ")";
		}

		public void ListFilterChangedTrabajadores(RoutedEventArgs e)
		{
			// Both grid events recompute the visible rows from the GridControl that raised them,
			// so select-all follows the current filter. The cast throws if e.Source is not a
			// GridControl.
			TrabajadoresFiltrados = GetItemsFiltered<TrabajadorListDto>((GridControl)e.Source);
		}

		public void ListItemsSourceChangedTrabajadores(ItemsSourceChangedEventArgs e)
		{
			TrabajadoresFiltrados = GetItemsFiltered<TrabajadorListDto>((GridControl)e.Source);
		}

		/// <summary>
		/// Returns true on every path, including failed checks, which are reported only through
		/// message boxes. The checks run in the order company, centre, plan, then ticked workers,
		/// and the first one missing stops the save.
		/// </summary>
		public override bool Save()
		{
			if (EmpresaSelected == null)
			{
				DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.SeleccionarEmpresa);
				return true;
			}
			if (CentroSelected == null)
			{
				DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.DebeSeleccionarCentro);
				return true;
			}
			if (PlanSelected == null)
			{
				DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.SeleccionarPlanPension);
				return true;
			}

			if (this.Trabajadores.Where(x => x.IsSelected).Count() == 0)
			{
				DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.TrabajadoresError);
			}
			else
			{
				// Ticked workers are taken from the whole of Trabajadores, so rows hidden by the
				// grid filter but still ticked are included.
				PlanPensionService.AsignarPlanPension(PlanSelected, this.Trabajadores.Where(x => x.IsSelected).ToList(), PeriodoInicial, PeriodoFinal);
				DisplayMessagesHelper.ShowMessageBox(string.Empty, Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Labels.ProcesoFinalizado);
			}
			return true;
		}

		#region Commands

		private ICommand saveCommand;

		public ICommand SaveCommand
		{
			get
			{
				if (saveCommand == null)
				{
					// Created on first read and then reused. The command parameter is ignored and
					// the result of Save is discarded.
					saveCommand = new RelayCommand(p => Save());
				}
				return saveCommand;
			}
		}

		#endregion Commands
	}
}
