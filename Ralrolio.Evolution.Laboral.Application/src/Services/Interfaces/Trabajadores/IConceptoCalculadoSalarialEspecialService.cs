/*
 * Declares one query that returns calculated salary concepts as an ObservableCollection of
 * ConceptoSalarialDto, which raises change notifications when items are added or removed.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores
{
    public interface IConceptoCalculadoSalarialEspecialService : ITransientDependency
    {
        ObservableCollection<ConceptoSalarialDto> ObtenerConceptosCalculados();
    }
}
