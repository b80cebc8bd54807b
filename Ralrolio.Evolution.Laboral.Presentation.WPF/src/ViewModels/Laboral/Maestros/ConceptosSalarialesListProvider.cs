/*
 * Supplies the rows for a list view of salary concept DTOs, filling ItemsList from the maestro
 * query of the concepts service that is passed to the constructor and handed to the base class.
 */
using System.Collections.ObjectModel;
using Ralrolio.Core.Presentation.BaseViewModel.List;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Maestros
{
    public class ConceptosSalarialesListProvider : ListViewModelProvider<ConceptoSalarialDto, ConceptoSalarialDto>
    {
        public ConceptosSalarialesListProvider(IConceptosSalarialesService service)
            : base(service)
        {
        }

        public override void GetItems()
        {
            // The cast holds because the constructor hands the base an
            // IConceptosSalarialesService, and each call replaces ItemsList with a new collection
            // rather than refilling the old one.
            ItemsList = new ObservableCollection<ConceptoSalarialDto>(((IConceptosSalarialesService)Service).GetConceptosSalarialesMaestro());
        }
    }
}
