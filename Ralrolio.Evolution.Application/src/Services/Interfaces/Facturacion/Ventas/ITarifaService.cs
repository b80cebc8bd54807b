/*
 * Service contract for rates. It extends both base-service forms with one DTO and adds a reference
 * check, factories for price and discount lines, and company-scoped article and rate lists.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;
using Ralrolio.Evolution.Application.Dto.Facturacion.Ventas;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Ventas
{
    public interface ITarifaService : IBaseService<TarifaDto>, IBaseService<TarifaDto, TarifaDto>
    {
        bool TieneReferenciasAsociadas(TarifaDto dto);
        LineaTarifaPrecioDto NewLineaTarifaPrecio();
        LineaTarifaDescuentoDto NewLineaTarifaDescuento();
        /// <summary>
        /// Returns articles, not rates, for the given company.
        /// </summary>
        IList<ArticuloDto> GetArticulosByEmpresa(EmpresaDto Empresa);
        IList<TarifaDto> GetAllTarifasByEmpresa(EmpresaDto Empresa);
    }
}
