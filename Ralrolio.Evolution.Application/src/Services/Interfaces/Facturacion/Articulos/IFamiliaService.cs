/*
 * Service contract for article families. It offers both base-service forms over one DTO, a
 * company-scoped family list, company sub-accounts and a factory seeded with a company.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos
{
    public interface IFamiliaService : IBaseService<FamiliaDto>, IBaseService<FamiliaDto, FamiliaDto>
    {
        IList<FamiliaDto> GetAllFamiliasByEmpresa(EmpresaDto Empresa);
        /// <summary>
        /// Returns accounting-account DTOs, not families, for the given company.
        /// </summary>
        IList<CuentaContableEmpresaDto> GetAllSubCuentasByEmpresa(EmpresaDto Empresa);
        FamiliaDto NewDto(EmpresaDto selectedEmpresa);
    }
}
