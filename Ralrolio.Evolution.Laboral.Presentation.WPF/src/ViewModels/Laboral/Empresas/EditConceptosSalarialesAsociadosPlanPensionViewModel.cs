/*
 * Drives an edit dialog for the salary concepts associated with one pension-plan concept DTO. The
 * constructor loads the master concepts, leaves out the edited concept, snapshots the current
 * associations and fills the pick list. Add and Remove change ConceptosAsociados in place. After
 * each change, the pick list is rebuilt as the full list minus the associated codes, and its first
 * entry is selected. Accept keeps the in-place changes, while Cancel restores the snapshot before
 * closing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    public class EditConceptosSalarialesAsociadosPlanPensionViewModel : Screen,
         IEditConceptosSalarialesAsociadosPlanPensionViewModel
    {
        private ConceptoSalarialPlanPensionDto conceptoSalarial;
        private ObservableCollection<ConceptoSalarialPlanPensionDto> selectableConceptos;
        private ConceptoSalarialPlanPensionDto selectedConceptoSalarial;
        private ConceptoSalarialPlanPensionDto selectedConceptoSalarialGrid;

        public EditConceptosSalarialesAsociadosPlanPensionViewModel(
             ConceptoSalarialPlanPensionDto conceptoSalarial,
             IConceptosSalarialesService conceptosSalarialesService)
        {
            ConceptoSalarial = conceptoSalarial;

            var conceptos = conceptosSalarialesService.GetConceptosSalarialesMaestrosListDto();
            listaCompletaConceptos = new List<ConceptoSalarialPlanPensionDto>();
            // Each master concept is wrapped in a new DTO, except the one whose Codigo, as a
            // string, equals the edited concept's CodigoConceptoSalarial, so the edited concept is
            // never offered for association with itself.
            foreach (var concepto in conceptos)
            {
                if (concepto.Codigo.ToString() != conceptoSalarial.CodigoConceptoSalarial)
                {
                    listaCompletaConceptos.Add(new ConceptoSalarialPlanPensionDto()
                        {ConceptoSalarial = concepto});
                }
            }

            // The ObservableCollection constructor copies the current items into a separate
            // collection, so later Add and Remove calls on ConceptosAsociados leave this snapshot
            // unchanged for Cancel.
            OriginalConceptosSalariales = new ObservableCollection<ConceptoSalarialPlanPensionDto>(ConceptoSalarial.ConceptosAsociados);
            // This must run after listaCompletaConceptos and ConceptoSalarial are set, since it
            // filters the former by the latter's associations.
            SeleccionarPrimerElemento();
        }

        #region propiedades Conceptos salariales asociados por plan de pension

        public ConceptoSalarialPlanPensionDto ConceptoSalarial
        {
            get { return conceptoSalarial; }
            private set
            {
                if (conceptoSalarial == value)
                {
                    return;
                }
                conceptoSalarial = value;
                NotifyOfPropertyChange(() => ConceptoSalarial);
            }
        }

        public ObservableCollection<ConceptoSalarialPlanPensionDto> SelectableConceptos
        {
            get { return selectableConceptos; }
            private set
            {
                if (selectableConceptos == value)
                {
                    return;
                }
                selectableConceptos = value;
                NotifyOfPropertyChange("SelectableConceptos");
            }
        }

        public ConceptoSalarialPlanPensionDto SelectedConceptoSalarial
        {
            get { return selectedConceptoSalarial; }
            set
            {
                if (selectedConceptoSalarial == value)
                {
                    return;
                }
                selectedConceptoSalarial = value;
                NotifyOfPropertyChange("SelectedConceptoSalarial");
            }
        }

        public ConceptoSalarialPlanPensionDto SelectedConceptoSalarialGrid
        {
            get { return selectedConceptoSalarialGrid; }
            set
            {
                if (selectedConceptoSalarialGrid == value)
                {
                    return;
                }
                selectedConceptoSalarialGrid = value;
                NotifyOfPropertyChange("SelectedConceptoSalarialGrid");
            }
        }
        #endregion

        private ObservableCollection<ConceptoSalarialPlanPensionDto> OriginalConceptosSalariales { get; set; }

        /// <summary>
        /// This list is built once in the constructor and is the only source SelectableConceptos is
        /// derived from.
        /// </summary>
        private IList<ConceptoSalarialPlanPensionDto> listaCompletaConceptos;


        public void Accept()
        {
            // Additions and removals are already applied to ConceptoSalarial.ConceptosAsociados,
            // so accepting only closes with a true result.
            TryClose(true);
        }

       public void Cancel()
       {
           // Putting the snapshot back undoes every add and remove made in this dialog before
           // closing with a false result.
           ConceptoSalarial.ConceptosAsociados = OriginalConceptosSalariales;
           TryClose(false);
       }

        
        public void AddConceptoSalarialAsociado()
        {
            // The call is ignored when nothing is picked or when a concept with the same
            // ConceptoSalarial.Codigo is already associated, so this method never adds duplicates.
            if (SelectedConceptoSalarial == null || ConceptoSalarial.ConceptosAsociados.Any(x => x.ConceptoSalarial.Codigo == SelectedConceptoSalarial.ConceptoSalarial.Codigo))
            {
                return;
            }
            ConceptoSalarial.ConceptosAsociados.Add(SelectedConceptoSalarial);
            ConceptoSalarial.NotifyOfPropertyChange("AddConceptoSalarialAsociado");
            // Rebuilding the pick list drops the newly added concept from it and selects the first
            // remaining one.
            SeleccionarPrimerElemento();
        }

        public void RemoveConceptoSalarialAsociado()
        {
            RemoveConceptoSalarialAsociado(SelectedConceptoSalarialGrid);
        }

        private void RemoveConceptoSalarialAsociado(ConceptoSalarialPlanPensionDto selectedConcepto)
        {
            if (selectedConcepto == null)
            {
                return;
            }
            // Matching is by ConceptoSalarial.Codigo rather than by reference, so the grid row
            // only needs the same code. If no association matches, nothing changes.
            var toRemove = ConceptoSalarial.ConceptosAsociados.FirstOrDefault(x => x.ConceptoSalarial.Codigo == selectedConcepto.ConceptoSalarial.Codigo);
            if (toRemove == null)
            {
                return;
            }
            ConceptoSalarial.ConceptosAsociados.Remove(toRemove);
            ConceptoSalarial.NotifyOfPropertyChange("RemoveConceptoSalarialAsociado");
            SeleccionarPrimerElemento();
        }

        public void LoadSelectableConceptosSalariales()
        {
            // For example, with A, B and C in the full list and B associated, SelectableConceptos
            // becomes A and C. A new collection is assigned each time, which raises its change
            // notification.
            var codigosSeleccionados = ConceptoSalarial.ConceptosAsociados.Select(x => x.CodigoConceptoSalarial).ToList();
            SelectableConceptos = new ObservableCollection<ConceptoSalarialPlanPensionDto>(listaCompletaConceptos.
                Where(x => !codigosSeleccionados.Contains(x.CodigoConceptoSalarial)));
        }

        private void SeleccionarPrimerElemento()
        {
            LoadSelectableConceptosSalariales();
            // FirstOrDefault leaves SelectedConceptoSalarial null when the pick list is empty, and
            // then Add does nothing.
            SelectedConceptoSalarial = SelectableConceptos.FirstOrDefault();
        }
    }
}
