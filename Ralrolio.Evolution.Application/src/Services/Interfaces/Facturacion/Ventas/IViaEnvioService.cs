/*
 * Service contract for ViaEnvioDto records: both base-service forms over one DTO, a factory seeded
 * with the selected company, and a company-scoped listing.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Ventas
{
    public interface IViaEnvioService : IBaseService<ViaEnvioDto>, IBaseService<ViaEnvioDto, ViaEnvioDto>
    {
        ViaEnvioDto NewDto(EmpresaDto selectedEmpresa);
        IList<ViaEnvioDto> GetAllViasEnvioByEmpresa(EmpresaDto Empresa);
    }
}
