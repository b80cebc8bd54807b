/*
 * Service contract for article states: both base-service forms over one DTO, plus a reference
 * check; no company-scoped query is declared.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Facturacion.Articulos;

namespace Ralrolio.Evolution.Application.Services.Interfaces.Facturacion.Articulos
{
    public interface IEstadoArticuloService : IBaseService<EstadoArticuloDto>, IBaseService<EstadoArticuloDto, EstadoArticuloDto>
    {
        bool TieneReferenciasAsociadas(EstadoArticuloDto dto);
    }
}
