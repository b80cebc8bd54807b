/*
 * Implements ICodigoCNAEService on top of RemoteBaseService and adds two CNAE queries. Each query
 * wraps a single call to the interface method of the same name in the inherited Invoke and returns
 * that result unchanged.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;



namespace Ralrolio.Evolution.Application.Services.Remotes.Maestros
{
    public class RemoteCodigoCNAEService : RemoteBaseService<CodigoCNAE, CodigoCNAEDto, ICodigoCNAEService>, ICodigoCNAEService
    {
        public RemoteCodigoCNAEService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {

        }

        public IList<CodigoCNAEListDto> GetAllCodigosWithLineas(IList<CodigoCNAEListDto> codigosCnaeToExclude)
        {
            // The lambda captures the exclusion list and passes it on as is, so no filtering
            // happens in this class.
            return Invoke(p => p.GetAllCodigosWithLineas(codigosCnaeToExclude));
        }

        public IList<LineaCodigoCNAEDto> GetLineasCodigoCnae(CodigoCNAEDto dto)
        {
            // The DTO is passed through unchanged, and this method adds no check for null input.
            return Invoke(p => p.GetLineasCodigoCnae(dto));
        }
    }
}
