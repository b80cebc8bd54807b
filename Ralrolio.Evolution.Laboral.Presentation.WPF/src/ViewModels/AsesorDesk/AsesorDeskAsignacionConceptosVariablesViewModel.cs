using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Core.Presentation;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.AsesorDesk
{
    /// <summary>
    /// Dialog where the salary concepts of a company's agreements are marked as variable and sent
    /// to the advisor desk. It edits the concepts it is handed; the company screen saves them.
    /// </summary>
    public class AsesorDeskAsignacionConceptosVariablesViewModel : DXDockingScreen
    {
        public AsesorDeskAsignacionConceptosVariablesViewModel(IParametrizacionAsesorDeskService asesorDeskParametrizacionService,
                                                               IEventAggregator eventAggregator,
                                                               IList<ConceptoSalarialConvenioDto> listConceptos)
        {
            DisplayName = Labels.AsesorDeskAsignacionConceptosVariables;
            Conceptos = new ObservableCollection<ConceptoSalarialConvenioDto>(listConceptos);
        }

        public ObservableCollection<ConceptoSalarialConvenioDto> Conceptos { get; private set; }

        public void Accept()
        {
            TryClose(true);
        }
    }
}
