/*
 * Contract for a view model that edits one pension-plan salary concept and offers other concepts
 * to choose from.
 */
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Empresas
{
    public interface IEditConceptosSalarialesAsociadosPlanPensionViewModel
    {
        ConceptoSalarialPlanPensionDto ConceptoSalarial { get; }
        /// <summary>
        /// Observable, so a bound view sees items being added and removed.
        /// </summary>
        ObservableCollection<ConceptoSalarialPlanPensionDto> SelectableConceptos { get; }
    }
}
