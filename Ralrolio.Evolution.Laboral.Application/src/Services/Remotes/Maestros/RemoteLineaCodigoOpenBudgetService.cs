/*
 * Client for ILineaCodigoOpenBudgetService over LineaCodigosOpenBudget records that adds no
 * members of its own. Every operation comes from RemoteBaseService, and its entity and DTO types
 * come from the Evolution namespaces rather than the Laboral ones.
 */
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    public class RemoteLineaCodigoOpenBudgetService : RemoteBaseService<LineaCodigosOpenBudget, LineaCodigosOpenBudgetDto, ILineaCodigoOpenBudgetService>, ILineaCodigoOpenBudgetService
    {
        public RemoteLineaCodigoOpenBudgetService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }
    }
}
