/*
 * Generic contract that works from a base company id. TEmpresa must implement IEntityWithEmpresa,
 * and TDto must be a BaseDto implementing IDtoWithEmpresa with a public parameterless constructor.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Empresas
{
    public interface IConcreteEmpresaService<TEmpresa, TDto>
        where TEmpresa : IEntityWithEmpresa
        where TDto : BaseDto, IDtoWithEmpresa, new()
    {
        TDto GetEmpresa(int baseEmpresaId);

        TEmpresa GetEmpresa(int id, int baseEmpresaId);

        int GetConcreteEmpresaId(int baseEmpresaId);
    }
}
