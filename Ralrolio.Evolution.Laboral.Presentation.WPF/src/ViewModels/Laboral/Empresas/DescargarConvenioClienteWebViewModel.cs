/*
 * Drives the client-side screen for downloading a subscribed web convenio. The constructor loads
 * the subscribed convenios in the background. Picking one checks whether a convenio with the same
 * Social Security code already exists in the database and asks the user whether to update it.
 * Depending on the answer and on how many matches there are, the screen either loads the concepto
 * and categoria mappings, lets the user pick one of several ConvenioMaestro entries first, or
 * simply enables opening. The async loaders record the current selection before their call and
 * drop the result if the selection has changed meanwhile. Validate checks the licence state, and
 * GetConvenioDownloader sends the mapped lists and the update flags to the service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using DevExpress.Xpf.Core;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
	public class DescargarConvenioClienteWebViewModel : DescargarConvenioBaseWebViewModel,
														IDescargarConvenioClienteWebViewModel
	{
		private readonly PropertyChangedViewModel propertyChangedViewModel =
			new PropertyChangedViewModel();

		private IList<CategoriaConvenioRelacionDto> categorias;
		private IList<CategoriaListDto> categoriasMaestras;
		private IList<ConceptoSalarialConvenioRelacionDto> conceptos;
		/// <summary>
		/// Unfiltered master conceptos list. The ConceptosMaestros getter derives the visible,
		/// filtered list from it.
		/// </summary>
		private IList<ConceptoSalarialListDto> conceptosMaestros;

		private ObservableCollection<ConvenioMaestroDto> conveniosMaestros;
		private ObservableCollection<ConvenioWebListDto> convenios;

		private bool isEnabledAbrirConvenio;

		private ILicenciaService licenciaService;

		private CategoriaConvenioRelacionDto selectedCategoria;

		/// <summary>
		/// LoadConvenios is async void and returns at its first await, so DisplayName is set while
		/// Convenios is still null, until the background call completes.
		/// </summary>
		public DescargarConvenioClienteWebViewModel(IConvenioService convenioService) : base(convenioService)
		{
			LoadConvenios();
			DisplayName = Labels.DescargarConvenioClienteWeb;
		}

		/// <summary>
		/// Resolved from the container on first use and cached. In the code shown it is only needed
		/// by Validate.
		/// </summary>
		private ILicenciaService LicenciaService
		{
			get
			{
				return licenciaService
					?? ( licenciaService = ContainerBootstrapper.Resolve<ILicenciaService>() );
			}
		}

		/// <summary>
		/// The master selection and its list are reset only when the convenio really changes. The
		/// master lists are always cleared because the Load methods fetch only when their list is
		/// null. The base value is assigned before ComprobarConvenioExistente because that method
		/// reads SelectedConvenio.
		/// </summary>
		public override ConvenioWebListDto SelectedConvenio
		{
			get { return base.SelectedConvenio; }

			set
			{
				if ( value != SelectedConvenio )
				{
					ConvenioMaestroVisibility = Visibility.Collapsed;
					// Setting the master to null takes the else branch of its setter, which also
					// clears Conceptos and Categorias.
					SelectedConvenioMaestro = null;
					ConveniosMaestros = new ObservableCollection<ConvenioMaestroDto>();
				}

				CategoriasMaestras = null;
				ConceptosMaestros = null;
				base.SelectedConvenio = value;

				if ( value != null )
					ComprobarConvenioExistente();
				else
				{
					Conceptos = null;
					Categorias = null;
				}

				// For a non-null value, IsEnabledAbrirConvenio is left to
				// ComprobarConvenioExistente.
				if ( value == null )
					IsEnabledAbrirConvenio = false;
			}
		}

		/// <summary>
		/// The base value is stored before the loaders run, because each loader records
		/// SelectedConvenioMaestro when it starts.
		/// </summary>
		public override ConvenioMaestroDto SelectedConvenioMaestro
		{
			get { return base.SelectedConvenioMaestro; }

			set
			{
				if ( value != null )
				{
					base.SelectedConvenioMaestro = value;
					CategoriasMaestras = null;
					ConceptosMaestros = null;
					LoadCategoriasMaestras();
					LoadSelectableConceptosSalariales();
					LoadConceptosRelacionYCategoriasRelacion();
				}
				else
				{
					base.SelectedConvenioMaestro = value;
					Conceptos = null;
					Categorias = null;
				}
			}
		}

		public CategoriaConvenioRelacionDto SelectedCategoria
		{
			get { return selectedCategoria; }

			set
			{
				if ( selectedCategoria != value )
				{
					selectedCategoria = value;
					NotifyOfPropertyChange( "SelectedCategoria" );
				}
			}
		}

		/// <summary>
		/// The getter hides master conceptos already chosen as a ConceptoRelacion in Conceptos. For
		/// example, with master codes 1, 2 and 3 and one concepto related to code 2, it returns 1
		/// and 3 as a new list. With no Conceptos, or a null master list, the field is returned
		/// unfiltered.
		/// </summary>
		public IList<ConceptoSalarialListDto> ConceptosMaestros
		{
			get
			{
				if ( Conceptos == null || Conceptos.Count == 0 || conceptosMaestros == null )
					return conceptosMaestros;

				IList<int> codigosElegidos =
					Conceptos.Where( x => x.ConceptoRelacion != null )
							 .Select( x => x.ConceptoRelacion.Codigo )
							 .ToList();

				return
					conceptosMaestros.Where( x => !codigosElegidos.Contains( x.Codigo ) )
									 .ToList();
			}

			set
			{
				if ( value != conceptosMaestros )
				{
					conceptosMaestros = value;
					NotifyOfPropertyChange( "ConceptosMaestros" );
				}
			}
		}

		public IList<CategoriaListDto> CategoriasMaestras
		{
			get { return categoriasMaestras; }

			set
			{
				if ( value != categoriasMaestras )
				{
					categoriasMaestras = value;
					NotifyOfPropertyChange( "CategoriasMaestras" );
				}
			}
		}

		public ObservableCollection<ConvenioWebListDto> Convenios
		{
			get { return convenios; }

			set
			{
				if ( convenios != value )
				{
					convenios = value;
					NotifyOfPropertyChange( "Convenios" );
				}
			}
		}

		public ObservableCollection<ConvenioMaestroDto> ConveniosMaestros
		{
			get { return conveniosMaestros; }

			set
			{
				if ( conveniosMaestros != value )
				{
					conveniosMaestros = value;
					NotifyOfPropertyChange( "ConveniosMaestros" );
				}
			}
		}

		public IList<ConceptoSalarialConvenioRelacionDto> Conceptos
		{
			get { return conceptos; }

			set
			{
				if ( value != conceptos )
				{
					conceptos = value;
					NotifyOfPropertyChange( "Conceptos" );
					// These flags are computed from conceptos, so their bindings must be notified
					// here as well.
					NotifyOfPropertyChange( () => HasConceptos );
					NotifyOfPropertyChange( () => HasConceptosCategorias );
				}
			}
		}

		public bool HasConceptos
		{
			get { return conceptos != null && conceptos.Count > 0; }
		}

		public bool HasCategorias
		{
			get { return categorias != null && categorias.Count > 0; }
		}

		/// <summary>
		/// True when at least one of the two relation lists has entries.
		/// </summary>
		public bool HasConceptosCategorias
		{
			get
			{
				return ( conceptos != null && conceptos.Count > 0 )
					   || ( categorias != null && categorias.Count > 0 );
			}
		}

		public IList<CategoriaConvenioRelacionDto> Categorias
		{
			get { return categorias; }

			set
			{
				if ( value != categorias )
				{
					categorias = value;
					NotifyOfPropertyChange( "Categorias" );
					NotifyOfPropertyChange( () => HasCategorias );
					NotifyOfPropertyChange( () => HasConceptosCategorias );
				}
			}
		}

		/// <summary>
		/// Set by ComprobarConvenioExistente when the single existing convenio has an external web
		/// code. It is passed to the service on download.
		/// </summary>
		public bool EliminarYCrear { get; set; }

		public bool IsEnabledAbrirConvenio
		{
			get { return isEnabledAbrirConvenio; }

			set
			{
				if ( value != isEnabledAbrirConvenio )
				{
					isEnabledAbrirConvenio = value;
					NotifyOfPropertyChange( "IsEnabledAbrirConvenio" );
				}
			}
		}

		/// <summary>
		/// Starts as true for each checked convenio and becomes false when the user chooses to
		/// create a new convenio. It is passed to the service on download.
		/// </summary>
		public bool ActualizarConvenioExistente { get; set; }

		/// <summary>
		/// Both loads are async void and run concurrently, so this method returns before Conceptos
		/// or Categorias are set.
		/// </summary>
		private void LoadConceptosRelacionYCategoriasRelacion()
		{
			IsEnabledAbrirConvenio = false;
			IsLoadingDecoratorVisible = true;
			LoadConceptosConvenioRelacion();
			LoadCategoriasConvenioRelacion();
		}

		private async void LoadConvenios()
		{
			// The service call runs on the thread pool. The assignment after the await resumes on
			// the calling context, so the property change is raised there.
			Convenios = await Task.Run( () => new ObservableCollection<ConvenioWebListDto>(
											ConvenioService
											   .GetConveniosSuscritosDownloader() ) );
		}

		private async void LoadCategoriasConvenioRelacion()
		{
			// The selection is recorded before awaiting so that a slow reply for an earlier
			// convenio cannot overwrite the lists of the current one.
			ConvenioWebListDto convenio = SelectedConvenio;
			ConvenioMaestroDto convenioMaestro = SelectedConvenioMaestro;
			// DistinctBy keeps one row per CategoriaOrigen.Codigo. For example, two rows with
			// origin code 5 collapse to the first.
			var result = await Task<List<CategoriaConvenioRelacionDto>>.Run( () => ConvenioService
												   .GetCategoriaConvenioRelacion(
													   convenio, convenioMaestro )
												   .DistinctBy( x => x.CategoriaOrigen.Codigo )
												   .ToList() );
			if ( convenio == SelectedConvenio && convenioMaestro == SelectedConvenioMaestro )
				Categorias = result;
		}

		private async void LoadConceptosConvenioRelacion()
		{
			ConvenioWebListDto convenio = SelectedConvenio;
			ConvenioMaestroDto convenioMaestro = SelectedConvenioMaestro;
			var result =
				await Task<List<ConceptoSalarialConvenioRelacionDto>>.Run( () =>
					ConvenioService.GetConceptosSalarialConvenioRelacionClienteWeb( convenio, convenioMaestro )
								   .DistinctBy( x => x.ConceptoOrigen.Codigo )
								   .ToList() );
			if ( convenio == SelectedConvenio && convenioMaestro == SelectedConvenioMaestro )
				Conceptos = result;
		}

		private void RefreshConceptosMaestros( object obj )
		{
			// Raising the change makes bindings read the getter again, which recomputes the filter
			// against the current Conceptos.
			NotifyOfPropertyChange( () => ConceptosMaestros );
		}

		public async void LoadSelectableConceptosSalariales()
		{
			// The getter yields null only when the master field is null, so an already loaded list
			// is not fetched again. The SelectedConvenio and SelectedConvenioMaestro setters clear
			// it to force a reload.
			if ( ConceptosMaestros == null )
			{
				ConvenioWebListDto convenio = SelectedConvenio;
				ConvenioMaestroDto convenioMaestro = SelectedConvenioMaestro;
				var result = await Task.Run( () =>
												ConvenioService.GetConceptosSalarialesMaestroList(
													convenio, convenioMaestro ) );
				if ( convenio == SelectedConvenio && convenioMaestro == SelectedConvenioMaestro )
					ConceptosMaestros = result;
			}
		}

		public async void LoadCategoriasMaestras()
		{
			// Same fetch-once rule and stale-result check as LoadSelectableConceptosSalariales.
			if ( CategoriasMaestras == null )
			{
				ConvenioWebListDto convenio = SelectedConvenio;
				ConvenioMaestroDto convenioMaestro = SelectedConvenioMaestro;
				var result = await Task.Run( () =>
											 ConvenioService.GetCategoriasMaestrasRelacion(
												 convenio, convenioMaestro ) );
				if ( convenio == SelectedConvenio && convenioMaestro == SelectedConvenioMaestro )
					CategoriasMaestras = result;
			}
		}

		public void FiltarConceptos()
		{
		}

		protected override ConvenioMaestroDto GetConvenioDownloader()
		{
			// Only conceptos with a ConceptoRelacion are sent, so unrelated ones are dropped, as
			// Validate warns. A null Conceptos is passed as null, and Categorias is sent
			// unfiltered.
			return
				RunWithLoading( () =>
					ConvenioService.GetConvenioServerDownloader( SelectedConvenio,
						Conceptos != null ? Conceptos.Where( x => x.ConceptoRelacion != null )
														.ToList() : null, Categorias,
						ActualizarConvenioExistente, EliminarYCrear, SelectedConvenioMaestro ),
					SplashScreenLock.Full );
		}

		private void ComprobarConvenioExistente()
		{
			// Defaults for a convenio that needs no question: update, without deleting and
			// recreating.
			ActualizarConvenioExistente = true;
			EliminarYCrear = false;

			// No matching convenio in the database: the flow ends at the bottom, where opening is
			// enabled.
			if ( ConvenioService.ExisteConvenio( SelectedConvenio ) )
			{
				int numCOnvenios =
					ConvenioService.GetCountConveniosByNumberSS( SelectedConvenio );

				// The user's answer goes straight into ActualizarConvenioExistente, so NO means a
				// new convenio is generated.
				if ( numCOnvenios == 1 )
				{
					ActualizarConvenioExistente =
						DisplayMessagesHelper.ShowConfirmationBox(
							"Actualización/Descarga",
							"Existe un convenio en la base de datos con el mismo código de Convenio Colectivo de Seguridad Social. Si desea actualizarlo"
							+ " pulse SI, en caso contrario pulse NO para generar un convenio nuevo" );
				}
				else
				{
					ActualizarConvenioExistente =
						DisplayMessagesHelper.ShowConfirmationBox(
							"Actualización/Descarga",
							"Existen varios convenios en la base de datos con el mismo código de Convenio Colectivo de Seguridad Social. Si desea elegir"
							+ " uno de ellos y actualizarlo pulse SI, en caso contrario pulse NO para generar un convenio nuevo" );
				}

				// Creating a new convenio needs no mappings, so the relation lists are cleared and
				// opening is enabled.
				if ( !ActualizarConvenioExistente )
				{
					IsEnabledAbrirConvenio = true;
					Conceptos = null;
					Categorias = null;
					return;
				}

				if ( numCOnvenios == 1 )
				{
					// An existing convenio with an external web code is deleted and recreated
					// rather than mapped, so no lists are loaded.
					if ( ConvenioService.ConvenioExistenteTieneCodiboWebExterno(
						SelectedConvenio ) )
					{
						EliminarYCrear = true;
						IsEnabledAbrirConvenio = true;
						Conceptos = null;
						Categorias = null;
						return;
					}

					// SelectedConvenioMaestro may be null here, because the setter clears it
					// whenever the convenio changes.
					LoadCategoriasMaestras();
					LoadSelectableConceptosSalariales();
					LoadConceptosRelacionYCategoriasRelacion();
					return;
				}

				// Any count other than one shows the master picker. Mapping continues in the
				// SelectedConvenioMaestro setter once the user picks.
				ConvenioMaestroVisibility = Visibility.Visible;
				LoadConveniosMaestros( SelectedConvenio.CodigoRegistro );

				return;
			}

			IsEnabledAbrirConvenio = true;
		}

		private void LoadConveniosMaestros( string codigoRegistro )
		{
			// This call runs synchronously on the calling thread, unlike the other loaders.
			ConveniosMaestros =
				new ObservableCollection<ConvenioMaestroDto>(
					ConvenioService.GetConveniosMaestros( codigoRegistro ).ToList() );
		}

		public override bool Validate()
		{
			// Stays false when no convenio is selected, and also for any licence state other than
			// the three handled.
			bool result = false;

			if ( SelectedConvenio != null )
			{
				if ( ConfigManager.IsTesting() )
				{
					// In testing configuration the licence check and the concepto warning are both
					// skipped.
					return true;
				}

				EstadoModulo estado =
					LicenciaService.GetEstadoConvenio( SelectedConvenio.CodigoRegistro,
						VariablesAccesibles.LicenciaProductoLaboral );

				if ( estado == EstadoModulo.Activo )
				{
					result = true;
				}
				else if ( estado == EstadoModulo.NoSuscrito )
				{
					// Download is refused, but the user may remove the convenio from the
					// subscription list.
					result = false;

					if ( DisplayMessagesHelper.ShowMessageConfirmation(
						"No está suscrito al convenio seleccionado y no es posible su descarga."
						+ " ¿Desea eliminar el convenio de la lista de suscripción de convenios?" ) )
					{
						ConvenioService.DeleteConvenioWebDownloaderCliente( SelectedConvenio );
					}
				}
				else if ( estado == EstadoModulo.Suscrito )
				{
					result = false;

					if ( DisplayMessagesHelper.ShowMessageConfirmation(
						"El convenio está suscrito, pero no está activo. No es posible su descarga"
						+ " ¿Desea eliminar el convenio de la lista de suscripción de convenios?" ) )
					{
						ConvenioService.DeleteConvenioWebDownloaderCliente( SelectedConvenio );
					}
				}

				// This warning does not change the result. It is shown whenever any concepto lacks
				// a relation, whatever the licence state.
				if ( Conceptos != null && Conceptos.Count > 0 )
				{
					if ( Conceptos.Any(
						x => x.ConceptoRelacion == null ) )
					{
						DisplayMessagesHelper.ShowMessageBoxValidation( "",
							"Existe algún concepto sin relacionar. Los conceptos sin relacionar no se descargarán" );
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Synchronous version of the query in LoadConceptosConvenioRelacion, without the
		/// stale-selection check.
		/// </summary>
		private List<ConceptoSalarialConvenioRelacionDto> GetConceptosConvenioRelacionDistintos()
		{
			return ConvenioService.GetConceptosSalarialConvenioRelacionClienteWeb(
				SelectedConvenio, SelectedConvenioMaestro ).DistinctBy(
				x => x.ConceptoOrigen.Codigo ).ToList();
		}
	}
}
