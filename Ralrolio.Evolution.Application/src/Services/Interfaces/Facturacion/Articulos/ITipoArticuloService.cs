/*
 * Service contract for article types, extending both base-service forms with one DTO and adding a
 * reference check and a company-scoped list.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos
{
    public interface ITipoArticuloService : IBaseService<TipoArticuloDto>, IBaseService<TipoArticuloDto, TipoArticuloDto>
    {
        /// <summary>
        /// Returns only a yes-or-no flag for the given type.
        /// </summary>
        bool TieneReferenciasAsociadas(TipoArticuloDto dto);
        IList<TipoArticuloDto> GetAllTipoArticuloByEmpresa(EmpresaDto empresa);
    }
}
