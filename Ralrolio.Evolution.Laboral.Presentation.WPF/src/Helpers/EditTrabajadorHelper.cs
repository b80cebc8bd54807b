/*
 * Supports editing a worker's record by holding the selected ficha and worker together with the
 * authentication, worker and payroll services. InitConceptoSalarial registers listeners on each
 * salary concept, and the private handlers react to edits: they recompute the estimated gross
 * salary on a background task, keep the full and reduced amounts in step through the ficha's
 * reduction percentage, and leave the bruto/neto flag on one master code only. The
 * selectable-concept properties list the convenio's concepts that the worker does not have yet.
 * The variations methods open a popup on a copy of the ficha's variations and write the result
 * back only when it is saved.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Evolution.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores.Variaciones;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class EditTrabajadorHelper : PropertyChangedBase
	{
		/// <summary>
		/// Holds the listener registrations made in InitConceptoSalarial.
		/// RunActualizarSalarioBrutoEstimado also raises its ficha notification through this object
		/// rather than through the helper itself.
		/// </summary>
		readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();
		private decimal? retribucionesEjercicio;
		/// <summary>
		/// The setters of these three totals return early on an equal value, so assigning the same
		/// amount raises no notification.
		/// </summary>
		public decimal? RetribucionesEjercicio {
			get { return retribucionesEjercicio; }
			set {
				if (retribucionesEjercicio == value)
					return;
				
				retribucionesEjercicio = value;
				NotifyOfPropertyChange(() => RetribucionesEjercicio);
			}
		}
		
		private decimal? retencionesEjercicio;
		public decimal? RetencionesEjercicio {
			get { return retencionesEjercicio; }
			set {
				if (retencionesEjercicio == value)
					return;
				
				retencionesEjercicio = value;
				NotifyOfPropertyChange(() => RetencionesEjercicio);
			}
		}
		
		private decimal? descuentosSegurosSociales;
		public decimal? DescuentosSegurosSociales {
			get { return descuentosSegurosSociales; }
			set {
				if (descuentosSegurosSociales == value)
					return;
				
				descuentosSegurosSociales = value;
				NotifyOfPropertyChange(() => DescuentosSegurosSociales);
			}
		}		
				
		public FichaDto SelectedFicha { get; set; }
		public TrabajadorDto SelectedItem { get; set; }
		public IRalrolioAuthenticationProvider AuthenticationProvider { get; set; }
		public ITrabajadorService TrabajadorService { get; set; }
		public INominasService NominasService { get; set; }
		
		/// <summary>
		/// Only stores its arguments. All five are public settable properties, so callers can
		/// replace them later.
		/// </summary>
		public EditTrabajadorHelper(FichaDto selectedFicha, TrabajadorDto selectedItem, IRalrolioAuthenticationProvider authenticationProvider, ITrabajadorService trabajadorService, INominasService nominasService)
		{
			SelectedFicha = selectedFicha;
			SelectedItem = selectedItem;
			AuthenticationProvider = authenticationProvider;
			TrabajadorService = trabajadorService;
			NominasService = nominasService;
		}
		
		/// <summary>
		/// Must be called for each concept so that edits reach the handlers. ClaveCalculo and
		/// Importe share one handler. Each handler receives the changed object and casts it back to
		/// a concept. A null concept registers nothing.
		/// </summary>
		public void InitConceptoSalarial(ConceptoSalarialTrabajadorDto concepto)
		{
			if (concepto == null)
				return;
			
			propertyChangedViewModel.AddPropertyToListen(
				() => concepto.ClaveCalculo,
				ConceptosSalarialesTrabajadorChanged);
			propertyChangedViewModel.AddPropertyToListen(
				() => concepto.Importe,
				ConceptosSalarialesTrabajadorChanged);
			propertyChangedViewModel.AddPropertyToListen(
				() => concepto.ImporteReducido,
				ConceptosSalarialesImporteReducidoChanged);
			propertyChangedViewModel.AddPropertyToListen(
				() => concepto.ConceptoSalarialMaestro,
				o => SelectableConceptosSalarialesChanged());
			propertyChangedViewModel.AddPropertyToListen(
				() => concepto.BrutoNetoTrabajador,
				BrutoNetoChanged);
			
			// Missing master flags default to false. This runs before the copy below, so when a
			// master exists the worker's PagoEnEspecieTrabajador ends up true or false and never
			// null.
			if (concepto.ConceptoSalarialMaestro != null)
			{
				if (!concepto.ConceptoSalarialMaestro.AfectaIndemnizacion.HasValue)
					concepto.ConceptoSalarialMaestro.AfectaIndemnizacion = false;
				if (!concepto.ConceptoSalarialMaestro.EsDescuento.HasValue)
					concepto.ConceptoSalarialMaestro.EsDescuento = false;
				if (!concepto.ConceptoSalarialMaestro.PagoEnEspecie.HasValue)
					concepto.ConceptoSalarialMaestro.PagoEnEspecie = false;
				if (!concepto.PagoEnEspecieTrabajador.HasValue)
					concepto.PagoEnEspecieTrabajador = concepto.ConceptoSalarialMaestro.PagoEnEspecie;
			}
		}

		/// <summary>
		/// The estimate is refreshed on every call, even when no reduction applies. Reads
		/// SelectedFicha without a null check, so the ficha must be set before any listened concept
		/// changes.
		/// </summary>
		private void ConceptosSalarialesTrabajadorChanged(object changed)
		{
			var conceptoSalarial = changed as ConceptoSalarialTrabajadorDto;
			
			ActualizarSalarioBrutoEstimado(SelectedFicha);
			
			if (SelectedFicha.DatosConceptosSalariales == null)
				return;
			// Returns when the reduction percentage is absent, zero or negative, so
			// ImporteReducido is left as it was.
			if (!SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue ||
			    SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue && SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios <= 0m)
				return;
			
			var porcentajeReduccion = SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value;
			
			ActualizarImporteReducidoDelConcepto(porcentajeReduccion, conceptoSalarial);
		}

		/// <summary>
		/// Works backwards from the reduced amount to the full one. For example, a reduced amount
		/// of 600 at a 60% reduction gives an Importe of 600 / 0.6 = 1000. Assigning Importe can
		/// trigger the Importe listener. For claves outside the excluded list, that listener
		/// recomputes 1000 × 0.6 = 600, the same value.
		/// </summary>
		private void ConceptosSalarialesImporteReducidoChanged(object changed)
		{
			var conceptoSalarial = changed as ConceptoSalarialTrabajadorDto;
			
			if (SelectedFicha == null || SelectedFicha != null && SelectedFicha.DatosConceptosSalariales == null)
				return;
			// Requiring a positive percentage also keeps the division below from dividing by zero.
			if (!SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios.HasValue || SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios <= 0m || !conceptoSalarial.ImporteReducido.HasValue)
				return;
			
			conceptoSalarial.Importe =
				conceptoSalarial.ImporteReducido.Value /
				(SelectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios.Value / 100m);
			
			ActualizarSalarioBrutoEstimado(SelectedFicha);
		}
		/// <summary>
		/// Makes bindings re-read all three properties. Each getter recomputes its result, and
		/// every read of ConceptosSalarialesCentro calls the service again.
		/// </summary>
		public void SelectableConceptosSalarialesChanged()
		{
			NotifyOfPropertyChange(() => ConceptosSalarialesCentro);
			NotifyOfPropertyChange(() => SelectableConceptosSalariales);
			NotifyOfPropertyChange(() => ConceptosSalarialesNewRowPosition);
		}
		/// <summary>
		/// Keeps the convenio concepts whose Codigo no worker concept uses as its master. For
		/// example, if the convenio has A, B and C and the worker has A, the result is B and C.
		/// Worker concepts with no master exclude nothing.
		/// </summary>
		public IList<ConceptoSalarialConvenioDto> SelectableConceptosSalariales {
			get {
				return ConceptosSalarialesCentro
					.Where(x => !SelectedFicha.DatosConceptosSalariales
					       .ConceptosSalarialesTrabajador.ToList().Exists(
						       y => y.ConceptoSalarialMaestro != null &&
						       y.ConceptoSalarialMaestro.Codigo == x.Codigo
					       )).ToList();
			}
		}
		
		/// <summary>
		/// Returns an empty list when the ficha, its identification data, work centre or convenio
		/// is missing. It also returns an empty list when the work centre lists no convenio with
		/// the ficha's convenio code. Otherwise it fetches the concepts using only the convenio Id.
		/// </summary>
		public IList<ConceptoSalarialConvenioDto> ConceptosSalarialesCentro {
			get {
				if (SelectedFicha == null ||
				    SelectedFicha.DatosIdentificacion == null ||
				    SelectedFicha.DatosIdentificacion.CentroTrabajo == null ||
				    SelectedFicha.DatosIdentificacion.ConvenioColectivo == null)
					return new List<ConceptoSalarialConvenioDto>();
				
				if (SelectedFicha.DatosIdentificacion.CentroTrabajo.Convenios.Where(c => c.Codigo.Equals(SelectedFicha.DatosIdentificacion.ConvenioColectivo.Codigo)).FirstOrDefault() == null)
					return new List<ConceptoSalarialConvenioDto>();
				
				return new ObservableCollection<ConceptoSalarialConvenioDto>(
					TrabajadorService.GetConceptosSalarialesDeConvenio(
						new ConvenioEmpresaDto() {
							Id = SelectedFicha.DatosIdentificacion.ConvenioColectivo.Id
						}));
			}
		}

		/// <summary>
		/// Shows the new-item row at the bottom only while at least one concept is still
		/// selectable. Otherwise the row is hidden.
		/// </summary>
		public NewItemRowPosition ConceptosSalarialesNewRowPosition {
			get {
				return SelectableConceptosSalariales.Count > 0 ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
			}
		}
		
		private void BrutoNetoChanged(object changed)
		{
			var concepto = changed as ConceptoSalarialTrabajadorDto;

			if (SelectedFicha.DatosConceptosSalariales == null)
				return;

			// A concept whose flag was just cleared stops here. The loop below sets other concepts
			// to null; if those concepts are listened to, their handler calls end at this check.
			if (!concepto.BrutoNetoTrabajador.HasValue)
				return;

			// Only one item keeps BrutoNetoTrabajador; items with another master code are cleared.
			// An item with no master yet counts as a different code from every other item.
			var setBrutoNetoNulls = SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(
				x => x.ConceptoSalarialMaestro != null
				     && x.BrutoNetoTrabajador.HasValue
				     && (concepto.ConceptoSalarialMaestro == null
				         || x.ConceptoSalarialMaestro.Codigo != concepto.ConceptoSalarialMaestro.Codigo)).ToList();

			if (setBrutoNetoNulls.Any())
			{
				foreach (var f in setBrutoNetoNulls)
					f.BrutoNetoTrabajador = null;
			}
		}

		/// <summary>
		/// Returns at once without waiting for the task. The worker passed is SelectedItem as it is
		/// when this method is called.
		/// </summary>
		public void ActualizarSalarioBrutoEstimado(FichaDto ficha)
		{
			Task.Factory.StartNew(() => RunActualizarSalarioBrutoEstimado(SelectedItem, ficha));
		}
		
		/// <summary>
		/// Runs on a thread-pool thread. It asks the payroll service for the current calendar
		/// year's figures, taken from DateTime.Now. Both estimates are written before the single
		/// notification, so a listener reacting to it reads the monthly and annual figures from the
		/// same result.
		/// </summary>
		private void RunActualizarSalarioBrutoEstimado(TrabajadorDto trabajador, FichaDto ficha)
		{
			if (ficha == null)
				return;
			if (ficha.DatosConceptosSalariales == null)
				return;

			var salariosCalculadosDto = NominasService.GetSalariosBrutos(trabajador.Id, DateTime.Now.Year, ficha.Id, false);
			ficha.DatosConceptosSalariales.SalarioBrutoMensualEstimado = salariosCalculadosDto.SalarioBrutoMensualEstimado;
			ficha.DatosConceptosSalariales.SalarioBrutoAnualEstimado = salariosCalculadosDto.SalarioBrutoAnualEstimado;
			
			propertyChangedViewModel.NotifyOfPropertyChange(() => ficha);
		}
		
		/// <summary>
		/// A percentage of zero or less clears ImporteReducido. For claves outside the eight
		/// listed, the reduced amount is Importe × percentage / 100; for example, 1000 at 25% gives
		/// 250, and a null Importe gives null. For the listed claves, ImporteReducido is left
		/// unchanged.
		/// </summary>
		public void ActualizarImporteReducidoDelConcepto(decimal porcentajeReduccion, ConceptoSalarialTrabajadorDto concepto)
		{
			if (concepto == null)
				return;
			
			if (porcentajeReduccion <= 0)
			{
				concepto.ImporteReducido = null;
				return;
			}
			if (concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.CantidadFija &&
			    concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.PorCientoDelSalarioBase &&
			    concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.PorCientoDelSalarioBaseDeCategoriaProfesional &&
			    concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.PorDias &&
			    concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.PorHoras &&
			    concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.PorCientoPercibidoMesAnterior &&
			    concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.PorCientoSobreConceptosNoSalariales &&
			    concepto.ClaveCalculo != ClaveCalculoConceptoSalarial.PorCientoSobreConceptosSalariales)
			{
				var porcentajeEnTanto = porcentajeReduccion / 100m;
				var calculo = concepto.Importe * porcentajeEnTanto;
				
				concepto.ImporteReducido = calculo;
			}
		}
		
		public void ActualizarInformacionRetribuciones()
		{
		}

		/// <summary>
		/// The popup works on a new collection, so edits made in it leave the ficha's list
		/// untouched unless AbrirPopupVariaciones stores the saved result.
		/// </summary>
		public void ModificarVariacion(VariacionBaseDto selectedVariacion, IEmpresaLaboralService ServiceEmpresa, IWindowManager WindowManager)
		{
			var variaciones = new ObservableCollection<VariacionBaseDto>(SelectedFicha.Variaciones);
			var popupViewModel = CrearViewModelPopupVariaciones(variaciones, ServiceEmpresa);

			if (selectedVariacion != null)
			{
				popupViewModel.SeleccionarVariacion(selectedVariacion);
			}
			
			AbrirPopupVariaciones(popupViewModel, WindowManager);
		}
		/// <summary>
		/// Unity matches each override by constructor parameter name, so these strings must match
		/// the parameter names of the type registered for IPopupVariacionesViewModel. The
		/// single-worker section is always made visible.
		/// </summary>
		public IPopupVariacionesViewModel CrearViewModelPopupVariaciones(ObservableCollection<VariacionBaseDto> variaciones, IEmpresaLaboralService empresaLaboralService)
		{
			return ContainerBootstrapper.Container.Resolve<IPopupVariacionesViewModel>(
				new ResolverOverride[] {
					new ParameterOverride("variaciones", variaciones),
					new ParameterOverride("datosContrato", SelectedFicha.DatosContrato),
					new ParameterOverride("datosIdentificacion", SelectedFicha.DatosIdentificacion),
					new ParameterOverride("datosConceptosSalariales", SelectedFicha.DatosConceptosSalariales),
					new ParameterOverride("pagasExtra", SelectedFicha.PagasExtra),
					new ParameterOverride("unicoTrabajadorVisibility", Visibility.Visible)
				});
		}
		/// <summary>
		/// The ficha is replaced only when the dialog returns true and the popup reports it was
		/// saved. Otherwise it keeps its old variations.
		/// </summary>
		public void AbrirPopupVariaciones(IPopupVariacionesViewModel popupViewModel, IWindowManager WindowManager)
		{
			if (WindowManager.ShowDialog(popupViewModel) == true && popupViewModel.Guardado == true) {
				// Other variation types are all kept. A day-and-hour variation is kept only if it
				// has days, hours, non-empty text, or is a ReduccionJornada, so empty day-and-hour
				// entries are dropped.
				SelectedFicha.Variaciones = new ObservableCollection<VariacionBaseDto> (popupViewModel.Variaciones.Where(v => !(v is VariacionDiaYHoraDto) || (v as VariacionDiaYHoraDto).TotalDias > 0 || (v as VariacionDiaYHoraDto).Tipo == TipoDiaYHoraEnum.ReduccionJornada || (v as VariacionDiaYHoraDto).TotalHoras > 0 || !string.IsNullOrEmpty((v as VariacionDiaYHoraDto).Texto)).ToList());
			}
		}
	}
}
