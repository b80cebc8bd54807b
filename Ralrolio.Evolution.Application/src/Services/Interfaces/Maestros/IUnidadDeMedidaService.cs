/*
 * Extends the base service for UnidadDeMedidaDto, a type from the Facturacion DTO namespace, with
 * a listing scoped to one EmpresaDto.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Facturacion.Application.Dto.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Maestros
{
    public interface IUnidadDeMedidaService : IBaseService<UnidadDeMedidaDto>
    {
        IList<UnidadDeMedidaDto> GetAllUnidadDeMedidaByEmpresa(EmpresaDto empresa);
    }
}
