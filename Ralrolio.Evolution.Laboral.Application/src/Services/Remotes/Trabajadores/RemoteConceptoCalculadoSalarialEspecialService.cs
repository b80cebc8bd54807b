/*
 * Implements the calculated special salary concept service by forwarding its one query through the
 * inherited Invoke helper, which gets the configuration provider at construction, and returns an
 * observable collection of salary concept DTOs.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.WCF.Client;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Trabajadores
{
    public class RemoteConceptoCalculadoSalarialEspecialService : InvokationService,IConceptoCalculadoSalarialEspecialService
    {
        public RemoteConceptoCalculadoSalarialEspecialService(IConfigurationProvider configurationProvider) 
            : base(configurationProvider){}

        #region IConceptoCalculadoSalarialEspecialService Members

        public ObservableCollection<ConceptoSalarialDto> ObtenerConceptosCalculados()
        {
            // The explicitly typed lambda parameter lets the compiler infer Invoke's interface and
            // result type arguments without naming them.
            return Invoke((IConceptoCalculadoSalarialEspecialService p) => p.ObtenerConceptosCalculados());
        }

        #endregion
    }
}
