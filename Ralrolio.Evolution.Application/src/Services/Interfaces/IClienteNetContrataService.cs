/*
 * Service contract for ClienteNetContrataDto that adds lookup and deletion by a string primary key
 * to the base service operations.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Security;

namespace Ralrolio.Evolution.Application.Services.Interfaces
{
    public interface IClienteNetContrataService : IBaseService<ClienteNetContrataDto>
    {
        ClienteNetContrataDto GetByPK(string pk);    
        void DeleteByPK(string pk);              
    }
}
