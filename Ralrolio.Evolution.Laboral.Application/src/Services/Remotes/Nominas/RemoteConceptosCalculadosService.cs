/*
 * Fulfils IConceptosCalculadosService by handing its single operation to the inherited Invoke,
 * whose lambda receives an IConceptosCalculadosService and calls the matching member with the
 * caller's concept value.
 */
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Nominas
{
    public class RemoteConceptosCalculadosService: InvokationService, IConceptosCalculadosService
    {
        public RemoteConceptosCalculadosService(IConfigurationProvider configurationProvider): base(configurationProvider)
        {
        }

       public ConceptoSalarial ObtenerConceptoSalarial(ConceptosNominaEnum concepto)
       {
           // Invoke's result is returned unchanged, with no caching or checking done here.
           return Invoke<IConceptosCalculadosService, ConceptoSalarial>(p => p.ObtenerConceptoSalarial(concepto));
       }
    }
}
