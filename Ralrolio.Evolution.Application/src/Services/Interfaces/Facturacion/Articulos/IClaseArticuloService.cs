/*
 * Service contract for article classes, reusing one DTO as both the detail and the list type in
 * the two base-service forms it extends.
 */
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos
{
    public interface IClaseArticuloService : IBaseService<ClaseArticuloDto>, IBaseService<ClaseArticuloDto, ClaseArticuloDto>
    {
        /// <summary>
        /// Answers only yes or no; the signature does not return which references exist.
        /// </summary>
        bool TieneReferenciasAsociadas(ClaseArticuloDto dto);
        IList<ClaseArticuloDto> GetAllClaseArticuloByEmpresa(EmpresaDto empresa);
    }
}
