using System.Collections.Generic;
using Caliburn.Micro;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    /// <summary>
    /// The groups of wage items for extra pay and guarantees (menu "ConceptosPagasGarantias"): each
    /// group's items are added below it, each pointing at a master wage item.
    /// </summary>
    [AccessPermissionRestriction("AccesoConceptosPagasGarantias")]
    [EditPermissionRestriction("CrudConceptosPagasGarantias")]
    public class EditableListConceptosPagasGarantiasViewModel : BaseEditableListViewModel<ConceptosPagasGarantiasDto>, IEditPermissionRestriction
    {
        private IList<ConceptoSalarialDto> conceptosSalariales;

        public EditableListConceptosPagasGarantiasViewModel(IConceptosPagasGarantiasService service, IEventAggregator eventAggregator, ILayoutService layoutService)
            : base(service, eventAggregator, layoutService)
        {
        }

        /// <summary>
        /// The master wage items a group's item is chosen from.
        /// </summary>
        public IList<ConceptoSalarialDto> ConceptosSalariales
        {
            get { return conceptosSalariales ?? (conceptosSalariales = ((IConceptosPagasGarantiasService)Service).GetConceptosSalariales()); }
        }

        /// <summary>
        /// The master wage item the next added item points at.
        /// </summary>
        public ConceptoSalarialDto SelectedConceptoSalarial { get; set; }

        /// <summary>
        /// Adds an item of the chosen master wage item to the selected group.
        /// </summary>
        public void NewConcepto()
        {
            if (SelectedItem == null) return;
            var concepto = ((IConceptosPagasGarantiasService)Service).NewConcepto();
            concepto.ConceptoSalarial = SelectedConceptoSalarial;
            concepto.Parent = SelectedItem;
            SelectedItem.Conceptos.Add(concepto);
            NotifyOfPropertyChange(() => IsDirty);
        }
    }
}
