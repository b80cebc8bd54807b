/*
 * Backs the salary concepts tab of a worker edit screen. It exposes the selected concept of the
 * worker's record (ficha), offers the gross/net options that fit that concept's calculation key,
 * and opens dialogs to edit a concept or its associated concepts. A background task waits until
 * the ficha and its salary data exist, then subscribes to the concept collection, so every add or
 * remove refreshes the selectable concepts, the pay information and the estimated gross salary
 * through EditTrabajadorHelper. Selecting a concept registers listeners on its calculation key, so
 * changing the key re-evaluates the gross/net options, clears a choice that no longer applies and
 * recomputes the estimate.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    /// <summary>
    /// Edit view model over TrabajadorDto whose own state is the selected ficha and the selected
    /// salary concept; recalculations are delegated to editTrabajadorHelper.
    /// </summary>
    public class EditTrabajadorConceptosSalarialesViewModel : BaseEditViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorConceptosSalarialesViewModel
    {
        /// <summary>
        /// selectedItem is handed to the base edit view model and also kept as SelectedTrabajador;
        /// the helper instance receives every recalculation call made from this view model.
        /// </summary>
        public EditTrabajadorConceptosSalarialesViewModel(IWindowManager windowManager,
                                                          IEventAggregator eventAggregator,
                                                          ITrabajadorService trabajadorService,
                                                          Dictionary<ClaveCalculoConceptoSalarial, string> clavesCalculoConceptoSalarial,
                                                          FichaDto selectedFicha,
                                                          TrabajadorDto selectedItem,
                                                          EditTrabajadorHelper _editTrabajadorHelper)
            : base(trabajadorService, eventAggregator, selectedItem)
        {
            WindowManager = windowManager;
            SelectedFicha = selectedFicha;
            ClavesCalculoConceptoSalarial = clavesCalculoConceptoSalarial;
            SelectedTrabajador = selectedItem;
            editTrabajadorHelper = _editTrabajadorHelper;

            // The subscription runs on a thread-pool task, so the constructor returns at once even
            // when SelectedFicha or its DatosConceptosSalariales is not set yet.
            Task.Run(() =>
            {
                AsignarCollectionChanged();
            });
        }

        /// <summary>
        /// Harcodemba para no tener problemas con la gestion en paralelo.
        /// </summary>
        private void AsignarCollectionChanged()
        {
            // Polls every 100 ms and holds that worker thread until both values are non-null; if
            // they never get set, the loop does not end and no subscription is made.
            while (SelectedFicha == null || SelectedFicha.DatosConceptosSalariales == null)
            {
                Thread.Sleep(100);
            }

            // This single subscription is what makes additions and removals in the concepts
            // collection run the refresh handler.
            SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.CollectionChanged += ConceptosSalarialesTrabajador_CollectionChanged;
        }

        /// <summary>
        /// The getter always returns the localized label, so a value passed to the setter reaches
        /// the base but is not what this property reports.
        /// </summary>
        public override string DisplayName
        {
            get { return Labels.ConceptosSalariales; }
            set
            {
                base.DisplayName = value;
            }
        }

        public IWindowManager WindowManager { get; set; }

        public EditTrabajadorHelper editTrabajadorHelper { get; set; }

        private TrabajadorDto SelectedTrabajador { get; set; }

        public FichaDto SelectedFicha { get; set; }

        public Dictionary<ClaveCalculoConceptoSalarial, string> ClavesCalculoConceptoSalarial { get; set; }

        private ConceptoSalarialTrabajadorDto selectedConceptoSalarialTrabajador;

        public ConceptoSalarialTrabajadorDto SelectedConceptoSalarialTrabajador
        {
            get
            {
                return selectedConceptoSalarialTrabajador;
            }

            set
            {
                // The setter stores the value first, then tells the helper about it, even when the
                // new value is null.
                selectedConceptoSalarialTrabajador = value;

                editTrabajadorHelper.InitConceptoSalarial(selectedConceptoSalarialTrabajador);

                NotifyOfPropertyChange(() => SelectedConceptoSalarialTrabajador);
                NotifyOfPropertyChange(() => BrutosNetos);
                NotifyOfPropertyChange(() => BrutosNetosIsEnabled);

                // On each key change these four listeners run in order: rebuild BrutosNetos,
                // re-evaluate BrutosNetosIsEnabled, clear an option that no longer applies, then
                // recompute the estimated salary. A fresh set is registered on every assignment.
                propertyChangedViewModel.AddPropertyToListen(() => selectedConceptoSalarialTrabajador.ClaveCalculo, (o) =>
                {
                    NotifyOfPropertyChange(() => BrutosNetos);
                });

                propertyChangedViewModel.AddPropertyToListen(() => selectedConceptoSalarialTrabajador.ClaveCalculo, (o) =>
                {
                    NotifyOfPropertyChange(() => BrutosNetosIsEnabled);
                });

                propertyChangedViewModel.AddPropertyToListen(() => selectedConceptoSalarialTrabajador.ClaveCalculo, (o) =>
                {
                    // ClearBrutosLiquidos reads BrutosNetosIsEnabled, so it judges the option
                    // against the newly chosen key.
                    ClearBrutosLiquidos();
                });

                propertyChangedViewModel.AddPropertyToListen(() => selectedConceptoSalarialTrabajador.ClaveCalculo, (o) =>
                {
                    ActualizarSalarioBrutoEstimado();
                });

                NotifyOfPropertyChange(() => ConceptosSalarialesEditEnabled);
                // These raise change notifications from this view model under the names of the
                // concept's own flag properties.
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.ConceptoInformativoTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.ConceptoPeriodico);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.ContigenciasComunesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.ContingenciasProfesionalesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.TributaIRPFTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.TributaIRPFEnEspecieTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.AfectaAsuntosPropiosTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.AfectaDiasVacacionesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.HorasExtraNormalesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.HorasExtraEstructuralesTrabajadorOrCentro);
                NotifyOfPropertyChange(() => selectedConceptoSalarialTrabajador.DietasTrabajadorOrCentro);
            }
        }

        public bool ConceptosSalarialesEditEnabled
        {
            get
            {
                // Editing needs both a selection and its master concept, whose Codigo
                // EditConceptoSalarial reads.
                return SelectedConceptoSalarialTrabajador != null && SelectedConceptoSalarialTrabajador.ConceptoSalarialMaestro != null;
            }
        }

        /// <summary>
        /// Holds the property listeners registered in the SelectedConceptoSalarialTrabajador
        /// setter.
        /// </summary>
        private readonly PropertyChangedViewModel propertyChangedViewModel = new PropertyChangedViewModel();

        /// <summary>
        /// Options follow the key: Conformidad or Cuantioso give BM and NM; PrecioUnitarioBasico or
        /// PrecioUnitarioBasicoCoeficiente give Importe and ImporteCotizacion; Porcentaje gives
        /// Porcentaje and PorcentajeCotizacion; any other key, or none, gives an empty dictionary.
        /// A new dictionary is built on every read.
        /// </summary>
        public Dictionary<BrutoNetoTrabajador, string> BrutosNetos
        {
            get
            {
                if (SelectedConceptoSalarialTrabajador == null)
                {
                    return new Dictionary<BrutoNetoTrabajador, string>();
                }

                var dictionary = new Dictionary<BrutoNetoTrabajador, string>();

                if (SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Conformidad
                    || SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Cuantioso)
                {
                    dictionary = new List<BrutoNetoTrabajador>() { BrutoNetoTrabajador.BM, BrutoNetoTrabajador.NM }.GetTranslatedValues("BrutoNeto");
                }
                else if (SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.PrecioUnitarioBasico
                  || SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.PrecioUnitarioBasicoCoeficiente)
                {
                    dictionary = new List<BrutoNetoTrabajador>() { BrutoNetoTrabajador.Importe, BrutoNetoTrabajador.ImporteCotizacion }.GetTranslatedValues("BrutoNeto");
                }
                else if (SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Porcentaje)
                {
                    dictionary = new List<BrutoNetoTrabajador>() { BrutoNetoTrabajador.Porcentaje, BrutoNetoTrabajador.PorcentajeCotizacion }.GetTranslatedValues("BrutoNeto");
                }

                return dictionary;
            }
        }

        /// <summary>
        /// Editable only for the five keys listed in BrutosNetos, and only while no concept in the
        /// ficha has a BrutoNetoTrabajador value, the selected one included. For example, with a
        /// Porcentaje concept selected and another concept already set to NM, this returns false.
        /// </summary>
        public bool BrutosNetosIsEnabled
        {
            get
            {
                if (SelectedConceptoSalarialTrabajador == null)
                {
                    return false;
                }
                if (SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Conformidad ||
                    SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Cuantioso ||
                    SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.PrecioUnitarioBasicoCoeficiente ||
                    SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.PrecioUnitarioBasico ||
                    SelectedConceptoSalarialTrabajador.ClaveCalculo == ClaveCalculoConceptoSalarial.Porcentaje)
                {
                    return SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.All(x => !x.BrutoNetoTrabajador.HasValue);
                }

                return false;
            }
        }

        /// <summary>
        /// Walks the null chain and calls the helper only when no concept lacks a ClaveCalculo; an
        /// empty collection has zero such concepts, so the helper is still called.
        /// </summary>
        public void ActualizarSalarioBrutoEstimado()
        {            
            if (SelectedFicha != null)
            {
                if (SelectedFicha.DatosConceptosSalariales != null)
                {
                    if (SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador != null) {
                        if (SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(c => !c.ClaveCalculo.HasValue).Count() == 0)
                        {
                            editTrabajadorHelper.ActualizarSalarioBrutoEstimado(SelectedFicha);
                        }
                    }
                }
            }
        }

        public void EditConceptoSalarial()
        {
            // Without a selection nothing is opened.
            if (SelectedConceptoSalarialTrabajador == null)
            {
                return;
            }

            // Finds the centre's concept by the master concept's Codigo; when the centre has no
            // concept with that code the result is null and is passed on as is.
            ConceptoSalarialConvenioDto conceptoSalarialCentro = editTrabajadorHelper.ConceptosSalarialesCentro.FirstOrDefault(x => x.Codigo == SelectedConceptoSalarialTrabajador.ConceptoSalarialMaestro.Codigo);

            // Unity matches each ParameterOverride by name, so these strings must equal the dialog
            // view model's constructor parameter names. The centre comes from the ficha's
            // identification data.
            var viewModel = ContainerBootstrapper.Container.Resolve<IEditConceptoSalarialTrabajadorViewModel>(
                new ParameterOverride("conceptoSalarialTrabajador", SelectedConceptoSalarialTrabajador),
                new ParameterOverride("conceptoSalarialCentro", conceptoSalarialCentro),
                new ParameterOverride("centro", SelectedFicha.DatosIdentificacion.CentroTrabajo));
            // Modal call; it returns when the dialog closes.
            WindowManager.ShowDialog(viewModel);
        }
      
        public void EditConceptosSalarialesAsociados()
        {
            // Unlike EditConceptoSalarial, this runs without checking the selection, so the dialog
            // can receive a null concept along with the ficha's whole salary data block.
            var viewModel = ContainerBootstrapper.Resolve<IEditConceptosSalarialesAsociadosViewModel>(
                new ParameterOverride("datosConceptosSalarialesTrabajador", SelectedFicha.DatosConceptosSalariales),
                new ParameterOverride("conceptoSalarialTrabajador", SelectedConceptoSalarialTrabajador));
            WindowManager.ShowDialog(viewModel);
        }

        public void DeleteConceptoSalarial()
        {
            // Stops when there is no selection, no salary data or an empty list; the confirmation
            // box is only shown after those checks pass, because || short-circuits, and declining
            // it also stops.
            if (SelectedConceptoSalarialTrabajador == null || SelectedFicha.DatosConceptosSalariales == null
                || SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador == null || SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Count == 0
                || !DisplayMessagesHelper.ShowConfirmationBox(string.Empty, Ralrolio.Evolution.Presentation.Resources.Labels.DeseaBorrarRegistro))
            {
                return;
            }
            else
            {
                // Before the removal, each concept's associated list drops its first entry whose
                // CodigoConceptoSalarial equals the deleted concept's, so no concept keeps that
                // one as associated. Only one matching entry per list is removed.
                foreach (var item in SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                {
                    if (item.ConceptosAsociados != null)
                    {
                        if (item.ConceptosAsociados.Select(c => c.CodigoConceptoSalarial).Contains(SelectedConceptoSalarialTrabajador.CodigoConceptoSalarial))
                        {
                            ConceptoSalarialTrabajadorDto itemAux = item.ConceptosAsociados.Where(c => c.CodigoConceptoSalarial.Equals(SelectedConceptoSalarialTrabajador.CodigoConceptoSalarial)).FirstOrDefault();
                            if (itemAux != null)
                            {
                                item.ConceptosAsociados.Remove(itemAux);
                            }
                        }
                    }
                }
                
                // When the background subscription is in place, this removal also raises
                // CollectionChanged on the observable list.
                SelectedFicha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Remove(SelectedConceptoSalarialTrabajador);
                // Runs the refresh handler directly; it ignores its arguments, so a null sender
                // and null event args are accepted.
                ConceptosSalarialesTrabajador_CollectionChanged(null, null);
            }
        }

        private void ConceptosSalarialesTrabajador_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Order: selectable concepts first, then pay information, then the estimate, which is
            // skipped while any concept lacks a calculation key.
            editTrabajadorHelper.SelectableConceptosSalarialesChanged();
            editTrabajadorHelper.ActualizarInformacionRetribuciones();

            ActualizarSalarioBrutoEstimado();
        }

        private void ClearBrutosLiquidos()
        {
            if (SelectedConceptoSalarialTrabajador == null)
            {
                return;
            }

            // Resets the option whenever it is not editable: for a key outside the five, or when
            // any concept in the ficha already holds a BrutoNetoTrabajador value. That includes
            // the selected concept itself, so a key change on a concept already set to BM clears
            // its own BM.
            if (!BrutosNetosIsEnabled)
            {
                SelectedConceptoSalarialTrabajador.BrutoNetoTrabajador = null;
            }
        }
    }
}
