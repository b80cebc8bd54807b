/*
 * Searches persons by a nifCif string. The optional idToExclude is null when callers omit it.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces
{
    public interface IPersonaSearcher : IDbContextScoped
    {
        SearchResultPersona GetPersonasByNifCif(string nifCif, int? idToExclude = null);
    }
}
